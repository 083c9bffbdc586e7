using UnityEngine;

// Game core: the path of a moving obstacle; may close back onto its first point.
public class SplineObstacleInterpolator : SplineInterpolator
{
    public void StartInterpolation(bool rotations, ObstacleWrapMode mode)
    {
        this.rotations = rotations;
        loop = mode == ObstacleWrapMode.LOOP;
    }

    // Adds the first point again at joinTime, so the path ends where it began.
    public void SetAutoCloseMode(float joinTime)
    {
        if (pos.Count == 0) return;
        pos.Add(pos[0]);
        rot.Add(rot[0]);
        times.Add(joinTime);
    }
}
