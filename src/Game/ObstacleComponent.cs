using UnityEngine;

// Game core: an obstacle on the road: which moves get past it (for NPC AI and the player), what its
// trigger does, and its animation.
public class ObstacleComponent : MonoBehaviour
{
    public int obstacleID;
    public AIType aiType = AIType.普通;
    public bool up, down, left, right;
    public Animation anim;
    public TriggerResult triggerResult;
    [HideInInspector] public bool isPointActive;

    // The end of a path that carried the player: the player runs on by itself.
    public void EndAutoMove()
    {
        isPointActive = false;
        if (triggerResult == TriggerResult.角色被代理移动 && PlayerControl.Instance != null) PlayerControl.Instance.ResetRunning();
    }

    // Whether a character doing these moves gets past.
    public bool CanPass(CharacterStatus c)
    {
        return (up && c.isJump) || (down && c.isRoll);
    }
}
