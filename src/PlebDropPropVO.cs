/*
 * Groups a position, rotation and scale, defaulting to zero offset, identity rotation and unit
 * scale.
 */
using UnityEngine;


[System.Serializable]
public class PlebDropPropVO
{
    [DortanorInspectorLabel("坐标")]
    public Vector3 pos = Vector3.zero ;
    [DortanorInspectorLabel("旋转")]
    public Quaternion rot = Quaternion.identity;
    [DortanorInspectorLabel("缩放")]
    public Vector3 scale = Vector3.one;
}
