/*
 * Every Play goes through Spawn, which loads the prefab from Resources on each call, starts all
 * its particle systems and schedules its destruction. The position overload sets world position,
 * rotation and scale; PlayAtParent attaches it instead. A missing name or prefab returns null,
 * which the callers pass on.
 */
using UnityEngine;

// Game core: plays a named effect (Resources/Effects/<name>) at a place or on a transform; it is
// removed after its lifetime.
public static class EffectControl
{
    public const float LifeTime = 2f;

    static GameObject Spawn(string effectName)
    {
        if (string.IsNullOrEmpty(effectName)) return null;
        GameObject prefab = Resources.Load<GameObject>("Effects/" + effectName);
        if (prefab == null) return null;
        GameObject go = Object.Instantiate(prefab);
        go.name = effectName;
        foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>()) ps.Play();
        // The timer counts from spawning, so an effect longer than LifeTime is cut off at 2 s.
        Object.Destroy(go, LifeTime);
        return go;
    }

    public static GameObject Play(string effectName, Vector3 pos)
    {
        return Play(effectName, pos, Quaternion.identity, Vector3.one);
    }

    public static GameObject Play(string effectName, Vector3 pos, Quaternion rot, Vector3 scale)
    {
        GameObject go = Spawn(effectName);
        if (go == null) return null;
        go.transform.position = pos;
        go.transform.rotation = rot;
        go.transform.localScale = scale;
        return go;
    }

    // Follows the transform (a child of it, at its origin).
    public static GameObject Play(string effectName, Transform follow)
    {
        return PlayAtParent(effectName, follow);
    }

    public static GameObject PlayAtParent(string effectName, Transform parent)
    {
        GameObject go = Spawn(effectName);
        if (go == null) return null;
        if (parent != null)
        {
            // Setting parent keeps the world position, so local position and rotation are reset to
            // sit at the parent's origin; with a null parent the effect stays where the prefab
            // spawned it.
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }
        return go;
    }
}
