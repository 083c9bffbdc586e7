/*
 * Drives a timed flower power-up on the player through a state machine. OpenFlower shows the big
 * flower model while the player plays an entry animation. A small flower attached to a bone then
 * eats listed pickups until its food bar fills, and the big flower grows by eating listed
 * obstacles or plebs until it is full or its time runs out, with a fade to another map at each big
 * step. Update and LateUpdate call one handler per state, and each handler returns at once unless
 * flowerState matches it. The player is taken in OpenFlower, so anything touching the player, its
 * bones or its animator needs OpenFlower first.
 */
using DG.Tweening;
using Howin;
using System;
using UnityEngine;
public class FlowerControl : MonoBehaviour {
    private static FlowerControl mInstance;
    /// <summary>
    /// Resolves lazily from the scene object named "Player" when Awake has not already set it, and
    /// stays null if that object or its component is absent.
    /// </summary>
    public static FlowerControl Instance {
        get {
            if (mInstance == null) {
                GameObject playerObj = GameObject.Find("Player");
                if (playerObj != null) mInstance = playerObj.GetComponent<FlowerControl>();
            }
            return mInstance;
        }
    }
    /// <summary>
    /// False when no instance can be found; any state other than NONE counts as open, including the
    /// entry and transition phases.
    /// </summary>
    public static bool IsOpen {
        get {
            if (Instance == null)return false;
            return Instance.flowerState != FlowerState.NONE;
        }
    }
    private FlowerState flowerState = FlowerState.NONE;

    private void Awake() {
        mInstance = this;
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Order matters within a frame: when UpdateBig starts the big change, UpdateBigChange runs
        // right after and already adds this frame's time to the change timer.
        UpdateSmallEnter();
        UpdateSmallChange();
        UpdateBig();
        UpdateBigChange();
    }
    private void LateUpdate() {
        // Growth is applied here, after the Animator has written this frame's pose, so bigScaleVal
        // multiplies whatever scale the bone holds at that point.
        LateUpdateBig();
    }
    #region 界面
    public void InitFlowerUI() {
        // Outside the game scene flowerUI stays null, and every UI call below is guarded by a
        // Unity null test, so the flower logic still runs with no UI.
        if (GameHelper.isGame) {
            flowerUI = GameRunUI.Instance.flowerUI;
        }
    }
    private Transform GetBone(string boneName) {
        // The name is searched relative to the model root, so it may be a slash path, and a
        // missing bone gives null.
        return player.characterModelCtrl.modelTrans.Find(boneName);
    }
    private void PlayPlayerAnim(string animStr) {
        if (string.IsNullOrEmpty(animStr)) return;
        player.characterModelCtrl.aniControl.Play(animStr);
    }
    private bool IsPlayerAnim(string animName) {
        AnimatorControl aniControl = player.characterModelCtrl.aniControl;
        // Only the base layer's current state is checked.
        return aniControl.animator.GetCurrentAnimatorStateInfo(0).IsName(animName);
    }
    private void SetPlayerAnim(bool isFlower, string startAnimName) {
        this.startAnimName = startAnimName;
        AnimatorControl aniControl = player.characterModelCtrl.aniControl;
        // Builds the Resources path from the player number and mode; for example, playerId 0 with
        // isFlower true loads AnimatorController/Game/Player1GameFlower.
        aniControl.animator.runtimeAnimatorController = Resources.Load("AnimatorController/Game/Player" + (player.shipsContrl.playerId + 1) + "Game" + (isFlower ? "Flower" : "")) as RuntimeAnimatorController;
        StartCoroutine(PlayerAnimRun());
    }
    private string startAnimName;
    private System.Collections.IEnumerator PlayerAnimRun() {
        // Waits one frame after the controller swap, then resets triggers, sets runType and plays
        // the stored start animation on the new controller.
        yield return 1;

        AnimatorControl aniControl = player.characterModelCtrl.aniControl;
        aniControl.InitAnimatorTrigger();
        aniControl.SetInteger("runType", 1);
        player.characterModelCtrl.aniControl.Play(startAnimName);
    }
    private void FadeOutEnd() {
        // Passed to the level fades as their end callback, and removes the invincibility granted
        // when each transformation begins.
        SetInvicinble(false);
    }
    private void SetInvicinble(bool invincible) {
        player.character.isInvicinble = invincible;
    }
    private void HideSmallFlower() {
        if (smallFlower != null) smallFlower.gameObject.SetActive(false);
    }
    private void PlaySmallFlowerAnim(string animStr) {
        if (string.IsNullOrEmpty(animStr)) return;
        if (smallFlowerAnim != null) smallFlowerAnim.Play(animStr, 0, 0);
    }

