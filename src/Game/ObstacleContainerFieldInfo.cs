using UnityEngine;

// Game core: the saved form of a moving group of obstacles (path nodes and activation).
[System.Serializable]
public class ObstacleContainerFieldInfo
{
    public bool isLoop;
    public bool AutoClose;
    public float moveSpeed = 1;
    public float activeDistance = 50;
    public bool openDistanceMode;
    public Vector3[] splineNodePos = new Vector3[0];
    public Quaternion[] splineNodeRot = new Quaternion[0];
    public ActiveType activeType;
}
