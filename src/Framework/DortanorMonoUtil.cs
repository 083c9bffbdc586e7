using UnityEngine;

public static class DortanorMonoUtil
{
    // The object's component of type T, added first when it has none.
    public static T GetComponentOrAdd<T>(GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }
}
