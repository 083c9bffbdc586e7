using UnityEngine;

public static class Vector3Extension
{
    // The same vector with z replaced.
    public static Vector3 ResetZAxis(this Vector3 v, float z = 0f)
    {
        return new Vector3(v.x, v.y, z);
    }
}
