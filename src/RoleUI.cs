/*
 * Drives the role screen, a panel whose static Show opens it, picks the saved current role (at
 * least id 1000) and the page, after which _OnEnable starts Init to show the role model, the
 * evolve page for pageID and any guide step. Role changes, purchases and Refesh all go through
 * RefeshShowRole, which updates the currency texts, the model, the icons, the attributes, the
 * button effects and the buy or video buttons. The page arrows cycle pageID through 2 and 3, and
 * the role arrows cycle through ids 1000 to 1006. A rating bubble is gated by saved flags, elapsed
 * time, launch count and random chance, and its tweens are shared by the show and hide code.
 * Starting the game either asks to buy, or to watch videos for, a locked role, or plays the out
 * animation, after which OpenAniOver saves the choices, enters the level and hides the menu
 * panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game;
using Howin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Panel singleton: _Awake stores the live component in Instance, and the static Show and the guide
/// callbacks reach it through that field.
/// </summary>
public class RoleUI : UPanelBase<RoleUI> {

    public static string c_name = "RoleUI";
    private const float MaxHour = 0.5f;

    /// <summary>
    /// moveTweener, scaleTweener and showTweener hold the rating bubble's delayed move, scale and
    /// activation, started by displayBubble or MoveAndScaleTweener, so HideBubble can kill
    /// whichever one is pending.
    /// </summary>
    private Tweener moveTweener;
    private Tweener scaleTweener;
    private Tween showTweener;
    public GameObject nextSceneFinger;

    [HowinInspectorLabel("是否允许切换场景")]
    public bool testMode = false;

    [HowinInspectorBoxStart(false)]
    [HowinInspectorLabel(" 默认升级器材花费（金币）")]
    public int defaultFitCostC = 0;
    [HowinInspectorLabel(" 默认升级器材花费（钻石）")]
    public int defaultFitCostD = 0;

    [HowinInspectorLabel(" 默认升级角色花费（金币）")]
    public int defaultRoleCostC = 0;
    [HowinInspectorLabel(" 默认升级角色花费（钻石）")]
    [HowinInspectorBoxEnd]
    public int defaultRoleCostD = 0;

    [HowinInspectorLabel("默认关卡")]
    public int levelIndex = 3;
    /// <summary>
    /// Id of the role on screen; Show raises it to at least 1000, and the role arrows wrap it
    /// within 1000 to 1006.
    /// </summary>
    public int curRoleId = 0;
    private int roleStartId = 1000;
    [HowinInspectorLabel("UI进场动画延时")]
    public float UIInDelayTime = 0f;
    [HowinInspectorLabel("UI出场动画延时")]
    public float UIOutDelayTime = 0f;
    /// <summary>
    /// roleStart, roleEnd and roleCount are filled by InitData from the first and last entries of
    /// the loaded role list; these initial values apply until then.
    /// </summary>
    private int roleStart = 1000;
    private int roleEnd = 1005;
    private int roleCount = 1;
    [HideInInspector]
    public int pageID = 0;
    /// <summary>
    /// pageStartID and pageEndID bound the page cycle of OnClickNextBtn and OnClickPreBtn: pageID
    /// stays in 2 to 3 and wraps at either end.
    /// </summary>
    private int pageStartID = 2;
    private int pageEndID = 3;
    public int fitnessId = 301;

    public DOTweenAnimation hammerTween;


    /// <summary>
    /// Loaded once: InitData only queries the role table while this list is empty, so later Show
    /// calls reuse it.
    /// </summary>
    private List<UDataRole> roleDataList = new List<UDataRole>();
    public Text scoreText;
    public Text dimonText;
    public Text coinText;
    public Text roleName;
    public GameObject selectRoleIconObj;

    public Animator selfAnim;
    public GameObject taskBtn;
    public GameObject exerciseBtn;
    public GameObject loveArea;
    public GameObject EvaluteBubble;

    public EvolveBaseUI[] evolveUIs;
    [HowinInspectorLabel("引导显示对象")]
    public GuideShowObject[] guideObjects;
    [HideInInspector]
    public bool inGame = false;
    [HideInInspector]
    public List<RoleIconItem> roleInfoLst;
    public Transform roleIconParent;
    private UDataRole curRoleData;
    public Text physicText;
    public GameObject unlockParticle;
    public Text hpCount;
    public GameObject roleSelectBtn;
    public Transform coinTrans;
    [HowinInspectorLabel("汤姆猫场景")]
    public bool isTom;
    public GameObject buyBtn;
    public GameObject videoRoleBtn;
    public GameObject adImg;
    public GameObject freeText;
    public GameObject RecieveText;
    public Text videoTipText;
    public PayButtonConfig buyConfig;
    public GameObject buildBtn;
    public GameObject tomRoleBtn;
    public GameObject[] leftBtn;
    public GameObject[] rightBtn;
    private int curLevel;
    private UDataFitLevelConfig curLevelData;
    public GameObject GuideClear;
    public GameObject[] clearObjects;
    public GameObject clearPar;
    private System.DateTime currenTime;
    private System.DateTime oldTime;
    /// <summary>
    /// Percent chances used by ShowBubble after the third launch: Random.Range(0, 100) yields 0 to
    /// 99, so a draw below 50 shows the first bubble half the time, and a draw below 30 shows later
    /// ones 30 percent of the time.
    /// </summary>
    int FirstProbability = 50;
    int secondProbability = 30;
    /// <summary>
    /// Page shown before the last page arrow press; _OnDisable resets it to 0.
    /// </summary>
    [HideInInspector]
    public int oldPageID = 0;
    public GameObject newRoleTip;
    private List<int> giftLst = new List<int>();
    private int curTaskID;
    private Material mt;
    private UDataFitnessConfig lockedItem;
    public Transform scoreMultiplyTrans;
    public HowinImageNum scoreMultiplyNum;
    [HowinInspectorLabel("数字加倍放大时间")]
    public float largeTime = 0.4f;
    [HowinInspectorLabel("数字加倍缩小时间")]
    public float smallTime = 0.25f;
    public GameObject levelUpParPrefab;
    public Transform levelUpParPos;
    /// <summary>
    /// Instance of levelUpParPrefab, created on the first ShowScoreMultiplyAnim and reused
    /// afterwards.
    /// </summary>
    private GameObject levelUpPar;
    private Camera UIcamera;
    private Camera modelCamera;
    /// <summary>
    /// iconTween and iconClone belong to the unlock icon animation; StopUnlockAnim kills the tween
    /// and destroys the clone.
    /// </summary>
    private Tweener iconTween;
    private GameObject iconClone;
    private bool isPot = false;
    private List<int> tipLst = new List<int>();
    public List<ButtonEffectShow> btnEffectShowLst;

    private static RoleUI instance;
    public static RoleUI Instance {
        get {
            return instance;
        }
        private set {
            instance = value;
        }
    }



    /// <summary>
    /// Shortcut to the ModelShow singleton that holds the role and fitness models; most model calls
    /// in this class go through it.
    /// </summary>
    public ModelShow modelShow {
        get {
            return ModelShow.Instance;
        }
    }


    /// <summary>
    /// Loads the role list on first use and records its id range. On every call it then reads the
    /// current level of fitnessId and that level's HP data, and restores the saved score
    /// multiplier, which defaults to 1.
    /// </summary>
    private void InitData() {
        if (roleDataList.Count == 0) {
            roleDataList = UDataManager.Find<UDataRole>("", "");
            roleCount = roleDataList.Count;
            roleStart = roleDataList[0].id;
            roleEnd = roleDataList[roleDataList.Count - 1].id;
        }

        // Runs on each Show, so a level raised elsewhere is picked up when the panel reopens.
        curLevel = DataManagerFitness.GetFitnessLevel(fitnessId);
        curLevelData = DataManagerFitness.GetHPDataByLvel(curLevel);
        GameData.scoreMultiply = UPlayerUtils.GetInt("SCOREMULITYPLYKEY", 1);
    }

    public void InitTask() {
        Debug.LogError("初始化任务！！！");
        DataManagerTask.InitAllTask();
    }

    /// <summary>
    /// Each guide object's showObjects are active only when its saved key holds a nonzero value.
    /// The task button is only ever hidden here, never shown, while the guide is unfinished.
    /// </summary>
    private void RefreshGuideObjects() {
        for(int i = 0;i < guideObjects.Length;i++) {
            bool isActive = UPlayerUtils.GetInt(guideObjects[i].key, 0) != 0;
            for(int j = 0;j < guideObjects[i].showObjects.Length;j++) {
                guideObjects[i].showObjects[j].SetActive(isActive);
            }
        }
        if (!DataManagerSpeak.IsGuideOver) {
            taskBtn.SetActive(false);
        }
        // The next-scene finger appears once item 302 has a count of at least 1 and the saved
        // hasEnterScene3 flag is still 0.
        if (DataManager.getCount(302) >= 1 && UPlayerUtils.GetInt("hasEnterScene3", 0) == 0) {
            nextSceneFinger.SetActive(true);
        } else {
            nextSceneFinger.SetActive(false);
        }
    }

    /// <summary>
    /// Static entry point. If the BGM flag is set in memory or in storage, the menu music is
    /// restarted and both flags are cleared, so this happens once. Instance is read right after
    /// OpenPanel, so _Awake must already have run on the opened panel.
    /// </summary>
    public static void Show(bool isNeedPlayUIAnimation = false, int showPageId = 2) {
        if (MusicManager.isNeedPlayBgm || UPlayerUtils.GetInt("IsNeedPlayBgm", 0) == 1) {
            MusicManager.instance.StopBGM();
            MusicManager.isNeedPlayBgm = false;
            UPlayerUtils.Save("IsNeedPlayBgm", 0);
            MusicManager.instance.PlayMenuBGM();
        }
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null);
        // The start id is overwritten two lines later by the saved current role; a saved id below
        // 1000, such as -1, becomes 1000.
        Instance.curRoleId = Instance.roleStartId;
        Instance.pageID = showPageId;
        Instance.InitData();
        Instance.curRoleId =DataManager.getDataCurrent(UDataType.ROLE, -1);
        if (Instance.curRoleId < 1000) {
            Instance.curRoleId = 1000;
        }
        Instance.curRoleData = DataManagerRole.getDataByID(Instance.curRoleId);

        if(isNeedPlayUIAnimation) {
            Instance.StartCoroutine(Instance.UIInAnimtion());
        }

        // The panel is pushed to local z -2000, and the chosen role is written back both as the
        // current role and as the game's role id, so a raised value is stored too.
        Instance.transform.setLocalZ(-2000);
        DataManager.setDataCurrent(UDataType.ROLE, Instance.curRoleData.id);
        UGameDataManager.setVal(GameData.Role_Id, Instance.curRoleData.id);
    }

    /// <summary>
    /// The back handler and the data listener are set before Init runs. The listener added here is
    /// removed in _OnDisable, so enables and disables stay paired.
    /// </summary>
    public override void _OnEnable() {
        base._OnEnable();
        LTUIInterface.instance.mInf.SetGameState((int)GameState.None);
        specialBackFunction = OnClose;
        DataManager.addListener(listener);
        InitEffect();
        inGame = false;
        StartCoroutine(Init());
        Debug.Log("isShowEvalute；" + isShowEvalute);
        ShowBubble();
        CheakNewRole();
        GameHelper.ShowDomobAd(TypeVideoAD.STICKER);
        RefeshLotteryPot();

    }

    /// <summary>
    /// Sets the static Instance before any Show call reads it, and starts the rating bubble hidden.
    /// </summary>
    public override void _Awake() {
        base._Awake();
        Instance = this;
        EvaluteBubble.SetActive(false);
    }

    private void CheakNewRole() {
    }

    /// <summary>
    /// 新收集角色的当日获取次数
    /// </summary>
    private int PushNewRoleCount {
        // The key starts with today's short date in the current culture, so each day reads a fresh
        // key that starts at 0; keys from earlier days stay stored.
        get {
            return UPlayerUtils.GetInt(DateTime.Now.ToShortDateString() + "PushNewRoleCount", 0);
        }
        set {
            UPlayerUtils.Save(DateTime.Now.ToShortDateString() + "PushNewRoleCount", value);
        }
    }


    private void InitEffect() {
    }

    #region 引导相关
    /// <summary>
    /// 检查引导进度
    /// </summary>
    private void CheackGuideProcess() {
        // Steps 1 and 2 start the upgrade speech and step 3 the enter-game speech. Step 4 plays
        // the second-upgrade speech only once IsTutorial is saved as 0, and otherwise falls back
        // to the enter-game speech. Step 0 and any other value show nothing, after GuideClear has
        // been hidden.
        int step =DataManagerSpeak.CurGuideStep;
        if (GuideClear != null) {
            GuideClear.gameObject.SetActive(false);
        }
        switch (step) {
        case 0:
            break;
        case 1:
        case 2:
            UISpeak.Show(13002, OnFingerUpgrade);
            break;
        case 3:
            UISpeak.Show(13003, ShowFingerEnterGame);
            break;
        case 4:
            if (PlayerPrefs.GetInt("IsTutorial", 1) == 0) {
                UISpeak.Show(13004, OnFingerSecondUpgrade);
            } else
                UISpeak.Show(13003, ShowFingerEnterGame);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Creates the clearing overlay from the RoleUIGuideObj resource on first use, under this panel
    /// at zero offset and unit scale. It caches the overlay's Par particle and the children of Objs
    /// in child order; later calls only reactivate it. OnClearHouse relies on clearPar and
    /// clearObjects being set this way.
    /// </summary>
    private void ShowGideClear() {
        if (GuideClear == null) {
            GuideClear = GameObject.Instantiate(Resources.Load("UIPrefabs/RoleUIGuideObj") as GameObject);
            GuideClear.transform.SetParent(this.transform);
            GuideClear.transform.localPosition = Vector3.zero;
            GuideClear.transform.localScale = Vector3.one;
            clearPar = GuideClear.transform.Find("Par").gameObject;
            Transform objsParent = GuideClear.transform.Find("Objs");
            clearObjects = new GameObject[objsParent.childCount];
            for (int i = 0;i < objsParent.childCount;i++) {
                clearObjects[i] = objsParent.GetChild(i).gameObject;
            }
        } else {
        }
        GuideClear.SetActive(true);
    }

    /// <summary>
    /// Starts the task speech only after speech 13004 is marked done and the guide is not over; its
    /// callback points the finger at the task button.
    /// </summary>
    public void ShowTaskSpeak() {
        if (UPlayerUtils.GetInt("speak_system_level13004", 0) == 1 && !DataManagerSpeak.IsGuideOver) {
            UISpeak.Show(13005, OnFingerTask);
        }
    }

    private bool IsShowSecondUpgrade() {
        int a = PlayerPrefs.GetInt("IsTutorial", 1);
        if (PlayerPrefs.GetInt("IsTutorial", 1) == 0 && UPlayerUtils.GetInt("speak_system_level13004", 0) == 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The branches match IsShowSecondUpgrade. With IsTutorial 0 and 13004 unseen, the
    /// second-upgrade speech runs; with IsTutorial 1 and 13003 already seen, the enter-game speech
    /// repeats; any other combination shows nothing.
    /// </summary>
    private void ShowSecodeUpgrade() {
        if(PlayerPrefs.GetInt("IsTutorial", 1) == 0 && UPlayerUtils.GetInt("speak_system_level13004", 0) == 0) {
            // 新手引导点击升级。
            UISpeak.Show(13004, OnFingerSecondUpgrade);
        } else if(PlayerPrefs.GetInt("IsTutorial", 1) == 1 && UPlayerUtils.GetInt("speak_system_level13003", 0) == 1) {
            UISpeak.Show(13003, ShowFingerEnterGame);
        }
    }
    #endregion




    void RefreshHpSlider() {
        float curMaxHp = (float)curLevelData.maxPhysical / DataManagerFitness.GetMaxFitLevelData().maxPhysical;
        float nextMaxHp = (float)DataManagerFitness.GetHPDataByLvel(curLevel + 1).maxPhysical / DataManagerFitness.GetMaxFitLevelData().maxPhysical;
    }

    public void PushNotBuyRole() {
    }

    /// <summary>
    /// The sound index is the offset from the first role id; for example, if getIDStart returns
    /// 1000, role 1003 plays sound 3.
    /// </summary>
    public void PlayRoleSound() {
        MusicManager.instance.PlayerRoleSound(curRoleId - DataManagerRole.getIDStart(), 0);
    }
    #region 生命周期相关
    /// <summary>
    /// Removes the listener added in _OnEnable and clears oldPageID, so a reopened panel starts
    /// with no previous page.
    /// </summary>
    public override void _OnDisable() {
        base._OnDisable();
        DataManager.removeListener(listener);
        oldPageID = 0;
    }
    #endregion
    /// <summary>
    /// Called by DataManager for any data id; the id is ignored, and only the coin and diamond
    /// texts are refreshed.
    /// </summary>
    private void listener(int id) {
        RefeshStoreItem();
    }

    /// <summary>
    /// ModelShow is opened first. Waiting to the end of the frame lets code that runs after the
    /// panel opens in the same frame, such as Show setting pageID and curRoleData, finish before
    /// those values are read. Tasks are initialized only once speech 13004 has been seen.
    /// </summary>
    private IEnumerator Init() {
        ModelShow.Show();
        yield return new WaitForEndOfFrame();

        RefeshShowRole(curRoleData);
        PlayRoleSound();
        ShowEvolveUI(pageID);
        CheackGuideProcess();
        if (UPlayerUtils.GetInt("speak_system_level13004", 0) == 1) {
            InitTask();
        }
    }
    #region 排行榜
    /// <summary>
    /// If the local nickname is still myName, the naming screen is opened on top of the ranking.
    /// </summary>
    public void OnClickRank() {
        RankShowUI.Show();
        if (LocalRankManager.instance.MyNickName == "myName") {
            RankNameUI.Show();
        }
    }
    #endregion
    #region 体力条相关
    public void OnClickHpSlider() {
        USingletonMono<UPanelManager>.Instance.ShowTips("Exercise can increase energy.");
    }
    #endregion
    #region 建造相关
    /// <summary>
    /// Only acts when isTom is set: it opens the fitness upgrade for the current page and hides the
    /// rating bubble; otherwise the click does nothing.
    /// </summary>
    public void OnClickBuildBtn() {
        if (isTom) {
            FitnessUpgradeUI.Show(pageID);
            HideBubble();
            return;
        }
    }

    /// <summary>
    /// Confirmation callback: OK opens the shop, and cancel falls through to the normal start-game
    /// path, which may ask to buy again.
    /// </summary>
    public void callback_menu2(bool isOK) {
        if (isOK) {
            ShopUI.Show();

        } else {
            OnClickStartGameBtn();
        }
    }

    #endregion

    public void OnClickOpenLotteryUI() {
        LotteryUI.Show(2);
    }

    public void OnClickTaskBtn() {
        AchivementUI.Show(true, -6100);
    }

    public void OnClickStoreBtn() {
        ShopUI.Show();
    }
    /// <summary>
    /// isShowEvalute and isDisplayEvaluate are stored flags, not fields: each read and write goes
    /// to UPlayerUtils, so they persist between sessions. isShowEvalute becomes 1 when a bubble is
    /// scheduled and is reset to 0 on close and on game start.
    /// </summary>
    public int isShowEvalute {
        get {
            return UPlayerUtils.GetInt("isShowEvalute", 0);
        }

        set {
            UPlayerUtils.Save("isShowEvalute", value);
        }
    }
    public int isDisplayEvaluate {
        get {
            return UPlayerUtils.GetInt("isDisplayEvaluate", 0);
        }

        set {
            UPlayerUtils.Save("isDisplayEvaluate", value);
        }
    }

    public void HideBubble() {
        // Kill(false) stops the tweens and the delayed showing without snapping them to their end
        // values, so the reset position and zero scale below win.
        showTweener.Kill(false);
        moveTweener.Kill(false);
        scaleTweener.Kill(false);
        EvaluteBubble.SetActive(false);
        EvaluteBubble.transform.localPosition = new Vector3(-175, -22, 0);
        EvaluteBubble.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Repeats a scheduled bubble rather than rolling again. It shows only while isShowEvalute is 1
    /// and isDisplayEvaluate is 0, after the same 2 second delay, moving to local y 108 and scaling
    /// to full size over 0.3 seconds; the activation call ignores time scale.
    /// </summary>
    public void displayBubble() {
        //判断是否应该弹出评价气泡(只显示一次)
        if (isShowEvalute == 1 && isDisplayEvaluate == 0) {
            showTweener = DOVirtual.DelayedCall(2, () => {
                EvaluteBubble.SetActive(true);
            }, true);
            moveTweener = EvaluteBubble.transform.DOLocalMoveY(108, 0.3f).SetDelay(2);
            scaleTweener = EvaluteBubble.transform.DOScale(Vector3.one, 0.3f).SetDelay(2);
        } else {
            EvaluteBubble.SetActive(false);
        }
    }


    //判断是否弹出评论气泡
    public void ShowBubble() {
        // Decides whether to schedule a new bubble. It needs isShowEvalute 0, NeverRateAgain 0,
        // more than half an hour since the saved time, a finished tutorial and internet. Launch 3
        // always shows the bubble. From launch 4 on, the first bubble shows on a 50 percent roll
        // and bumps BubbleEvaluteShowCount, and later ones show on a 30 percent roll without
        // bumping it. Each shown bubble saves the current time, which restarts the half hour. If
        // isShowEvalute is already 1, displayBubble repeats the scheduled bubble.
        if (isShowEvalute == 0) {
            //从未弹出过
            if (GPNeverRateAgain == 0) {
                //判断是否间隔半小时
                currenTime = System.DateTime.Now;
                // GetLocalTime is written and read in the invariant culture; a time that does not
                // read (written in another culture) counts as long ago.
                System.DateTime.TryParse(GetLocalTime, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out oldTime);
                Debug.Log("oldTime" + oldTime);
                // Example: saved 10:00 and now 10:20 gives 0.33 hours, so nothing happens; at
                // 10:31 it is 0.52, and the launch checks run.
                if (currenTime.Subtract(oldTime).TotalHours > 0.5) {
                    if (LTUIInterface.instance.IsTutorialOver && USDKUtils.UCommon.IsHaveInternet) {
                        Debug.Log("EnterGameTimes:" + LTUIInterface.instance.EnterGameTimes);
                        //第三次进入游戏
                        if (LTUIInterface.instance.EnterGameTimes == 3) {
                            MoveAndScaleTweener();
                            GetLocalTime = currenTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        } else if (LTUIInterface.instance.EnterGameTimes > 3) {
                            if (BubbleEvaluteShowCount == 0) {
                                int ran = UnityEngine.Random.Range(0, 100);
                                Debug.Log("ran:" + ran);
                                if (ran < FirstProbability) {
                                    BubbleEvaluteShowCount = BubbleEvaluteShowCount + 1;
                                    MoveAndScaleTweener();
                                    GetLocalTime = currenTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                }
                            } else if (BubbleEvaluteShowCount > 0) {
                                int random = UnityEngine.Random.Range(0, 100);
                                Debug.Log("random:" + random);
                                if (random < secondProbability) {
                                    MoveAndScaleTweener();
                                    GetLocalTime = currenTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                }
                            }
                        }
                    }
                }
            }

            Debug.Log("GPNeverRateAgain:" + GPNeverRateAgain);

        } else {
            displayBubble();      
        }
    }

    /// <summary>
    /// Resets the bubble to its hidden start, local (-175, -22) at zero scale. It then schedules
    /// activation after 2 seconds, with the move to y 108 and the growth to full scale over 0.3
    /// seconds, both delayed by 2 seconds so all three start together.
    /// </summary>
    private void MoveAndScaleTweener() {
        EvaluteBubble.transform.localPosition = new Vector3(-175, -22, 0);
        EvaluteBubble.transform.localScale = Vector3.zero;
        // The flag is set as the bubble is scheduled, so a bubble that HideBubble stops before it
        // shows comes back with displayBubble.
        isShowEvalute = 1;
        showTweener = DOVirtual.DelayedCall(2, () => {
        //保证只显示一次
        EvaluteBubble.SetActive(true);
        }, true);
        moveTweener = EvaluteBubble.transform.DOLocalMoveY(108, 0.3f).SetDelay(2);
        scaleTweener = EvaluteBubble.transform.DOScale(Vector3.one, 0.3f).SetDelay(2);
    }

    /// <summary>
    /// Saved flag; any nonzero value stops ShowBubble from scheduling a new bubble.
    /// </summary>
    public int GPNeverRateAgain {
        get {
            return UPlayerUtils.GetInt("NeverRateAgain", 0);
        }

        set {
            UPlayerUtils.Save("NeverRateAgain", value);
        }
    }

    /// <summary>
    /// Saved invariant-culture time of the last scheduled bubble; with nothing saved, the getter
    /// returns its fixed fallback string.
    /// </summary>
    public string GetLocalTime {
        get {
            return UPlayerUtils.GetString("GetLocalTime", "5/4/2000 5:57:23 PM");
        }

        set {
            UPlayerUtils.Save("GetLocalTime", value);
        }
    }

    /// <summary>
    /// Saved count of bubbles shown on the first-chance roll after launch 3; ShowBubble only checks
    /// whether it is 0 or above.
    /// </summary>
    public int BubbleEvaluteShowCount {
        get {
            return UPlayerUtils.GetInt("BubbleEvaluteShowCount", 0);
        }

        set {
            UPlayerUtils.Save("BubbleEvaluteShowCount", value);
        }

    }
    #region 切换角色
    /// <summary>
    /// Only the evolve UI whose pageId matches index is shown, given the current role and the role
    /// model controller; every other one is hidden, so an index that matches none hides them all.
    /// The unlock icon animation is stopped before the matching page builds its view.
    /// </summary>
    public void ShowEvolveUI(int index) {
        for(int k = 0;k < evolveUIs.Length;k++) {
            if (evolveUIs[k].pageId == index) {
                StopUnlockAnim();
                evolveUIs[k].Show(curRoleId, modelShow.GetModelController("role"));
                ResfeshRoleIconState();
            } else {
                evolveUIs[k].Hide();
            }
        }
    }

    private void HideEvolveUI() {
        for(int k = 0;k < evolveUIs.Length;k++) {
            evolveUIs[k].Hide();
        }
    }
    [ContextMenu("测试下个场景")]
    public void OnClickNextBtn() {
        // Example: from page 3, pageID becomes 4, which is past pageEndID, so it wraps to 2. Going
        // forward hides the bubble, while going back lets displayBubble show it again.
        oldPageID = pageID;
        pageID++;
        pageID = pageID <= pageEndID ? pageID : pageStartID;
        ShowEvolveUI(pageID);
        RefeshShowRole(curRoleData);
        HideBubble();
    }

    public void OnClickPreBtn() {
        oldPageID = pageID;
        pageID--;
        // Example: from page 2, pageID becomes 1, which is below pageStartID, so it wraps to 3.
        pageID = pageID >= pageStartID ? pageID : pageEndID;
        ShowEvolveUI(pageID);
        RefeshShowRole(curRoleData);
        displayBubble();
    }

    /// <summary>
    /// Wraps through ids 1000 to 1006: from 1006 it goes to 1000, so seven ids are visited. The new
    /// role is saved as current before the view refreshes, whether it is locked or not.
    /// </summary>
    public void OnClickNextRole() {
        if (curRoleId >= 1006) {
            curRoleId = 1000;
        } else {
            curRoleId++;
        }
        curRoleData = DataManagerRole.getDataByID(Instance.curRoleId);
        DataManager.setDataCurrent(UDataType.ROLE, curRoleData.id);
        RefeshShowRole(curRoleData);
        PlayRoleSound();
    }

    /// <summary>
    /// Mirror of OnClickNextRole: from 1000 it wraps to 1006.
    /// </summary>
    public void OnCickPreRole() {
        if (curRoleId <= 1000) {
            curRoleId = 1006;
        } else {
            curRoleId--;
        }
        curRoleData = DataManagerRole.getDataByID(Instance.curRoleId);
        DataManager.setDataCurrent(UDataType.ROLE, curRoleData.id);
        RefeshShowRole(curRoleData);
        PlayRoleSound();
    }

    #endregion
    /// <summary>
    /// Same steps as the owned branch of OnClickStartGameBtn: it hides the menu parts, starts
    /// UIOutAnimation by name and plays the role's open animation, and OpenAniOver later enters the
    /// game. isShowEvalute is reset so the next menu visit rolls for the bubble again.
    /// </summary>
    private void StartGame() {
        inGame = true;
        modelShow.HideADBox();
        loveArea.SetActive(false);
        HideEvolveUI();
        StartCoroutine("UIOutAnimation");
        modelShow.roleAnim.PlayUIOpenAni();
        Debug.Log("22222");
        HideBubble();
        isShowEvalute = 0;
    }

    #region 购买角色
    /// <summary>
    /// Dialog result from OnClickStartGameBtn. For role 1005, OK closes the dialog and opens the
    /// video unlock screen. For any other role, the payment is processed and, on success, the role
    /// is saved as current and the game starts.
    /// </summary>
    private void OnQuickBuyRoleCallBack(bool isOk) {
        if (isOk) {
            if (curRoleId == 1005) {
                TwiceConfirmUI.Hide();
                VideoRoleUI.Show();
            } else {
                DataManager.dealPay(curRoleData, UDealPayReason.UP, (IsConfirm) => {
                    if (IsConfirm) {
                        TwiceConfirmUI.Hide();
                        DataManager.setDataCurrent(UDataType.ROLE, curRoleData.id);
                        StartGame();
                        USingletonMono<UPanelManager>.Instance.ShowTips("Congratulations you get " + curRoleData.name);
                    }

                }, PagesId.人物);
            }

        } else {
            // Cancel switches to a random role that DataManager reports as owned, so the screen
            // leaves the locked role.
            TwiceConfirmUI.Hide();
            var tempLst = DataManagerRole.getDatasByCondition((_roleData) => {
                if (DataManager.isGet(_roleData)) {
                    return true;
                } else {
                    return false;
                }
            });
            int random = UnityEngine.Random.Range(0, tempLst.Count);
            curRoleData = tempLst[random];
            curRoleId = curRoleData.id;
            RefeshShowRole(curRoleData);
        }
    }

    /// <summary>
    /// Back-button handler set in _OnEnable; it closes the panel the same way the close button
    /// does.
    /// </summary>
    private void OnClose() {
        OnClickClose();
    }

    /// <summary>
    /// Opens the main menu, clears the role model and hides the ModelShow panel before hiding this
    /// one, then resets both bubble flags so the next visit starts the rating checks over.
    /// </summary>
    public void OnClickClose() {
        MainUI.Show();
        modelShow.ClearModel("role");
        USingletonMono<UPanelManager>.Instance.HidePanel(modelShow.name, false);
        USingletonMono<UPanelManager>.Instance.HidePanel(c_name, true);
        isShowEvalute = 0;
        isDisplayEvaluate = 0;
    }

    public void OnAnimClose() {
    }

    /// <summary>
    /// Clears the fitness model and hides ModelShow and its ad box, then opens role selection on
    /// the current page, passing an extra true while the new-role tip is visible.
    /// </summary>
    public void OnClickRoleBtn() {
        modelShow.ClearModel("fitness");
        modelShow.HidePanelSelf(false);
        modelShow.HideADBox();


        if (newRoleTip.activeSelf) {
            RoleSelectUI.Show(true, pageID, true);
        } else {
            RoleSelectUI.Show(true, pageID);
        }
        HidePanelSelf(true);
    }

    // The mirrors of the screens' closes (ModelShow moved back, RoleUI.Show); RoleUI stays loaded, as they read it.
    public void OnClickPetBtn() {
        modelShow.MoveLeft();
        PetUI.Show();
        HidePanelSelf(false);
    }

    public void OnClickWeaponBtn() {
        modelShow.MoveLeft();
        WeaponUI.Show();
        HidePanelSelf(false);
    }

    /// <summary>
    /// Like the pet and weapon buttons, except that the model moves right for the mount and wing
    /// screens.
    /// </summary>
    public void OnClickMountBtn() {
        modelShow.MoveRight();
        DriverUI.Show();
        HidePanelSelf(false);
    }

    public void OnClickWingBtn() {
        modelShow.MoveRight();
        WarWingUI.Show();
        HidePanelSelf(false);
    }

    /// <summary>
    /// A role not yet owned opens a confirm dialog: role 1005 offers a video, and any other role
    /// shows its UP price for one unit. Both answers arrive in OnQuickBuyRoleCallBack.
    /// </summary>
    public void OnClickStartGameBtn() {
        if (!DataManager.isGet(curRoleData)) {
            if (curRoleId == 1005) {
                TwiceConfirmUI.Show("Look video to get role.", "Confirm",OnQuickBuyRoleCallBack);
            } else {
                TwiceConfirmUI.Show(
                    DataManager.getPayItem(curRoleData, UDealPayReason.UP, 1),
                    "Buy", curRoleData.name, "Conifrm", "Cancel", OnQuickBuyRoleCallBack);
            }

        } else {
            inGame = true;
            modelShow.HideADBox();
            loveArea.SetActive(false);
            HideEvolveUI();
            StartCoroutine("UIOutAnimation");
            modelShow.roleAnim.PlayUIOpenAni();
            Debug.Log("22222");
            HideBubble();
            isShowEvalute = 0;
        }
    }
    /// <summary>
    /// 角色相关动画播放完毕
    /// </summary>
    public void OpenAniOver() {
        SaveInfoAndEnterGame();
    }

    /// <summary>
    /// The level implementation is assigned before EnterModelLevel uses it, and the level and role
    /// ids are stored before entry. Example: levelIndex 3 reads level 11003. The picked coins and
    /// run score are copied after entry, and then the menu panels are hidden.
    /// </summary>
    private void SaveInfoAndEnterGame() {
        UDataLevelConfig levelData = DataManagerLevel.getDataByID(11000 + levelIndex);
        GameHelper.isGame = true;
        ModelLevelUIController.ModelLevelImpl = new LevelModelInterface();
        UGameDataManager.setVal(GameData.GameLevel_Id, levelData.level);
        UGameDataManager.setVal(GameData.Role_Id, curRoleData.id);
        DataManager.setDataCurrent(UDataType.SPORT, EvolveSportUI.Instance.pageId);
        // KaiJiaCurStar here, and KaiJiaResurrection below, are both reset to 0 for the new run.
        UPlayerUtils.Save("KaiJiaCurStar", 0);

        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        GameData.curGamePickCoin = UGameDataManager.getVali(GameData.PickUp_Id);
        GameData.curGamePickScore = (int)DynamicData.RunScore;
        HidePrePanel();
        USoundManager.Stop("UI背景音乐");
        UPlayerUtils.Save("KaiJiaResurrection", 0);
        USDKUtils.ULogSender.SendStartGameLog();
    }

    [ContextMenu("测试卸载页面")]
    private void HidePrePanel() {
        USingletonMono<UPanelManager>.Instance.HidePanel(RoleUI.c_name, true);
        USingletonMono<UPanelManager>.Instance.HidePanel(RoleSelectUI.c_name, true);
        USingletonMono<UPanelManager>.Instance.HidePanel(ShopUI.c_name, true);
        USingletonMono<UPanelManager>.Instance.HidePanel(FitnessUpgradeUI.c_name, true);
        USingletonMono<UPanelManager>.Instance.HidePanel(TaskPanelUI.c_name, true);
        USingletonMono<UPanelManager>.Instance.HidePanel(MainUI.c_name, true);
        USingletonMono<UPanelManager>.Instance.HidePanel("ConfirmUI", true);
    }

    /// <summary>
    /// Buys the role at its UP price. On success it plays the upgrade effect and sound and
    /// refreshes, which hides the buy button once DataManager reports the role as owned.
    /// </summary>
    public void OnBuyBtnClick() {
        DataManager.dealPay(curRoleData, UDealPayReason.UP, (isConfirm) => {
            if (isConfirm) {
                USingletonMono<UPanelManager>.Instance.ShowTips("Congratulations you get " + curRoleData.name);
                modelShow.PlayUpgradeEffect("role");
                RefeshShowRole(curRoleData);
                MusicManager.instance.PlayUpgradeMenu();
            }
        }, PagesId.人物);
    }

    /// <summary>
    /// Same flow as OnBuyBtnClick, but with the UPGRADE reason; success shows the max tip.
    /// </summary>
    public void OnOneKeyUpGradeBtnClick() {

        DataManager.dealPay(curRoleData, UDealPayReason.UPGRADE, (isConfirm) => {
            if (isConfirm) {
                USingletonMono<UPanelManager>.Instance.ShowTips("Max！");
                modelShow.PlayUpgradeEffect("role");
                RefeshShowRole(curRoleData);
                MusicManager.instance.PlayUpgradeMenu();
            }
        }, PagesId.人物);
    }
    #endregion



    #region 刷新显示
    public void Refesh() {
        RefeshShowRole(curRoleData);
    }

    /// <summary>
    /// The id and data are stored first because the steps after this read curRoleId or curRoleData;
    /// the button state runs last and ends with RefreshGuideObjects.
    /// </summary>
    public void RefeshShowRole(UDataRole roleData) {
        curRoleId = roleData.id;
        curRoleData = roleData;

        RefeshStoreItem();
        RefeshRoleModel(roleData.roleModel);
        ResfeshRoleIconState();
        RefeshRoleAttr();
        RefeshBtnEffect();
        RefeshBtnState();
    }

    public void RefeshGift() {
    }


    /// <summary>
    /// The build and Tom role buttons are shown and role select is hidden. An owned role hides both
    /// buy buttons. Locked role 1005 gets the video button: once UnlockRoleVideoCount reaches
    /// lookVideoCount it offers to receive, otherwise it shows the remaining count, so 3 needed
    /// with 1 watched shows 2. Any other locked role gets the buy button set to its UP price.
    /// </summary>
    public void RefeshBtnState() {
        if (!DataManagerSpeak.IsGuideOver) {
            taskBtn.SetActive(false);
        }

        buildBtn.SetActive(true);
        tomRoleBtn.SetActive(true);
        roleSelectBtn.SetActive(false);
        if (DataManager.isGet(curRoleData)) {
            buyBtn.SetActive(false);
            videoRoleBtn.SetActive(false);
        } else {
            if (curRoleId == 1005) {
                videoRoleBtn.SetActive(true);
                buyBtn.SetActive(false);
                if (LTUIInterface.instance.UnlockRoleVideoCount >= LTUIInterface.instance.lookVideoCount) {
                    videoTipText.text = "You can get me Now!";
                    freeText.SetActive(false);
                    RecieveText.SetActive(true);
                    adImg.SetActive(false);
                } else {
                    freeText.SetActive(true);
                    RecieveText.SetActive(false);
                    adImg.SetActive(true);
                    videoTipText.text = "get by watching " + (LTUIInterface.instance.lookVideoCount - LTUIInterface.instance.UnlockRoleVideoCount) + " videos";
                }

            } else {
                buyBtn.SetActive(true);
                videoRoleBtn.SetActive(false);
                buyConfig.init(DataManager.getPayItem(curRoleData, UDealPayReason.UP, 1), () => {
                    return !DataManager.isGet(curRoleData);
                }, "Buy");
            }
        }
        RefreshGuideObjects();
    }

    /// <summary>
    /// When enough videos are counted, it adds one of item 1005 and refreshes instead of playing
    /// another ad; otherwise it plays a video ad whose result goes to callback_video.
    /// </summary>
    public void OnClickRoleVideo() {
        if (LTUIInterface.instance.UnlockRoleVideoCount >= LTUIInterface.instance.lookVideoCount) {
            DataManager.addCount(1005, 1);
            RefeshShowRole(curRoleData);
        } else {
            GameHelper.PlayVideoAD(TypeVideoAD.VIDEOUNLOCKROLE, callback_video);
        }
    }

    /// <summary>
    /// Only a completed video counts. The button text updates at once, and the grant itself waits
    /// for the next OnClickRoleVideo.
    /// </summary>
    public void callback_video(bool isResult) {
        if (isResult) {
            LTUIInterface.instance.UnlockRoleVideoCount++;
            RefeshBtnState();
        }
    }

    private void RefreshArrowBtn() {
        if (DataManagerSpeak.IsGuideOver) {
        }
    }

    /// <summary>
    /// Sets the same active state on each object in the array.
    /// </summary>
    private void SetArryObjActive(GameObject[] objArr, bool active) {
        for (int i = 0; i < objArr.Length; i++) {
            objArr[i].SetActive(active);
        }
    }

    /// <summary>
    /// The love area is hidden while EvolveSportUI is in either of the two listed states, and shown
    /// in any other state.
    /// </summary>
    public void RefreshLoveArea() {
        FitnessState fitnessState = EvolveSportUI.Instance.curState;
        if (fitnessState == FitnessState.锻炼中 || fitnessState == FitnessState.锻炼结束) {
            loveArea.SetActive(false);
        } else {
            loveArea.SetActive(true);
        }
    }


    /// <summary>
    /// Places the role model at the scene position and shows the model for curRoleData's id.
    /// </summary>
    public void RefeshRoleModel(string modelName) {
        modelShow.SetRoleModelPos(modelShow.roleScenePos);
        modelShow.ShowModel(curRoleData.id, "role");
    }

    public void ResfeshRoleIconState() {
        for(int i = 0;i < roleInfoLst.Count;i++) {
            roleInfoLst[i].RefeshImg();
        }
    }

    /// <summary>
    /// Energy comes from fitness item 301's current level; the score is the saved high score, and
    /// the multiplier is the value InitData loaded.
    /// </summary>
    public void RefeshRoleAttr() {
        physicText.text = DataManagerFitness.GetHPDataByLvel(DataManagerFitness.GetFitnessLevel(301)).maxPhysical + "";
        scoreText.text = UPlayerUtils.GetInt("HIGHSCORE", 0).ToString();
        scoreMultiplyNum.SetValue(GameData.scoreMultiply);
        roleName.text = curRoleData.name;
    }

    /// <summary>
    /// Writes the owned counts of the diamond and coin items into their texts; the data listener
    /// calls it on any change.
    /// </summary>
    public void RefeshStoreItem() {
        dimonText.text = DataManager.getCount((int)ItemIDCustom.Diamond).ToString();
        coinText.text = DataManager.getCount((int)ItemIDCustom.Coin).ToString();
    }
    #endregion
    #region 相关效果 如拉升效果
    /// <summary>
    /// Sets the fill ratio, so 3 of 4 gives 0.75; because this is float division, a maxNum of 0
    /// yields infinity or NaN rather than an exception.
    /// </summary>
    public void SetSlider(Slider slider, float curNum, float maxNum) {
        slider.value = curNum / maxNum;
    }

    /// <summary>
    /// The float curCount makes this a float division, so 1 of 4 gives 0.25 rather than 0.
    /// </summary>
    public void SetImgFill(Image img, float curCount, int maxCount) {
        img.fillAmount = curCount / maxCount;
    }

    /// <summary>
    /// Doubles the multiplier's scale over largeTime, then on completion sets the saved value again
    /// and shrinks back, over smallTime, to the scale captured at the start. The level-up particle
    /// is created once under levelUpParPos and is later restarted by toggling it off and on.
    /// </summary>
    public void ShowScoreMultiplyAnim() {
        scoreMultiplyNum.SetValue(UPlayerUtils.GetInt("SCOREMULITYPLYKEY", 1));
        Vector3 originScale = scoreMultiplyTrans.localScale;
        scoreMultiplyTrans.DOScale(originScale * 2, largeTime).OnComplete(
            () => {
                scoreMultiplyNum.SetValue(UPlayerUtils.GetInt("SCOREMULITYPLYKEY", 1));
                scoreMultiplyTrans.DOScale(originScale, smallTime);
                if (levelUpPar) {
                    levelUpPar.SetActive(false);
                    levelUpPar.SetActive(true);
                } else {
                    levelUpPar = GameObject.Instantiate(levelUpParPrefab, levelUpParPos, false);
                    HowinMonoUtil.SetLayer(levelUpPar, 5);
                    levelUpPar.SetActive(false);
                    levelUpPar.SetActive(true);
                }
            });
    }



    #endregion
    #region 解锁动画相关

    /// <summary>
    /// Plays the unlock animation for the current lockedItem first and only then fetches the next
    /// item to unlock, so each call animates the item stored by the previous call; the sport UI
    /// buttons and exercise area refresh afterward.
    /// </summary>
    private void ShowModelAnim() {
        modelShow.ShowModelWithAnim(lockedItem.id, "fitness");
        lockedItem = DataManagerFitness.GetUnLockItem();
        EvolveSportUI.Instance.RefreshBtn();
        EvolveSportUI.Instance.RefreshExerciseArea();
        EvolveSportUI.Instance.SetUnlockAni(false);
    }

    /// <summary>
    /// Kills the icon tween and destroys the clone if there is one; ShowEvolveUI calls this before
    /// showing a page.
    /// </summary>
    public void StopUnlockAnim() {
        iconTween.Kill();
        if (iconClone) {
            Destroy(iconClone);
        }
    }

    #endregion


    public void UIOutAnimationWhenBuild() {
        selfAnim.SetTrigger("RoleUIMoveOutWhenBuild");
    }
    /// <summary>
    /// Waits UIInDelayTime, then triggers the move-in animation; Show starts it only when its
    /// caller asks for it.
    /// </summary>
    private IEnumerator UIInAnimtion()
    {
        yield return new WaitForSeconds(UIInDelayTime);
        selfAnim.SetTrigger("RoleUIMoveIn");
        yield return null;
        StopCoroutine(UIInAnimtion());
    }
    /// <summary>
    /// Waits UIOutDelayTime before the move-out trigger; it is started by name, from StartGame and
    /// from the start-game button.
    /// </summary>
    private IEnumerator UIOutAnimation() {
        yield return new WaitForSeconds(UIOutDelayTime);
        selfAnim.SetTrigger("RoleUIMoveOut");
        StopCoroutine(UIOutAnimation());
    }

    /// <summary>
    /// Guide callback: only a finished speech starts the clearing sequence.
    /// </summary>
    private void OnGuideClearHouse(bool isOver) {
        if (isOver) {
            StartCoroutine("OnClearHouse");
        }
    }

    /// <summary>
    /// The role walks out. Then each clearing object in turn gets the particle moved to it, a sweep
    /// sound and a one-second shrink to zero, one second apart, so 4 objects take about 5 seconds
    /// in all. Afterward the role walks back and the upgrade guide speech starts.
    /// </summary>
    IEnumerator OnClearHouse() {
        modelShow.RoleMoveOutAnim();
        yield return new WaitForSeconds(1);
        clearPar.SetActive(true);
        for (int i = 0; i < clearObjects.Length; i++) {
            USoundManager.Play("扫地音效");
            clearPar.transform.position = clearObjects[i].transform.position;
            clearObjects[i].transform.DOScale(Vector3.zero, 1);
            yield return new WaitForSeconds(1);
        }
        clearPar.SetActive(false);
        modelShow.RoleEnterAnim(false);
        USingletonMono<UPanelManager>.Instance.ShowTips("Cleaning is complete.");
        OnStartGuideUpgrade();
    }

    void OnStartGuideUpgrade() {
        UISpeak.Show(13002, OnFingerUpgrade);
    }

    /// <summary>
    /// Each of these finger callbacks acts only when the speech finished, and then shows the given
    /// guide step pointing at that button's click handler.
    /// </summary>
    private void OnFingerTask(bool isOver) {
        if (isOver) {
            UIGuide.Show(4, OnClickTaskBtn);
        }
    }

    private void OnFingerUpgrade(bool isOver) {
        if (isOver) {
            UIGuide.Show(0, OnClickBuildBtn);
        }
    }

    private void OnFingerSecondUpgrade(bool isOver) {
        if (isOver) {
            UIGuide.Show(11, OnClickBuildBtn);
        }
    }

    public void ShowFingerEnterGame(bool isOver) {
        if (isOver) {
            UIGuide.Show(3, OnClickStartGameBtn);
        }
    }

    /// <summary>
    /// The task button breathes only while tasks remain and the current one is finished.
    /// btnEffectShowLst needs at least three entries: entry 0 drives the hammer tween, 1 the role
    /// dot and 2 the lottery dot.
    /// </summary>
    public void RefeshBtnEffect() {
        if (!DataManagerTask.IsFinishAllTask()) {
            if (DataManagerTask.isFinishCurTask()) {
                taskBtn.GetComponent<BreathBtn>().enabled = true;
            } else {
                taskBtn.GetComponent<BreathBtn>().enabled = false;
            }
        } else {
            taskBtn.GetComponent<BreathBtn>().enabled = false;
        }

        btnEffectShowLst[0].RefreshFitPot((yes) => {
            if (yes) {
                hammerTween.DOPlay();
            } else {
                // Restart followed by pause leaves the hammer at its first frame instead of
                // stopped mid-swing.
                hammerTween.DORestart();
                hammerTween.DOPause();
            }
        });

        // The role dot is refreshed only for an owned role and is hidden otherwise.
        if (DataManager.isGet(curRoleData)) {
            btnEffectShowLst[1].RefreshRolePot();
        } else {
            btnEffectShowLst[1].HideRolePot();
        }

        RefeshLotteryPot();
    }

    public void RefeshLotteryPot() {
        btnEffectShowLst[2].RefeshLotteryPot();
    }

    public void InitTip() {
    }

    public void SetBtnEffect(Transform trans) {
    }
}
