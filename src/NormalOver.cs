/*
 * Ends a level by picking, from its own children, the item whose type matches the result and
 * showing it. After a delay it slows the player over that item's stop distance, stops it, and
 * plays a win or fail animation and then the finish sequence. The base class supplies isSuccess,
 * playerControl and the OnUpdate ticks.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>游戏结束执行类</summary>
public class NormalOver :GameOverBase {

    public static NormalOver Instance;

    private NormalOverItem[] overItems;
    private NormalOverItem activOver;
    private float stopDistance;
    /// <summary>
    /// Speed the slowdown eases toward as the stop point nears.
    /// </summary>
    private float minSpeed = 4;
    private float stopCurrSpeed;
    private Vector3 stopPlayerPos;
    /// <summary>
    /// True while no slowdown is running; set at Awake so UpdatePlayerStop stays idle until
    /// SetPlayerStop.
    /// </summary>
    private bool isPlayerStop = false;

    protected override void OnAwake() {
        base.OnAwake();
        Instance = this;
        InitPlayerStop();
        InitOverItem();
    }

    protected override void OnUpdate() {
        base.OnUpdate();
        UpdatePlayerStop();
    }

    protected override void OnOverTrigger() {
        base.OnOverTrigger();
        activOver = GetActiveOver(isSuccess ? NormalOverType.胜利 : NormalOverType.失败);
        if (activOver == null) {
            HowinDebug.LogError("NormalOverItem not find");
            return;
        }
        activOver.gameObject.SetActive(true);
        ShowUI();
    }

    private void InitOverItem() {
        // A child without the component leaves a null slot that GetActiveOver reports, and every
        // child starts hidden.
        overItems = new NormalOverItem[transform.childCount];
        for (int i = 0; i < transform.childCount; i++) {
            Transform child = transform.GetChild(i);
            overItems[i] = child.GetComponent<NormalOverItem>();
            child.gameObject.SetActive(false);
        }
    }
    private NormalOverItem GetActiveOver(NormalOverType overType) {
        for (int i = 0; i < overItems.Length; i++) {
            NormalOverItem item = overItems[i];
            if (item == null) {
                HowinDebug.LogError("NormalOverItem(clild index=" + i + ") not find");
                continue;
            }
            // The first child with the matching type is chosen.
            if (item.overType != overType) continue;
            return item;
        }
        return null;
    }
    private void ShowUI() {
        // Runs two seconds after the trigger, ignoring time scale by DOTween's default.
        DOVirtual.DelayedCall(2f, () => {
            if (GameHelper.isGame) GameRunUI.Hide(false);
            SetPlayerStop();
        });
    }

    private void InitPlayerStop() {
        isPlayerStop = true;
    }
    public void SetPlayerStop() {
        stopDistance = activOver.stopDistance;
        // A stop distance of zero or less stops the player and plays the animation at once.
        if(stopDistance <= 0){
            SetPlayerSpeed(0);
            PlayAnim();
        } else{
            stopCurrSpeed = playerControl.currentSpeed;
            stopPlayerPos = playerControl.trans.position;
            isPlayerStop = false;
        }
    }
    private void UpdatePlayerStop() {
        if (isPlayerStop) return;
        float dis = Vector3.Distance(stopPlayerPos, playerControl.trans.position);
        if (dis >= stopDistance) {
            isPlayerStop = true;
            SetPlayerSpeed(0);
            PlayAnim();
        }else {
            // For example, starting at 20 with stopDistance 10, at 5 units InverseLerp gives 0.5,
            // so the speed is Lerp(20, 4, 0.5) = 12.
            SetPlayerSpeed(Mathf.Lerp(stopCurrSpeed, minSpeed, Mathf.InverseLerp(0, stopDistance, dis)));
        } 
    }
    private void SetPlayerSpeed(float speed) {
        playerControl.currentSpeed = speed;
        playerControl.speed = speed;
    }
    private void PlayAnim() {
        // With int arguments Random.Range excludes the upper bound, so the variant is 1 or 2.
        playerControl.OnAnimatorPlay(playerControl, isSuccess ? AnimatorEventType.GAMEOVER_SUCCESS : AnimatorEventType.GAMEOVER_FAIL, Random.Range(1, 3));
        // Passing false makes this delay follow Time.timeScale.
        DOVirtual.DelayedCall(activOver.animDuration, SetEnd, false);
    }
    private void SetEnd() {
        // Moves the item to the player's pose before turning on its camera.
        activOver.transform.position = playerControl.trans.position;
        activOver.transform.rotation = playerControl.trans.rotation;
        activOver.cameraTrans.gameObject.SetActive(true);

        LevelModelManager.Instance.PlayFinishAni(isSuccess, 2.4f);
    }
}
