/*
 * Holds the serializable settings of one moving obstacle: how its path loops or closes, its speed
 * and activation distance, its keyframe settings, the spline node positions and rotations, and the
 * trigger box.
 */
using UnityEngine;

// Game core: the saved form of a moving obstacle (path nodes, activation, trigger box).
[System.Serializable]
public class ObstacleComponentFieldInfo
{
    /// <summary>
    /// The trigger's local transform plus its box centre and size; scale and size start at one so
    /// an unset entry keeps unit size.
    /// </summary>
    [System.Serializable]
    public class TriggerTargetInfo
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public bool isLoop;
    public bool AutoClose;
    public float moveSpeed = 1;
    public float activeDistance = 50;
    public bool openDistanceMode;
    public KeyframeAnimAttribute keyframeAttribute = new KeyframeAnimAttribute();
    public Vector3[] splineNodePos = new Vector3[0];
    public Quaternion[] splineNodeRot = new Quaternion[0];
    public ActiveType activeType;
    public TriggerTargetInfo triggerTargetInfo = new TriggerTargetInfo();
}
