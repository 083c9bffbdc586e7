using System;
using UnityEngine;

// A model's placement set in the inspector: position, rotation, a waypoint on the way there, and scale.
[Serializable]
public class PosInfo
{
    public Vector3 pos;
    public Vector3 rotate;
    public Vector3 middleDelta;
    public float size = 1f;
}
