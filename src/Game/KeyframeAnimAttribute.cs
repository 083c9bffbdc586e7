using UnityEngine;

// Game core: a moving obstacle's keyframe animation: which clip plays when along its path.
[System.Serializable]
public class KeyframeAnimAttribute
{
    public KeyframeAnimType keyframeAnimType;
    public float time;
    public string keyframeAnimName = "";
    public string runAnimName = "";
    public float playerSpeed;
    public int keyframe;
    public int totalFrame = 1;
    public Vector3 position;

    // Places the obstacle at its planned start (position, local to trans) and starts its run clip.
    public void KeyFrameAnimLogic(Transform trans, Animation anim, int pathIndex)
    {
        if (anim == null) return;
        if (anim.transform.parent == trans) anim.transform.localPosition = position;
        if (!string.IsNullOrEmpty(runAnimName)) anim.Play(runAnimName);
    }
}
