/*
 * Turns a skinned mesh's bone array into one string of bone paths relative to a root, and back.
 * GetSkinBone and SetSkinBone work as a pair with the same root: the string keeps one slot per
 * bone, empty for a missing bone, so the restored array has the same length and order.
 */
using System.Text;
using UnityEngine;

// Game core: saves and restores which bones (by path under a root) a skinned mesh uses.
public static class ModelSkinUtils
{
    static string PathOf(Transform root, Transform t)
    {
        string path = t.name;
        // Stops below root, so the root's own name is never part of the path, which suits
        // Transform.Find on that root.
        while (t.parent != null && t.parent != root)
        {
            t = t.parent;
            path = t.name + "/" + path;
        }
        return path;
    }

    // The bone paths joined by ';'.
    public static string GetSkinBone(Transform root, SkinnedMeshRenderer skin)
    {
        StringBuilder sb = new StringBuilder();
        Transform[] bones = skin.bones;
        for (int i = 0; i < bones.Length; i++)
        {
            if (i > 0) sb.Append(';');
            if (bones[i] != null) sb.Append(PathOf(root, bones[i]));
        }
        return sb.ToString();
    }

    public static void SetSkinBone(Transform root, SkinnedMeshRenderer skin, string boneStr)
    {
        if (string.IsNullOrEmpty(boneStr)) return;
        string[] paths = boneStr.Split(';');
        Transform[] bones = new Transform[paths.Length];
        // An empty slot becomes a null bone, and a path Find cannot resolve also gives null.
        for (int i = 0; i < paths.Length; i++) bones[i] = paths[i].Length == 0 ? null : root.Find(paths[i]);
        skin.bones = bones;
    }
}
