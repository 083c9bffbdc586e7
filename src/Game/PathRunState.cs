/*
 * Moves a character along a timed spline that a PlebObstacle fills in, facing it along the path,
 * and switches back to normal running once the path's duration has passed. Start must run before
 * Move, since Move reads the interpolator Start creates.
 */
using UnityEngine;

// Game core: following the path a PlebObstacle lays out, then running on from its end.
public class PathRunState : CharacterState
{
    SplineInterpolator interp;
    float time;

    public PathRunState(CharacterControl owner) : base(owner) { }

    public void Init()
    {
        time = 0;
    }

    public void Start(PlebObstacle obstacle)
    {
        // The interpolator component is added once and reused; Reset clears the previous path
        // before the obstacle adds its points.
        if (interp == null) interp = DortanorMonoUtil.GetComponentOrAdd<SplineInterpolator>(owner.gameObject);
        interp.Reset();
        obstacle.InitSpline(interp);
        time = 0;
    }

    public override void Move()
    {
        // A path with no duration hands control back to running on the first frame.
        if (interp.Duration <= 0)
        {
            owner.ResetRunning();
            return;
        }
        time += Time.deltaTime;
        Vector3 next = interp.GetHermiteAtTime(time);
        Vector3 dir = next - owner.trans.position;
        dir.y = 0;
        // Facing turns only on the horizontal plane, and is skipped for tiny steps, since
        // LookRotation needs a non-zero direction.
        if (dir.sqrMagnitude > 0.0001f) owner.trans.rotation = Quaternion.LookRotation(dir);
        owner.trans.position = next;
        if (time >= interp.Duration) owner.ResetRunning();
    }
}
