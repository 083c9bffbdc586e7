/*
 * Hides every active obstacle on the shown ground pieces that lies within a band along z around
 * the player, playing the named effect at each one first.
 */
using UnityEngine;

// Game core: clears the obstacles just ahead of the player (with a named effect at each).
public static class ObstacleClearControl
{
    public const float ClearDistance = 40f;

    public static void Play(string effectName)
    {
        if (GroundManager.instance == null || PlayerControl.Instance == null) return;
        Vector3 p = PlayerControl.Instance.trans.position;
        foreach (Ground g in GroundManager.instance.grounds)
        {
            if (!g.shown) continue;
            foreach (ObstacleComponent o in g.CurrObstacles.obstacles)
            {
                if (o == null || !o.gameObject.activeSelf) continue;
                float ahead = o.transform.position.z - p.z;
                // Only z is measured, so obstacles in every lane are cleared; for example, a
                // player at z=100 clears obstacles with z from 99 to 140.
                if (ahead < -1 || ahead > ClearDistance) continue;
                EffectControl.Play(effectName, o.transform.position);
                o.gameObject.SetActive(false);
            }
        }
    }
}
