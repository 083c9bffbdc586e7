/*
 * Base for level-end handlers: OverTrigger checks that the player, its model and animator control
 * and the ground manager exist. It then marks the level complete, blocks skills, records success
 * and enables OnUpdate, which waits while the player is on a spline run. Subclasses react through
 * OnAwake, OnOverTrigger and OnUpdate.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>游戏结束执行类</summary>
public abstract class GameOverBase : MonoBehaviour
{
    protected bool isSuccess;
    private bool isUpdate = false;
    protected PlayerControl playerControl;
    private void Awake()
    {
        isUpdate = false;
        OnAwake();
    }
    protected virtual void OnAwake() { }
    private void Update()
    {
        if (!isUpdate) return;
        if (playerControl.IsSplineRun())return;
        OnUpdate();
    }
    protected virtual void OnUpdate() { }
    [ContextMenu("结束")]
    public void TestOver()
    {
        OverTrigger();
    }
    public void OverTrigger()
    {
        // Any missing piece makes the trigger return before changing anything.
        if (PlayerControl.Instance == null) return;
        playerControl = PlayerControl.Instance;
        if (playerControl.characterModelCtrl == null) return;
        
        if (playerControl.characterModelCtrl.aniControl == null) return;
        if (GroundManager.instance == null) return;

        Master.GameState = GameState.LevelComplete;   //游戏完成
        GameControl.instance.canUseSkill = false;
        LevelModelManager.Instance.Completed();
        PlayerControl.Instance.shipsContrl.ForceHideDrive();

        PlayerControl.Instance.character.trackId = 0;
        isSuccess = LevelModelManager.Instance.IsLevelComplete();

        isUpdate = true;

        OnOverTrigger();
    }
    protected virtual void OnOverTrigger() { }
}
