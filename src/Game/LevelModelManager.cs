using System.Collections;
using UnityEngine;

// Game core: the level in the scene: whether it allows mounts or is run backwards, the camera for
// the rider, completion and the finish that leads to the result screen.
public class LevelModelManager : MonoBehaviour
{
    public static LevelModelManager Instance;
    public bool allowMount;
    public bool runAfter;
    bool complete;

    void Awake() { Instance = this; }

    public bool isMount() { return allowMount; }
    public bool IsRunAfterLevel() { return runAfter; }

    // The level is won when the player is still alive at its end.
    public void Completed()
    {
        Healthy h = PlayerControl.Instance.character.healthy;
        complete = h == null || !h.ifDie;
        ModelLevelManager.instance.isWin = complete;
    }

    public bool IsLevelComplete() { return complete; }

    // Sets the camera for riding or running on foot.
    public void AdjustCameraAuto()
    {
        if (CameraFollow.Instance == null || PlayerControl.Instance == null || PlayerControl.Instance.shipsContrl == null) return;
        CameraFollow.Instance.SetRide(PlayerControl.Instance.shipsContrl.isHaveDriver);
    }

    // After the finish animation, shows the level's result.
    public void PlayFinishAni(bool isSuccess, float delay)
    {
        StartCoroutine(Finish(isSuccess, delay));
    }

    IEnumerator Finish(bool isSuccess, float delay)
    {
        yield return new WaitForSeconds(delay);
        LTUIInterface.instance.ShowTipUI(isSuccess);
    }
}
