/*
 * Runs a per-page exercise loop: the role walks to a piece of equipment, exercises until a saved
 * end time, then the player collects a cash reward and the role walks back. State survives
 * restarts through UPlayerUtils: the end time in ticks, the chosen equipment index, and a per-page
 * toggle. InitUI rebuilds the screen from that saved end time, and RefreshFitState turns it into
 * one of three FitnessState values that the button, equipment and animation steps then read.
 * OnExercise or OnExercise2 starts a run, RoleMove chains DOTween callbacks to walk the role, and
 * DoExercise starts the countdown and coin coroutines two seconds later. A second OnExercise after
 * the end time pays out through DoExerciseOver and RoleMoveBack, which finish in InitUI again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Exposes its most recently enabled instance through Instance, which OnEnable reassigns each time
/// the page is enabled.
/// </summary>
public class EvolveSportUI : EvolveBaseUI
{
    public LockPanel lockPanel;
    public GameObject lockImgPanel;
    public GameObject pocket = null;
    public GameObject colletMoneyBtn = null;
    public GameObject flashParticle = null;
    public Animator finishExerciseAnim = null;
    public Text moneyText = null;
    public Text exerciseBtnText;
    public Text finishExerciseBtnText;
    public Text remainTimeText;
    public GameObject addObj;
    /// <summary>
    /// The key is suffixed with pageId, so each page keeps its own end time. DoExercise stores
    /// finalTime.Ticks as text, and DoExerciseOver clears it so that RefreshFitState reads the page
    /// as not exercising.
    /// </summary>
    private const string ExerciseTimeKey = "EXERCISETIMEKEY";
    /// <summary>
    /// Suffixed with pageId. DoExercise saves 0 when a run starts and DoExerciseOver saves 2 when
    /// it is collected.
    /// </summary>
    private const string ExerciseToggle = "ExerciseToggle";
    /// <summary>
    /// Used as a suffix here (pageId + FitnessIndex), so for page 2 the key is "2EXERCISEINDEX".
    /// </summary>
    private const string FitnessIndex = "EXERCISEINDEX";
    public string startText = "锻 炼";
    public string middleText = "锻炼中。。。";
    public string overText = "收钱";
    public float exerciseTime = 5f;
    public int[] pageIDs = new int[2] { 2, 3 };

    /// <summary>
    /// Set after collecting and cleared in OnEnable. While it is true, InitUI skips the role enter
    /// animation, so InitUI calls made during or after the walk back do not restart the entrance.
    /// </summary>
    private bool afterDoExercise = false;

    public ModelShow ModelShow { get { return ModelShow.Instance; } }

    //角色原始位置
    [DortanorInspectorLabel("角色原始位置")]
    public Vector3 originPos;
    //角色跑步的位置
    [DortanorInspectorLabel("角色跑步的位置")]
    public Vector3 defaultExercisePos;
    public PosInfo boxerPos;
    //角色运动的位置
    [HeaderAttribute("角色运动的位置")]
    public PosInfo[] fitnessPos;
    [HideInInspector]
    public int curFitnessIndex = -1;
    [HideInInspector]
    public FitnessState curState;
    /// <summary>
    /// Indexed by curFitnessIndex and also by the type values returned from GetTypePage, so both
    /// must stay within 0 to 4.
    /// </summary>
    int[] FitnessIds = new int[] { 201, 202, 203, 216, 217 };
    /// <summary>
    /// End of the current run. OnTimeChange and FlyCoinAnim both loop until DateTime.Now passes it.
    /// </summary>
    DateTime finalTime;
    int curLevel;
    UDataFitnessConfig curFitnessData;
    int oldLevel, newLevel;




    private static EvolveSportUI instance;
    public static EvolveSportUI Instance
    {
        get { return instance; }
        private set { instance = value; }
    }

    void OnEnable()
    {
        // Instance is set and the saved equipment index is reloaded here, so a run that is resumed
        // by InitUI can place the role back at the right equipment.
        Instance = this;
        RoleUI.Instance.pageID = pageId;
        afterDoExercise = false;
        GetCurFitnessIndex();
    }
    bool canClick = true;
    [DortanorInspectorLabel("抖动幅度")]
    [DortanorInspectorTag("装饰品抖动")]
    [DortanorInspectorBoxStart(false)]
    public float decoraStrength = 1.2f;
    [DortanorInspectorLabel("抖动频率")]
    public int decoraVib = 10;
    [DortanorInspectorLabel("抖动时间")]
    public float decoraTime = 0.7f;
    [DortanorInspectorBoxEnd]
    [DortanorInspectorLabel("随机性")]
    public float decoraRand = 90;
    int test = 0;
    DG.Tweening.Sequence flashImgSequence;
    /// <summary>
    /// Level data is loaded first and RefreshFitState then sets curState, which RefreshBtnTommy and
    /// RefreshFitness read afterwards. For example, if the saved end time is in the past, curState
    /// becomes 锻炼结束, the enter animation is skipped, roleEnterTweener is killed and the collect
    /// button is shown.
    /// </summary>
    public override void InitUI()
    {
        // InitUI runs at the end of every walk back, so this is where isMove is released.
        isMove = false;
        curLevel = DataManagerFitness.GetFitnessLevel(fitnessId);
        curLevelData = DataManagerFitness.GetHPDataByLvel(curLevel);
        isUnlockAni = false;
        RefreshShowProp(false);
        RefreshFitState();
        RoleUI.Instance.RefreshLoveArea();
        if (curState == FitnessState.未锻炼 || curState == default(FitnessState))
        {
            if (!afterDoExercise)
            {
                ShowRoleEnterAnim();
            }
        }
        else
        {

            ModelShow.roleEnterTweener.Kill();
        }
        RefreshBtnTommy();
        RefreshBg();
        RefreshExerciseArea();
        RefreshFitness();
        RefreshLockPanel();
        // Records the first visit to page 3.
        if (pageId == 3) { UPlayerUtils.Save("hasEnterScene3", 1); }
    }


    GameObject curExerciseBtn;       //当前按钮
    UDataFitLevelConfig curLevelData;

    public override void Hide()
    {
        base.Hide();
        // Cancelling the pending Invoke stops a DoExercise queued by OnExercise from writing an
        // end time after the page has been hidden.
        CancelInvoke("PlaySport");
        CancelInvoke("DoExercise");
        oldLevel = 0;
        newLevel = 0;
        StopMove();
    }

    /// <summary>
    /// Ignored while FitnessUpgradeUI reports onFitUpgrade. The scale is reset to the value stored
    /// in decoraScaleDic before each shake and again when it completes, and the previous tween is
    /// killed, so fast repeated taps cannot stack scale changes.
    /// </summary>
    public void OnClickDecora(int type)
    {
        if (FitnessUpgradeUI.Instance)
            canClick = !FitnessUpgradeUI.Instance.onFitUpgrade;
        else
            canClick = true;
        if (canClick)
        {
            tempDecora = ModelShow.GetDecorationObj(type);
            test = 0;
            tempDecora.transform.localScale = ModelShow.decoraScaleDic[type];
            decoraTween.Kill();
            decoraTween = tempDecora.transform.DOShakeScale(decoraTime, decoraStrength, decoraVib, decoraRand).OnComplete(() =>
            {
                print("complete");
                test = 5;
                tempDecora.transform.localScale = ModelShow.decoraScaleDic[type];
            });
        }
    }
    List<GameObject> breathObjs;
    Tweener fitBreathTween;
    public Vector3 sportOverPos;
    Vector3 decoraOriginScale;
    GameObject tempDecora;
    Tweener decoraTween;

    public void ShowRoleEnterAnim()
    {
        // isRoleOn is true when arriving from page 0 or from a higher page. For example, going
        // from page 3 to page 2 gives true, and going from page 2 to page 3 gives false.
        bool isRoleOn = RoleUI.Instance.oldPageID == 0 || RoleUI.Instance.oldPageID > pageId;
        ModelShow.RoleEnterAnim(isRoleOn);
    }

    /// <summary>
    /// Cycles through breathObjs forever. Each object tweens to twice its scale for fitTimes loops,
    /// is restored after fitInterTime, and then the next object starts. Setting i to -1 on the last
    /// item wraps the loop back to 0. The coroutine never ends on its own, and RefreshFitness stops
    /// it by name. An empty list exits at once.
    /// </summary>
    IEnumerator FitBreathAnim()
    {
        for (int i = 0; i < breathObjs.Count; i++)
        {
            Vector3 oldScale = breathObjs[i].transform.localScale;
            fitBreathTween = breathObjs[i].transform.DOScale(oldScale * 2, fitAnimTime).SetEase(fitCurve).SetLoops(fitTimes);
            yield return Yielders.GetWaitForSeconds(fitInterTime);
            breathObjs[i].transform.localScale = oldScale;
            fitBreathTween.Kill();
            if (i == breathObjs.Count - 1)
                i = -1;
        }
    }

    public void RefreshLockPanel()
    {

        // Page 2 is never locked. On other pages, the lock panel, the UI out animation and the
        // hidden role apply only while the scene item is not owned.
        if (!DataManager.isGet(DataManagerItem.getDataByID(sceneId)) && pageId != 2)
        {
            lockPanel.Show(sceneId);
            RefreshShowProp(true);
            RoleUI.Instance.StartCoroutine("UIOutAnimation");
            ModelShow.SetRoleActive(false);
        }
        else
        {
            // An active panel closes through its own Hide. Otherwise the object is simply
            // deactivated.
            if (lockPanel.gameObject.activeInHierarchy)
            {
                lockPanel.Hide();
            }
            else
            {
                lockPanel.gameObject.SetActive(false);
            }
        }
    }

    public void RefreshBg()
    {
        ModelShow.SetBG("");
    }

    public void RefreshFitness()
    {
        // Acts only once every object on the page is unlocked. While a run is going or finished,
        // the breathing animation is stopped. Otherwise the equipment objects for the page's types
        // are collected, and any missing ones are skipped.
        if (DataManagerFitness.isAllObjectUnlockTommy(pageId))
        {
            if (curState == FitnessState.锻炼中 || curState == FitnessState.锻炼结束)
            {
                StopCoroutine("FitBreathAnim");
                fitBreathTween.Kill();
            }
            else
            {
                List<GameObject> fitObjs = new List<GameObject>();
                var pageTypes = DataManagerFitness.GetTypePage(pageId);
                for (int i = 0; i < pageTypes.Length; i++)
                {
                    GameObject fit = ModelShow.fitnessUIModel.GetFitnessObject(FitnessIds[pageTypes[i]]);
                    if (fit)
                    {
                        fitObjs.Add(fit);
                    }
                }
                breathObjs = fitObjs;
            }
        }
    }

    void RefreshFitState()
    {
        // Three cases come from the saved value: nothing saved means idle; an end time already
        // past means finished and ready to collect; a future end time means running, in which case
        // the sport pose, countdown and flying coins are resumed.
        string fitnessData = UPlayerUtils.GetString(ExerciseTimeKey + pageId, "");
        if (fitnessData == "")
        {
            curState = FitnessState.未锻炼;
            remainTimeText.transform.parent.gameObject.SetActive(false);
            RefreshBtn();
            modelAnim.PlayIdle();
        }
        else
        {
            // long.Parse throws if the saved text is not a number.
            finalTime = new DateTime(long.Parse(fitnessData));
            if (DateTime.Now > finalTime)
            {
                curState = FitnessState.锻炼结束;
                // The full reward is six per second of upgrade time. For example, an upgrade time
                // of 60 gives a coinReward of 360.
                coinReward = DataManagerFitness.GetUpgraeTime(curLevel) * 6;
                remainTimeText.transform.parent.gameObject.SetActive(false);
                RefreshBtn();
                PlaySportOver();
                CancelInvoke("PlaySport");
            }
            else
            {
                curState = FitnessState.锻炼中;
                PlaySport(curFitnessIndex);
                ShowExerciseTime();
                ShowFlyCoin();
            }
        }
    }

    public void RefreshBtn()
    {
        finishExerciseBtn.SetActive(false);
        pocket.SetActive(false);
    }

    /// <summary>
    /// Hides every button first, then enables only what the state needs: 锻炼中 shows the pocket, and
    /// 锻炼结束 shows the collect button.
    /// </summary>
    public void RefreshBtnTommy()
    {
        finishExerciseBtn.SetActive(false);
        pocket.SetActive(false);
        colletMoneyBtn.SetActive(false);
        switch (curState)
        {
            case FitnessState.未锻炼:
                finishExerciseBtnText.text = startText;
                CheckBtn();
                colletMoneyBtn.SetActive(false);
                pocket.SetActive(false);
                break;
            case FitnessState.锻炼中:
                finishExerciseBtn.SetActive(false);
                colletMoneyBtn.SetActive(false);
                pocket.SetActive(true);
                break;
            case FitnessState.锻炼结束:
                finishExerciseBtn.SetActive(false);
                colletMoneyBtn.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Turning the object off and on again makes Unity send OnDisable and OnEnable to its
    /// components after needChangeScale has been changed. The method logs an error and stops if the
    /// object has no UButton.
    /// </summary>
    void SetBreathBtn(GameObject go, bool needChangeScale)
    {
        UButton uButton = go.GetComponent<UButton>();

        if (uButton == null)
        {
            DortanorLog.Error("未找到Ubutton组件");
            return;
        }
        else
        {
            uButton.needChangeScale = needChangeScale;
            go.SetActive(false);
            go.SetActive(true);
        }
    }

    //点击锻炼按钮响应函数
    public void OnExercise()
    {
        // 未锻炼 starts a run, 锻炼中 does nothing, and 锻炼结束 collects.
        switch (curState)
        {
            case FitnessState.未锻炼:
                // Ignored while the role is walking back.
                if (isMove)
                    return;
                // On any page other than 2 or 3, the loaded index is kept. If that index is -1,
                // RoleMove sends the role to defaultExercisePos to run.
                switch (pageId)
                {
                    case 2:
                        curFitnessIndex = UnityEngine.Random.Range(0, 3);
                        break;
                    case 3:
                        curFitnessIndex = UnityEngine.Random.Range(3, 5);
                        break;
                }
                SaveCurFitnessIndex();
                // curState changes before RefreshFitness so that the breathing animation stops
                // rather than being rebuilt.
                curState = FitnessState.锻炼中;
                RoleUI.Instance.RefreshLoveArea();
                RefreshFitness();
                RoleMove();
                // DoExercise runs two seconds later and sets the end time, so the countdown begins
                // after the walk has started.
                Invoke("DoExercise", 2f);
                break;
            case FitnessState.锻炼中:
                break;
            case FitnessState.锻炼结束:
                DoExerciseOver();
                break;
        }

    }

    /// <summary>
    /// While this is true, OnExercise2 shows a tip instead of acting. InitUI resets it to false.
    /// </summary>
    bool isUnlockAni = false;
    public void SetUnlockAni(bool _isUnlock)
    {
        isUnlockAni = _isUnlock;
    }

    /// <summary>
    /// Selects a specific piece of equipment. An index of -1 is ignored. In the 未锻炼 state it starts
    /// a run just as OnExercise does.
    /// </summary>
    public void OnExercise2(int index)
    {
        if (!isUnlockAni)
        {
            if (index == -1)
                return;
            switch (curState)
            {
                case FitnessState.未锻炼:
                    curFitnessIndex = index;
                    SaveCurFitnessIndex();
                    curState = FitnessState.锻炼中;
                    RefreshFitness();
                    RoleUI.Instance.RefreshLoveArea();
                    RoleMove();
                    Invoke("DoExercise", 2f);
                    break;
                case FitnessState.锻炼中:
                    // Switching equipment during a run stops the current motion, shows the old
                    // equipment again, removes the role's prop, and walks from the old spot to the
                    // new one. finalTime is left untouched, so the countdown continues. Choosing
                    // the same index does nothing.
                    if (curFitnessIndex != index)
                    {
                        StopMove();
                        fitnessObj = ModelShow.fitnessUIModel.GetFitnessObject(FitnessIds[curFitnessIndex]);
                        modelAnim.SetFitnessActive(FitnessIds[curFitnessIndex], false);
                        fitnessObj.SetActive(true);
                        int oldIndex = curFitnessIndex;
                        curFitnessIndex = index;
                        SaveCurFitnessIndex();
                        RoleMove(oldIndex);
                    }

                    break;
                case FitnessState.锻炼结束:
                    break;
            }
        }
        else
        {
            USingletonMono<UPanelManager>.Instance.ShowTips("解锁中,请稍后");
        }

    }

    /// <summary>
    /// Walk speed in local units per second. For example, a distance of 15 at speed 10 takes 1.5
    /// seconds.
    /// </summary>
    public float speed = 10;
    /// <summary>
    /// With no equipment chosen, the role walks for two seconds to defaultExercisePos and then
    /// runs. Otherwise it walks to fitnessPos[curFitnessIndex]. The route goes through the target's
    /// middleDelta if it has one. If not, but the old target has one, the route goes through the
    /// old target's middleDelta. If neither has one, the role walks straight there.
    /// </summary>
    void RoleMove(int oldIndex = -1)
    {
        modelAnim.OnlyShowRole();
        finishExerciseBtn.SetActive(false);
        if (curFitnessIndex == -1)
        {
            modelAnim.PlayWalk();
            moveTween = modelAnim.transform.DOLocalMove(defaultExercisePos, 2f).OnComplete(OnMoveOver);
        }
        else
        {
            targetInfo = fitnessPos[curFitnessIndex];
            PosInfo oldInfo = null;
            if (oldIndex != -1)
                oldInfo = fitnessPos[oldIndex];
            fitnessObj = ModelShow.fitnessUIModel.GetFitnessObject(FitnessIds[curFitnessIndex]);
            modelAnim.PlayWalk();
            var rotateTarget = GetMoveDurection(modelAnim.transform, fitnessObj.transform);
            // isMoveLonger decides which callback starts the sport, so that it begins when the
            // later of the two chains finishes. The direct rotation chain takes 0.5 seconds plus
            // 0.5 seconds, which is 1 second. At 1.5 seconds of walking, OnMoveOver starts the
            // sport. At 0.8 seconds, OnRotaeOver2 does.
            float time = Vector3.Distance(modelAnim.transform.localPosition, targetInfo.pos) / speed;
            if (time > 1)
                isMoveLonger = true;
            else
                isMoveLonger = false;
            // StopMove is called after the distance is measured and before moveTween and
            // rotateTween are reassigned, so it cannot affect the new tweens.
            StopMove();
            if (targetInfo.middleDelta == Vector3.zero)
            {
                if (oldInfo != null && oldInfo.middleDelta != Vector3.zero)
                {
                    rotateTween = modelAnim.transform.DOLocalRotate(rotateTarget, 0.5f);
                    moveTween = modelAnim.transform.DOLocalMove(oldInfo.middleDelta, time / 2).OnComplete(OnMoveMiddle);
                }
                else
                {
                    rotateTween = modelAnim.transform.DOLocalRotate(rotateTarget, 0.5f).OnComplete(OnRotateOver);
                    moveTween = modelAnim.transform.DOLocalMove(targetInfo.pos, time).OnComplete(OnMoveOver);
                }
            }
            else
            {
                rotateTween = modelAnim.transform.DOLocalRotate(rotateTarget, 0.5f);
                moveTween = modelAnim.transform.DOLocalMove(targetInfo.middleDelta, time / 2).OnComplete(OnMoveMiddle);
            }
        }
    }

    bool isMoveLonger;
    /// <summary>
    /// The equipment for the current index. PlaySport hides it while the role uses it, and
    /// switching equipment or walking back shows it again.
    /// </summary>
    GameObject fitnessObj;
    /// <summary>
    /// Set by RoleMove and read by OnMoveMiddle when the next leg starts.
    /// </summary>
    PosInfo targetInfo;
    /// <summary>
    /// The second leg starts from the waypoint. The role turns for 0.2 seconds toward the target
    /// (using only the x and y of middleDelta and pos) and then always moves for 1 second, whatever
    /// the distance.
    /// </summary>
    void OnMoveMiddle()
    {
        rotateTween = modelAnim.transform.DOLocalRotate(GetMoveDirection(targetInfo.middleDelta, targetInfo.pos), 0.2f).OnComplete(OnRotateOver);
        moveTween = modelAnim.transform.DOLocalMove(targetInfo.pos, 1f).OnComplete(OnMoveOver);
    }

    /// <summary>
    /// Works from the screen positions of modelAnim and the current fitnessObj, so RoleMove assigns
    /// fitnessObj just before calling it. The result is a yaw. With equal screen heights it is 90
    /// when the target is to the left and 270 when it is to the right. For a target up and to the
    /// right with dx equal to dy, the first formula gives about 225.
    /// </summary>
    Vector3 GetMoveDurection(Transform p, Transform targetTr)
    {
        Vector3 fv3;
        Vector3 tv3;
        float rotate = 0;
        fv3 = ModelCamera.ModCamera.WorldToScreenPoint(modelAnim.transform.position);
        tv3 = ModelCamera.ModCamera.WorldToScreenPoint(fitnessObj.transform.position);
        if (tv3.y == fv3.y)
        {
            if (tv3.x < fv3.x)
            {
                rotate = 90f;
            }
            else
            {
                rotate = 270f;
            }
        }
        else
        {
            if (tv3.x - fv3.x > 0)
            {
                // The same formula is used whether dy is positive or negative. A target straight
                // above has dx of 0, falls through to the branch below, and gives about 0.
                rotate = (1.57f - Mathf.Atan((tv3.x - fv3.x) / (tv3.y - fv3.y))) * 180 / Mathf.PI + 180;
            }
            else
            {
                rotate = (1.57f - Mathf.Atan((tv3.y - fv3.y) / (tv3.x - fv3.x))) * 180 / Mathf.PI;
            }
        }

        return new Vector3(0, rotate, 0);
    }

    /// <summary>
    /// Works on the x and y of the two local vectors. Equal y gives 270 when the target is to the
    /// left and 90 when it is to the right, the opposite of GetMoveDurection. For example, from
    /// (0,0) to (1,1), the result is about 45.
    /// </summary>
    Vector3 GetMoveDirection(Vector3 from, Vector3 to)
    {
        Vector3 fv3 = from;
        Vector3 tv3 = to;
        float rotate = 0;
        if (tv3.y == fv3.y)
        {
            if (tv3.x < fv3.x)
            {
                rotate = 270f;
            }
            else
            {
                rotate = 90f;
            }
        }
        else
        {
            if (tv3.x - fv3.x > 0)
            {
                if (tv3.y > fv3.y)
                {
                    rotate = (1.57f - Mathf.Atan((tv3.y - fv3.y) / (tv3.x - fv3.x))) * 180 / Mathf.PI;
                }
                else
                {
                    rotate = -Mathf.Atan((tv3.y - fv3.y) / (tv3.x - fv3.x)) * 180 / Mathf.PI;
                }

            }
            else
            {
                if (tv3.y > fv3.y)
                {
                    rotate = (-1.57f - Mathf.Atan((tv3.x - fv3.x) / (tv3.y - fv3.y))) * 180 / Mathf.PI;
                }
                else
                {
                    rotate = -Mathf.Atan((tv3.x - fv3.x) / (tv3.y - fv3.y)) * 180 / Mathf.PI;
                }

            }
        }

        return new Vector3(0, rotate, 0);
    }

    /// <summary>
    /// After facing the target, the role turns to the equipment's configured rotation over 0.5
    /// seconds.
    /// </summary>
    void OnRotateOver()
    {
        rotateTween = modelAnim.transform.DOLocalRotate(fitnessPos[curFitnessIndex].rotate, 0.5f).OnComplete(OnRotaeOver2);
    }

    /// <summary>
    /// Starts the sport only when the rotation chain is the one that finishes last. The position is
    /// snapped to the exact spot first.
    /// </summary>
    void OnRotaeOver2()
    {
        if (!isMoveLonger)
        {
            fitnessObj = ModelShow.fitnessUIModel.GetFitnessObject(FitnessIds[curFitnessIndex]);
            modelAnim.transform.localPosition = fitnessPos[curFitnessIndex].pos;
            PlaySport(curFitnessIndex);
        }
    }

    void OnMoveOver()
    {
        // The index -1 means running in place at defaultExercisePos.
        if (curFitnessIndex == -1)
        {
            modelAnim.PlayRun();
        }
        else
        {
            if (isMoveLonger)
            {
                modelAnim.transform.localPosition = fitnessPos[curFitnessIndex].pos;
                PlaySport(curFitnessIndex);
            }
        }
    }

    /// <summary>
    /// True from the start of the walk back until InitUI runs. While it is set, OnExercise and
    /// DoExerciseOver do nothing.
    /// </summary>
    bool isMove = false;
    void RoleMoveBack()
    {

        isMove = true;
        // More than one unit away from originPos means the role must stand up and walk. Otherwise
        // the page resets at once.
        if ((originPos - modelAnim.transform.localPosition).magnitude > 1)
        {
            modelAnim.PlayStandUp();
            // This tween moves to the role's current position, so it works purely as a timer
            // lasting the stand-up clip. The walk back starts once the clip ends.
            moveTween = modelAnim.transform.DOMove(modelAnim.transform.position, modelAnim.GetCurrAnimLength()).OnComplete(() =>
            {
                modelAnim.transform.localRotation = Quaternion.identity;
                if (fitnessPos[curFitnessIndex].middleDelta != Vector3.zero)
                {
                    moveTween = modelAnim.transform.DOLocalMove(fitnessPos[curFitnessIndex].middleDelta, 2f).OnComplete(OnMiddleBack);
                }
                else
                    moveTween = modelAnim.transform.DOLocalMove(originPos, 2f).OnComplete(OnMoveBackOver);
            });
        }
        else
        {
            curState = FitnessState.未锻炼;
            InitUI();
            modelAnim.transform.localRotation = Quaternion.identity;
            isMove = false;
        }
        // Brings back the equipment that PlaySport hid.
        if (fitnessObj)
        {
            fitnessObj.SetActive(true);
        }
    }

    /// <summary>
    /// Final 1-second leg from the waypoint back to originPos.
    /// </summary>
    void OnMiddleBack()
    {
        moveTween = modelAnim.transform.DOLocalMove(originPos, 1f).OnComplete(OnMoveBackOver);
    }

    /// <summary>
    /// isMove is not cleared here. InitUI, called below, clears it.
    /// </summary>
    void OnMoveBackOver()
    {
        curState = FitnessState.未锻炼;
        RefreshBtn();
        print(modelAnim.transform.position);
        InitUI();
    }

    void DoExercise()
    {
        // For example, with an upgrade time of 120 seconds, the end time is two minutes from now.
        // It is stored as ticks so that RefreshFitState can restore the run after a restart.
        finalTime = DateTime.Now.AddSeconds(DataManagerFitness.GetUpgraeTime(curLevel));
        UPlayerUtils.Save(ExerciseTimeKey + pageId, finalTime.Ticks.ToString());
        ShowExerciseTime();
        ShowFlyCoin();
        UPlayerUtils.Save(ExerciseToggle + pageId, 0);
   }

    /// <summary>
    /// Pays out before clearing the saved end time. If the order were reversed, a refresh in
    /// between would see an idle page while still holding an unpaid reward.
    /// </summary>
    void DoExerciseOver()
    {
        if (isMove)
            return;
        oldLevel = curLevel;
        // coinReward was set either by RefreshFitState or by the last FitnessAnim tick.
        ShowCollectCoin();
        UPlayerUtils.Save(ExerciseTimeKey + pageId, "");
        UPlayerUtils.Save(ExerciseToggle + pageId, 2);
        newLevel = DataManagerFitness.GetFitnessLevel(301);
        RoleMoveBack();
        afterDoExercise = true;

        finishExerciseBtn.SetActive(false);
        colletMoneyBtn.SetActive(false);
    }

    [DortanorInspectorTag("收钱动画")]
    [DortanorInspectorBoxStart(false)]
    public GameObject coinPrefab;
    public Transform coinParentPos;
    int coinReward;
    //金币生成间隔时间
    [DortanorInspectorLabel("金币生成间隔时间")]
    public float bornDelay = 0.1f;
    //金币到达终点时间
    [DortanorInspectorLabel("金币到达终点时间")]
    public float motionTime = 0.8f;
    [DortanorInspectorLabel("特效位置")]
    [DortanorInspectorBoxEnd]
    public Transform UIflashPos;
    GameObject UIflashParticle;
    Sequence coinMoveTween;

    [DortanorInspectorLabel("路径随机范围")]
    public float randomRange = 0.7f;
    [DortanorInspectorLabel("重置的z轴坐标")]
    public float zAxis = 84;
    //生成数量
    [DortanorInspectorLabel("金币数量")]
    public int repeatTime = 15;
    [DortanorInspectorLabel("存钱罐收钱")]
    public Ease ease = Ease.Linear;
    /// <summary>
    /// Three fixed control points for the coin path. RandomPath jitters each one per coin.
    /// </summary>
    UnityEngine.Vector3[] waypoints = new UnityEngine.Vector3[] { new Vector3(0.7954889f, -0.8745139f, 93.5f),
                                                                  new Vector3(1.375123f , 1.100536f,  93.5f),
                                                                  new Vector3(1.740077f , 3.075585f,  93.5f)};
    public DOTweenAnimation pocketTween;
    /// <summary>
    /// Cash is added first and coinReward is then zeroed, so a second collect pays nothing.
    /// RewardAnim only shows the payment.
    /// </summary>
    void ShowCollectCoin()
    {
        DataManager.addCount(UResourceType.Cash, coinReward);
        coinReward = 0;
        StartCoroutine(RewardAnim());
    }
    /// <summary>
    /// Returns four points: each of the three waypoints moved by a random offset within
    /// randomRange, followed by the final target. Every point goes through ResetZAxis(zAxis).
    /// </summary>
    Vector3[] RandomPath(Vector3[] path, Vector3 fianlPath)
    {
        Vector3[] pass = new Vector3[4] {
            (path[0]+UnityEngine.Random.insideUnitSphere * randomRange).ResetZAxis(zAxis),
            (path[1]+ UnityEngine.Random.insideUnitSphere*randomRange).ResetZAxis(zAxis),
            (path[2]+UnityEngine.Random.insideUnitSphere*randomRange).ResetZAxis(zAxis),
            (fianlPath).ResetZAxis(zAxis)
        };
        return pass;
    }
    /// <summary>
    /// Spawns repeatTime coins, bornDelay apart. Each one grows in from scale 0 over 0.3 seconds
    /// while following a CatmullRom path for motionTime. When it arrives it is destroyed and the
    /// coin display's DOTweenAnimation restarts. With the defaults, 15 coins take 1.5 seconds, and
    /// the extra wait of 0.8 seconds lets the last coin land before the pocket and flash are
    /// hidden.
    /// </summary>
    IEnumerator RewardAnim()
    {
        Transform target = RoleUI.Instance.coinTrans;
        // The end point uses this object's z rather than the target's.
        Vector3 fianlPath = new Vector3(target.position.x, target.position.y, this.transform.position.z);
        // The flash particle is created once. On later runs it is toggled off and on instead.
        if (UIflashParticle)
        {
            UIflashParticle.SetActive(false);
            UIflashParticle.SetActive(true);
        }
        else
        {
            UIflashParticle = Instantiate(flashParticle, UIflashPos);
            UIflashParticle.transform.localPosition = Vector3.zero;
        }
        for (int i = 0; i < repeatTime; i++)
        {
            var coin = Instantiate(coinPrefab);
            coin.transform.SetParent(coinParentPos, false);
            coin.transform.localPosition = Vector3.zero;
            coinMoveTween = DOTween.Sequence();
            coinMoveTween.Append(coin.transform.DOPath(RandomPath(waypoints, fianlPath), motionTime, PathType.CatmullRom).SetEase(ease))
                        .Insert(0, coin.transform.DOScale(0, 0.3f).From());
            coinMoveTween.OnComplete(() =>
            {
                Destroy(coin);
                target.GetComponent<DOTweenAnimation>().DORestart();
            });
            yield return new WaitForSeconds(bornDelay);
        }
        yield return new WaitForSeconds(motionTime);
        HidePocket();
        if (UIflashParticle)
        {
            UIflashParticle.SetActive(false);
        }
    }

    void ShowFlyCoin()
    {
        pocket.gameObject.SetActive(true);

        StartCoroutine("FlyCoinAnim");
    }

    /// <summary>
    /// While the run lasts, every waveTime it spawns three coins around the role. The role's
    /// position is projected from the model camera's screen space into the UI camera's world space
    /// and then offset by coinFlyoffset. Only the third coin plays its animation.
    /// </summary>
    IEnumerator FlyCoinAnim()
    {
        modelCamera = ModelCamera.ModCamera;
        UIcamera = UICameraListener.Instance.gameObject.GetComponent<UnityEngine.Camera>();
        UIPlayerModelController playerControl = ModelShow.GetModelController("role");
        int delayTime = DataManagerFitness.GetUpgraeTime(curLevel);
        while (System.DateTime.Now < finalTime)
        {
            // Runs exactly once per wave.
            for (int i = 0; i < 1; i++)
            {
                Vector3 screenPos = modelCamera.WorldToScreenPoint(playerControl.transform.position);
                Vector3 coinPos = UIcamera.ScreenToWorldPoint(screenPos) + coinFlyoffset;
                SpawnCoin(coinPos, delay * 0, false);
                SpawnCoin(coinPos + Vector3.left, delay * 0, false);
                SpawnCoin(coinPos - Vector3.left, delay * 0, true);
            }
            yield return Yielders.GetWaitForSeconds(waveTime);
            if(finalTime < System.DateTime.Now)
            {
                // Once the end time has passed the full reward is due.
                coinReward = DataManagerFitness.GetUpgraeTime(curLevel) * 6;
            }else
            {
                // The reward grows with elapsed seconds. For example, with an upgrade time of 60
                // and 20 seconds left, it is (60 - 20) × 6 = 240, and once the end time has passed
                // it becomes the full 360.
                coinReward = (delayTime - (int)(finalTime - System.DateTime.Now).TotalSeconds) * 6;
            }

            moneyText.text = coinReward.ToString();
        }

    }
    /// <summary>
    /// Play is called before the coin is parented. The position is then set in world space, and
    /// ResetZAxis is applied to the local position.
    /// </summary>
    void SpawnCoin(Vector3 spawnPos, float delay, bool playAnim = false)
    {
        var coin = Instantiate(flyCoin);
        coin.SetActive(true);
        coin.GetComponent<FlyCoin2DManager>().Play(delay : delay ,playAnim : playAnim);
        coin.transform.SetParent(transform, false);
        coin.transform.position = spawnPos;
        coin.transform.localPosition = coin.transform.localPosition.ResetZAxis();
    }

    void ShowExerciseTime()
    {
        remainTimeText.transform.parent.gameObject.SetActive(true);
        StartCoroutine("OnTimeChange");
    }

    IEnumerator OnTimeChange()
    {
        while (System.DateTime.Now < finalTime)
        {
            // Over an hour the text shows H:M:S, so 3725 seconds gives 01:02:05. Otherwise it
            // shows M:S, so 125 gives 02:05, and exactly 3600 gives 60:00.
            int _remainTime = (int)(finalTime - System.DateTime.Now).TotalSeconds;

            if (_remainTime > 3600)
            {
                remainTimeText.text = string.Format("{0:D2}", (_remainTime / 3600)) + ":" + string.Format("{0:D2}", ((_remainTime % 3600) / 60)) + ":" + string.Format("{0:D2}", ((_remainTime % 3600) % 60));
            }
            else
            {
                remainTimeText.text = string.Format("{0:D2}", (_remainTime / 60)) + ":" + string.Format("{0:D2}", ((_remainTime % 3600) % 60));
            }
            yield return new WaitForSeconds(1);
        }
        // When time runs out, InitUI makes RefreshFitState find the end time passed, which
        // switches the page to 锻炼结束 and shows the collect button.
        StopMove();
        InitUI();
    }

    /// <summary>
    /// id is only checked against -1. The equipment, sound and pose all come from curFitnessIndex.
    /// The equipment object is hidden while the role plays its sport at the configured position and
    /// rotation.
    /// </summary>
    void PlaySport(int id)
    {
        if (id == -1)
            modelAnim.PlayRun();
        else
        {
             UIRoleSoundManager.Instance.PlayFitnessSound(curRoleId,FitnessIds[curFitnessIndex]);
            fitnessObj = ModelShow.fitnessUIModel.GetFitnessObject(FitnessIds[curFitnessIndex]);
            if (fitnessObj != null)
            {
                fitnessObj.SetActive(false);
            }
            else
            {
                Debug.LogError("字典中找不到锻炼器材");
            }

            ModelShow.StopRoleEnter();
            modelAnim.transform.localEulerAngles = fitnessPos[curFitnessIndex].rotate;
            modelAnim.transform.localPosition = fitnessPos[curFitnessIndex].pos;
            modelAnim.PlaySport(FitnessIds[curFitnessIndex]);
        }
    }

    /// <summary>
    /// Puts the role back at the equipment in its finished pose when a completed run is reloaded.
    /// Unlike PlaySport, it leaves fitnessObj visible.
    /// </summary>
    void PlaySportOver()
    {
        fitnessObj = ModelShow.fitnessUIModel.GetFitnessObject(FitnessIds[curFitnessIndex]);
        ModelShow.StopRoleEnter();
        modelAnim.transform.localEulerAngles = fitnessPos[curFitnessIndex].rotate;
        modelAnim.transform.localPosition = fitnessPos[curFitnessIndex].pos;
        modelAnim.PlaySportOver();
    }

    void SaveCurFitnessIndex()
    {
        UPlayerUtils.Save(pageId + FitnessIndex, curFitnessIndex);
    }
    void GetCurFitnessIndex()
    {
        // Defaults to -1 when nothing has been saved for this page.
        curFitnessIndex = UPlayerUtils.GetInt(pageId + FitnessIndex, -1);
    }

    void HidePocket()
    {
        // Called by RewardAnim after the last coin has landed.
        pocket.GetComponent<Animator>().SetTrigger("Hide");
    }

}
