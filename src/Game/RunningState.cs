using UnityEngine;

// Game core: running forward on the road at the character's speed, changing lanes, jumping and rolling.
public class RunningState : CharacterState
{
    public Ground selfGround;
    PlebRunState runState = PlebRunState.Run;
    float actionTime;
    const float laneSpeed = 15f, actionDuration = 0.6f;

    public RunningState(CharacterControl owner) : base(owner) { }

    public void Init()
    {
        runState = PlebRunState.Run;
        actionTime = 0;
        selfGround = null;
    }

    public void SetRunState(PlebRunState state) { runState = state; }

    // The road centre level with the character (lane 0).
    public Vector3 GetMoveSite()
    {
        return owner.trans.position - owner.trans.right * (owner.character.trackId * owner.roadWidth);
    }

    public void StartAction() { actionTime = actionDuration; }

    public override void Move()
    {
        Transform t = owner.trans;
        if (runState == PlebRunState.Run)
            t.position += t.forward * owner.currentSpeed * Time.deltaTime;
        // Lanes lie across the road, whose centre line runs through the world origin.
        Vector3 p = t.position;
        float dx = Vector3.Dot(p, t.right);
        float target = owner.character.trackId * owner.roadWidth;
        t.position = p + t.right * (Mathf.MoveTowards(dx, target, laneSpeed * Time.deltaTime) - dx);
        if (actionTime > 0)
        {
            actionTime -= Time.deltaTime;
            if (actionTime <= 0)
            {
                owner.character.isJump = owner.character.isRoll = false;
                owner.OnGround();
            }
        }
        selfGround = GroundManager.instance != null ? GroundManager.instance.GetGround(t.position) : null;
    }
}