    /// <summary>
    /// bigModelObj is set only by ShowBigFlower, so this needs ShowBigFlower to have run once.
    /// </summary>
    private void HideBigFlower() {
        bigModelObj.SetActive(false);
    }
    #endregion
    #region 大小花
    [HowinInspectorLabel("小花骨骼名称")]
    [HowinInspectorBoxStart(true)]
    [HowinInspectorTag("小花基础")]
    public string smallBoneName;
    [HowinInspectorLabel("小花出现动画")]
    public string smallEnterAnimName;
    [HowinInspectorLabel("小花默认动画")]
    public string smallDefaultAnimName;
    [HowinInspectorLabel("小花出场特效骨骼")]
    public string smallEnterEffectBoneName;
    [HowinInspectorLabel("小花出场特效")]
    public string smallEnterEffectName;
    [HowinInspectorLabel("小花出场声音")]
    [HowinInspectorBoxEnd]
    public string smallEnterSoundName;
    /// <summary>
    /// With the defaults 100 and 2, fifty qualifying pickups fill the bar, and each one raises the
    /// UI progress by 0.02.
    /// </summary>
    [HowinInspectorLabel("小花食物最大值")]
    [HowinInspectorTag("小花食物")]
    [HowinInspectorBoxStart(false)]
    public int smallFoodMax = 100;
    [HowinInspectorLabel("小花食物增长值")]
    public int smallFoodAddVal = 2;
    [Header("小花收集物食物ID")]
    public int[] smallPickupFoodList;
    [HowinInspectorLabel("小花吃动画")]
    public string smallEatAnimName;
    [HowinInspectorLabel("小花特效骨骼名称")]
    public string smallEffectBoneName;
    [HowinInspectorLabel("小花特效名称")]
    public string smallEffectName;
    [HowinInspectorLabel("小花吃音效")]
    public string smallEatSoundName;
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("小花满食物声音")]
    public string smallMaxSound;
    [HowinInspectorLabel("小花变身时间")]
    [HowinInspectorTag("小花变身")]
    [HowinInspectorBoxStart(false)]
    public float smallChangeDuration = 5;
    /// <summary>
    /// Seconds spent in SMALL_CHANGE; it stops growing once it passes smallChangeDuration.
    /// </summary>
    private float smallChangeTime;
    /// <summary>
    /// Zero or less turns off the obstacle clear during the change.
    /// </summary>
    [HowinInspectorLabel("小花变身清理障碍时间")]
    public float smallClearObsTime;
    [HowinInspectorLabel("小花变身清理障碍名字")]
    public string smallClearObsName;
    /// <summary>
    /// Keeps the obstacle clear to one firing per change.
    /// </summary>
    private bool isSmallClear;
    [HowinInspectorLabel("小花变身动画")]
    public string smallChangeAnimName;
    [HowinInspectorLabel("小花变身特效骨骼")]
    public string smallChangeEffectBoneName;
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("小花变身特效")]
    public string smallChangeEffectName;
    [HowinInspectorLabel("大花模型名称")]
    [HowinInspectorTag("大花基础")]
    [HowinInspectorBoxStart(false)]
    public string bigModelName;
    [HowinInspectorLabel("大花骨骼名称")]
    public string bigBoneName;
    [HowinInspectorLabel("大花时长")]
    public float bigDuration = 5;
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("大花声音")]
    public string bigEnterSoundName;
    /// <summary>
    /// bigScaleVal runs from bigScaleMin to bigScaleMax; with the defaults 1, 3 and 0.1 about
    /// twenty foods fill the flower, and float rounding can shift that by one.
    /// </summary>
    [HowinInspectorLabel("大花最小值")]
    [HowinInspectorTag("大花食物")]
    [HowinInspectorBoxStart(false)]
    public float bigScaleMin = 1;
    [HowinInspectorLabel("大花最大值")]
    public float bigScaleMax = 3;
    [HowinInspectorLabel("大花增值")]
    public float bigScaleAdd = 0.1f;
    [Header("大花食物列表")]
    public int[] bigFoodList;
    [HowinInspectorLabel("大花吃饭特效骨骼名称")]
    public string bigEatEffectBoneName;
    [HowinInspectorLabel("大花吃饭特效名称")]
    public string bigEatEffectName;
    [HowinInspectorLabel("大花吃饭声音")]
    public string bigEatSoundName;
    [HowinInspectorLabel("大花吃饭声音2")]
    [HowinInspectorBoxEnd]
    public string bigEatSoundName2;
    [HowinInspectorBoxStart(false)]
    [HowinInspectorTag("大花变身")]
    [HowinInspectorLabel("大花变身时间")]
    public float bigChangeDuration;
    /// <summary>
    /// Seconds spent in BIG_CHANGE, stopped the same way as smallChangeTime.
    /// </summary>
    private float bigChangeTime;
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("大花变身声音")]
    public string bigChangeSoundName;
    private PlayerControl player;
    private GameRunFlower flowerUI;
    private Transform smallFlower;
    private Animator smallFlowerAnim;
    private Transform smallEnterEffectBoneTrans;
    /// <summary>
    /// Map faded in when the small flower turns big; exitMapID is the map faded in when the big
    /// phase ends.
    /// </summary>
    private int bigMapID;
    private int exitMapID;
    private GameObject bigModelObj;
    private Transform bigBoneTrans;
    private int smallFoodCurr;
    /// <summary>
    /// Seconds spent in BIG, compared against bigDuration.
    /// </summary>
    private float bigTime;
    private float bigScaleVal;
    private Transform smallFlowerEffectParent;
    private Transform bigEatEffectBoneTrans;
    private Transform smallChangeEffectBoneTrans;

    /// <summary>开启大小花效果</summary>
    public void OpenFlower(int bigMapID, int exitMapID) {
        // Starts in SMALL_Enter with the big model visible and the player invincible;
        // UpdateSmallEnter ends this phase.
        this.bigMapID = bigMapID;
        this.exitMapID = exitMapID;
        flowerState = FlowerState.SMALL_Enter;
        player = PlayerControl.Instance;
        SetInvicinble(true);
        ShowBigFlower();
        PlayPlayerAnim(smallEnterAnimName);
        // Bone transforms are looked up on first use and reused by later openings.
        if (smallEnterEffectBoneTrans == null) smallEnterEffectBoneTrans = GetBone(smallEnterEffectBoneName);
        EffectControl.Play(smallEnterEffectName, smallEnterEffectBoneTrans);
        USoundManager.Play(smallEnterSoundName);

        InitFlowerUI();
        if (flowerUI) {
            GameRunUI.Instance.ShowFlower(true);
            flowerUI.ShowSmallPro(true);
        }
    }
    /// <summary>关闭大小花效果</summary>
    public void CloseFlower() {
        // Setting NONE makes every per-frame handler return at once.
        HideSmallFlower();
        flowerState = FlowerState.NONE;

        if (flowerUI) {
            flowerUI.Show(false);
            flowerUI.ShowSmallPro(false);
            flowerUI.ShowBigFlower(false);
        }
    }
    private void ShowSmallFlower() {
        // After the first call, the existing instance is only re-enabled and set back to its
        // default animation.
        if (smallFlower != null) {
            smallFlower.gameObject.SetActive(true);
            PlaySmallFlowerAnim(smallDefaultAnimName);
        }
        else {
            // The first call creates the flower from Resources, attaches it under the small bone,
            // and takes the Animator from its root or, failing that, from a child.
            GameObject prefab = Resources.Load<GameObject>("Flower/SmallFlower");
            smallFlower = UnityEngine.Object.Instantiate(prefab).transform;
            smallFlower.name = "SmallFlower";
            HowinMonoUtil.ResetLocal(smallFlower, GetBone(this.smallBoneName));
            smallFlowerAnim = smallFlower.GetComponent<Animator>();
            if (smallFlowerAnim == null) {
                smallFlowerAnim = smallFlower.GetComponentInChildren<Animator>();
            }
        }
    }
    private void UpdateSmallEnter() {
        if (flowerState != FlowerState.SMALL_Enter) return;
        // The entry ends on the first frame the player's base layer is not in the entry animation,
        // so a name the player never enters ends it on the first update.
        if (!IsPlayerAnim(smallEnterAnimName)) {
            flowerState = FlowerState.SMALL;
            HideBigFlower();
            SetInvicinble(false);
            ShowSmallFlower();
            InitSmallFood();
            player.shipsContrl.healthy.RefreshRenderers();
        }
    }
    private void InitSmallFood() {
        smallFoodCurr = 0;
    }
    /// <summary>
    /// EatPickupFood checks neither the state nor the ID, so this is the test for both: true only
    /// in SMALL and only for IDs in smallPickupFoodList.
    /// </summary>
    public bool CheckEatPickupFood(int pickupID) {
        if (flowerState != FlowerState.SMALL) return false;
        if (Array.IndexOf(smallPickupFoodList, pickupID) < 0) return false;
        return true;
    }
    /// <summary>吃食物</summary>
    public void EatPickupFood(int pickupID) {
        // The sum is clamped at smallFoodMax; for example, 98 + 2 gives 100, which starts the
        // change in this same call.
        smallFoodCurr = Mathf.Min(smallFoodCurr + smallFoodAddVal, smallFoodMax);
        if (flowerUI) {
            flowerUI.SetSmallPro((float)smallFoodCurr / smallFoodMax);
        }
        PlaySmallFlowerAnim(smallEatAnimName);
        if (smallFlowerEffectParent == null) smallFlowerEffectParent = GetBone(smallEffectBoneName);
        EffectControl.Play(smallEffectName, smallFlowerEffectParent);
        USoundManager.Play(smallEatSoundName);
        // The clamp makes the bar land exactly on the max, so this also fires when the max is not
        // a multiple of the step.
        if(smallFoodCurr >= smallFoodMax) {
            USoundManager.Play(smallMaxSound);
            StartSmallChange();
        }
    }
    /// <summary>开始小花变大花逻辑</summary>
    private void StartSmallChange() {
        // Swaps in the flower animator controller and keeps the player invincible until the fade
        // to the big map ends.
        flowerState = FlowerState.SMALL_CHANGE;
        smallChangeTime = 0;
        isSmallClear = false;
        HideSmallFlower();
        ShowBigFlower();
        SetPlayerAnim(true, smallChangeAnimName);
        SetInvicinble(true);
        if (smallChangeEffectBoneTrans == null) smallChangeEffectBoneTrans = GetBone(smallChangeEffectBoneName);
        EffectControl.Play(smallChangeEffectName, smallChangeEffectBoneTrans);
    }
    private void UpdateSmallChange() {
        if (flowerState != FlowerState.SMALL_CHANGE) return;
        // Once the timer has passed the duration it stops, so FadeInLevel is requested only on the
        // frame that crosses it.
        if (smallChangeTime > smallChangeDuration) return;
        smallChangeTime += Time.deltaTime;
        if (!isSmallClear && smallClearObsTime>0 && smallChangeTime > smallClearObsTime) {
            isSmallClear = true;
            ObstacleClearControl.Play(smallClearObsName);
        }
        if(smallChangeTime> smallChangeDuration) {
            if (flowerUI) {
                flowerUI.ShowSmallPro(false);
            }
            // InitBig and FadeOutEnd go to the fade as callbacks; until InitBig sets BIG, the
            // state stays SMALL_CHANGE with the timer stopped.
            GroundManager.instance.FadeInLevel(bigMapID, InitBig, FadeOutEnd);
        }
    }
    private void ShowBigFlower() {
        // Found once by bone name; HideBigFlower depends on this lookup.
        if (bigModelObj == null) bigModelObj = GetBone(bigModelName).gameObject;
        bigModelObj.SetActive(true);
    }
    private void InitBig() {
        // Each big phase restarts its growth at bigScaleMin and its timer at zero.
        flowerState = FlowerState.BIG;
        InitBigFood();
        bigTime = 0;
        if (bigBoneTrans == null) bigBoneTrans = GetBone(bigBoneName);
        USoundManager.Play(bigEnterSoundName);

        if(flowerUI) {
            flowerUI.ShowBigFlower(true);
            flowerUI.ShowBigEnter();
        }
    }
    private void UpdateBig() {
        if (flowerState != FlowerState.BIG) return;
        bigTime += Time.deltaTime;
        // Running out of time ends the big phase the same way as eating to full, but without the
        // full UI cue.
        if(bigTime> bigDuration) {
            StartBigChange();
        }
    }
    private void InitBigFood() {
        bigScaleVal = bigScaleMin;
    }
    private void LateUpdateBig() {
        if (flowerState != FlowerState.BIG && flowerState != FlowerState.BIG_CHANGE) return;
        bigBoneTrans.localScale = bigBoneTrans.localScale * bigScaleVal;
    }
    /// <summary>吃美食</summary>
    public void EatObstacleFood(int obsID) {
        if (flowerState != FlowerState.BIG) return;
        if (Array.IndexOf(bigFoodList, obsID) < 0) return;
        // Only listed obstacle IDs make the flower grow; for example, 2.9 + 0.1 reaches the cap of
        // 3 and ends the phase.
        bigScaleVal = Mathf.Min(bigScaleVal + bigScaleAdd, bigScaleMax);
        EatBigFood();
    }
    public void EatPlebFood() {
        // Like obstacles, a pleb is food for the big flower only: it fills the flower at once,
        // which ends the big phase through EatBigFood.
        if (flowerState != FlowerState.BIG) return;
        bigScaleVal = bigScaleMax;
        EatBigFood();
    }
    private void EatBigFood() {
        player.characterModelCtrl.aniControl.PlayFlowerEat();
        if (bigEatEffectBoneTrans == null) bigEatEffectBoneTrans = GetBone(bigEatEffectBoneName);
        EffectControl.Play(bigEatEffectName, bigEatEffectBoneTrans);
        // When a second sound name is set, both names go to one Play call.
        if (string.IsNullOrEmpty(bigEatSoundName2)) {
            USoundManager.Play(bigEatSoundName);
        }
        else {
            USoundManager.Play(bigEatSoundName, bigEatSoundName2);
        }
        // Reaching the max ends the big phase early; below it, only the eat cue is shown.
        if (bigScaleVal >= bigScaleMax) {
            if (flowerUI) {
                flowerUI.ShowBigFull();
            }
            StartBigChange();
        }
        else {
            if (flowerUI) {
                flowerUI.ShowBigEat();
            }
        }
    }
    /// <summary>开始大花回变小花逻辑</summary>
    private void StartBigChange() {
        // BIG_CHANGE keeps LateUpdateBig applying the grown scale while the change timer runs.
        flowerState = FlowerState.BIG_CHANGE;
        bigChangeTime = 0;
        USoundManager.Play(bigChangeSoundName);
        SetInvicinble(true);
    }
    private void UpdateBigChange() {
        if (flowerState != FlowerState.BIG_CHANGE) return;
        // Same one-shot guard as in UpdateSmallChange, so the exit fade is requested once.
        if (bigChangeTime > bigChangeDuration) return;
        bigChangeTime += Time.deltaTime;
        if (bigChangeTime > bigChangeDuration) {
            if (flowerUI) {
                flowerUI.ShowBigFlower(false);
            }
            // GotoNormal restores the normal controller and state NONE, and FadeOutEnd ends the
            // invincibility.
            GroundManager.instance.FadeInLevel(exitMapID, GotoNormal, FadeOutEnd);
        }
    }
    private void GotoNormal() {
        if (flowerUI) {
            flowerUI.Show(false);
        }
        HideBigFlower();
        HideSmallFlower();
        // Reloads the non-flower controller and restarts it on the fixed run animation.
        SetPlayerAnim(false, "Run_Ani_Normal");
        flowerState = FlowerState.NONE;
    }
    #endregion
}
