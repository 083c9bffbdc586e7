/*
 * Stores points with times, then returns a position on a Hermite curve, or a slerped rotation, for
 * any time. Segment finds which pair of points a time falls between and the fraction inside that
 * pair, clamping at the ends, or wrapping when loop is on. Reset empties the path so it can be
 * refilled.
 */
using System.Collections.Generic;
using UnityEngine;

// Game core: a timed path through points (Hermite curve); callers read positions at a time.
public class SplineInterpolator : MonoBehaviour
{
    protected readonly List<Vector3> pos = new List<Vector3>();
    protected readonly List<Quaternion> rot = new List<Quaternion>();
    protected readonly List<float> times = new List<float>();
    protected bool loop;
    public bool rotations;

    public void Reset()
    {
        pos.Clear();
        rot.Clear();
        times.Clear();
    }

    /// <summary>
    /// Times must rise from point to point: Segment searches them in order and takes the last one
    /// as Duration.
    /// </summary>
    public void AddPoint(Vector3 p, Quaternion q, float time, Vector2 easeInOut)
    {
        pos.Add(p);
        rot.Add(q);
        times.Add(time);
    }

    public void StartInterpolation(bool rotations, eWrapMode mode)
    {
        this.rotations = rotations;
        loop = mode == eWrapMode.LOOP;
    }

    public float Duration { get { return times.Count == 0 ? 0 : times[times.Count - 1]; } }

    // Segment index and 0..1 position inside it for time t (clamped, or wrapped when looping).
    int Segment(ref float t)
    {
        float end = Duration;
        // When looping, a t of 4 on a 3-second path is treated as 1.
        if (loop && end > 0) t = Mathf.Repeat(t, end);
        // Needs at least one point; both callers return before this with fewer than two points.
        if (t <= times[0])
        {
            t = 0;
            return 0;
        }
        if (t >= end)
        {
            t = 1;
            return times.Count - 2;
        }
        int i = 0;
        while (i < times.Count - 2 && t >= times[i + 1]) i++;
        float span = times[i + 1] - times[i];
        // Two points with the same time give a fraction of 1, jumping straight to the second
        // point.
        t = span > 0 ? (t - times[i]) / span : 1;
        return i;
    }

    public Vector3 GetHermiteAtTime(float t)
    {
        if (pos.Count == 0) return Vector3.zero;
        if (pos.Count == 1) return pos[0];
        int i = Segment(ref t);
        Vector3 p0 = pos[i], p1 = pos[i + 1];
        // Each tangent is half the vector between the neighbouring points; at the ends, the end
        // point stands in for the missing neighbour.
        Vector3 m0 = (p1 - pos[Mathf.Max(0, i - 1)]) * 0.5f;
        Vector3 m1 = (pos[Mathf.Min(pos.Count - 1, i + 2)] - p0) * 0.5f;
        float t2 = t * t, t3 = t2 * t;
        // Cubic Hermite basis: at fraction 0 it gives p0, and at fraction 1 it gives p1.
        return p0 * (2 * t3 - 3 * t2 + 1) + m0 * (t3 - 2 * t2 + t) + p1 * (-2 * t3 + 3 * t2) + m1 * (t3 - t2);
    }

    public Quaternion GetQuaternionAtTime(float t)
    {
        if (rot.Count == 0) return Quaternion.identity;
        if (rot.Count == 1) return rot[0];
        int i = Segment(ref t);
        // Rotation ignores the neighbours and slerps only between the two points of the segment.
        return Quaternion.Slerp(rot[i], rot[i + 1], t);
    }
}
