using UnityEngine;

// Object helpers, callable plainly or as extensions.
public static class HowinMonoUtil
{
    // The layer for the object and everything under it.
    public static void SetLayer(this GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
    }

    // Puts child under parent with a zero local position and rotation and a unit scale.
    public static void ResetLocal(this Transform child, Transform parent)
    {
        child.SetParent(parent, false);
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }
}
