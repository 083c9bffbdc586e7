/*
 * Drives the in-run HUD for the player: a layered health bar, coin and score counters, a rival NPC
 * score, and fly-in animations for collected task items, boxes and heal packs. Show loads the role
 * record and calls Init, which sizes and fills the health bar from the player's max health and
 * caches the current task. RefeshHpSlider animates the bars in a damage mode, or in a one-shot
 * heal mode after ShowHpItem sets addFlag; the heal mode clears itself when its tween finishes.
 * Update recomputes coin and score every frame from global counters minus per-run baselines and
 * pushes the score to npcItem.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.CustomPlugins;
using System;
using DortanorSDK;

public class GameNormalUI : MonoBehaviour
{
    [Header("加血血条动画")]
    public DOTweenAnimation[] addHpTweenAnim;
    public bool isLogHp = false;
    public int levelNum = 0;
    /// <summary>
    /// Damage-over-time value set by SetAutoHurt and forwarded to every HPTweenCurveVO.UpdateTween
    /// call.
    /// </summary>
    float autoHurt = 0;
    /// <summary>
    /// Bar animations use the reciprocal of these speeds as their duration: 4 gives 0.25 s for the
    /// fast bars and 1 gives 1 s for the slow ones.
    /// </summary>
    [DortanorInspectorLabel("血条掉落速度")]
    public float hpRapidSpeed = 4f;
    [DortanorInspectorLabel("红血条掉落速度")]
    public float hpSlowSpeed = 1f;

    [Header("血条进度条")]
    public Image[] hpImgList;
    [Header("残血动画时间")]
    public HPTweenCurveVO[] hpTweenList;
    [Header("血条长度")]
    public UIWidgetCurveVO[] hpWidthList;
    [Header("任务物品")]
    public TaskInfo[] taskInfos;
    public int hpType;
    public Image roleIconImg;
    public GameObject taskFinish;
    public GameObject starAreaObj;
    public GameObject accelParticle;
    [DortanorInspectorLabel("积分数文本")]
    public DortanorImageNum scoreNum;
    [DortanorInspectorLabel("金币数文本")]
    public DortanorImageNum coinNum;
    public DortanorImageNum taskItemNum;
    public DortanorImageNum taskItemTotalNum;
    public Image taskItemIcon;
    public GameObject scoreShine;
    public Transform itemParent;
    public Transform hpDecPos;
    public GameObject hpDecPrefab;
    UDataTaskConfig taskData;
    static Vector3 gameInfoPos;


    float maxRoleHp;
    //人物属性
    public UDataRole roleData;


    public RankNpcItem npcItem;


    public Image hpDecImg;
    public Image hpAddImg;
    //动画是否播放完成
    bool inAnim = false;
    /// <summary>
    /// Set by ShowHpItem after a heal pack lands, so the next RefeshHpSlider call runs the refill
    /// branch; the refill tween's completion clears it together with inAnim.
    /// </summary>
    bool addFlag = false;
    float tempVal=0;
    Tweener hpTweener;
    Tweener hpDecTweener;
    Tweener hpAddTweener;
    [DortanorInspectorLabel("减血图标数量")]
    public int hpDecNum;
    int coin;

    [HideInInspector]
    public int score =0;
    int curCount;

    public Transform taskPanel;

    public GameObject boxPrefab;

    //===================================界面显示相关==============================
    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        isLogHp = false;
        gameObject.SetActive(true);
        // roleData must be set before Init, which reads its icon.
        roleData = DataManagerRole.getDataByID(UGameDataManager.getVali(GameData.Role_Id));
        Init();
        RefeshCoinAndGrade();
    }

    private void OnEnable()
    {
        scoreShine.SetActive(false);
    }

    public void Init()
    {
        InitRoleHpSlider();
        if (roleIconImg)
            ImageUtil.SetSprite(roleIconImg, roleData.icon);
        // Cached for ShowCollectAnim and ShowTaskItem, so those must run after Init.
        taskData = DataManagerTask.GetCurTask();
    }

    public void InitNpcItem()
    {
        npcItem.InitNpcInfo(LocalRankManager.instance.GetTargetNpc(-1),true);
    }


    public void InitRoleHpSlider()
    {
        // maxRoleHp must be read first: the width curves, the tween setup and the fill ratio below
        // all use it.
        maxRoleHp = LTUIInterface.instance.GetPlayerMaxHealth();
        InitHpTweenTime();
        SetTweenUI(maxRoleHp,true);
        // Passing full health with isInit forces every bar to tween to a fill of 1, whatever its
        // current fill.
        RefeshHpSlider(maxRoleHp, 0, true);

    }
    void InitHpTweenTime()
    {
        if (hpWidthList != null && hpWidthList.Length>0)
        {
            for (int i = 0; i < hpWidthList.Length; i++)
            {
                UIWidgetCurveVO curVO = hpWidthList[i];
                if (curVO == null)
                {
                    continue;
                }

                Vector2 size = curVO.trans.sizeDelta;
                // Each entry's width comes from its curve evaluated at max health, so the bar
                // length can follow the size of the health pool; null entries are skipped.
                size.x = curVO.GetValue(maxRoleHp);
                curVO.trans.sizeDelta = size;
            }

        }
       

    }
    void SetTweenUI(float val,bool isInit)
    {
        if (hpTweenList == null || hpTweenList.Length <= 0)
            return;

        for (int i = 0; i < hpTweenList.Length; i++)
        {
            HPTweenCurveVO curVO = hpTweenList[i];
            if (curVO == null)
            {
                continue;
            }
            // Entries without a transform are skipped. Init runs only on the first pass from
            // InitRoleHpSlider; later calls just update with the new health and autoHurt.
            if (curVO.trans != null)
            {
                if(isInit)
                    curVO.Init();
                curVO.UpdateTween(val,autoHurt);
            }
        }
    }

    public void SetAutoHurt(float hurtVal)
    {
        autoHurt = hurtVal;
    }

    /// <summary>
    /// 刷新血条
    /// </summary>
    /// <param name="_curRoleHp"></param>
    public void RefeshHpSlider(float _curRoleHp, int type = 0, bool isInit = false)
    {
        // Fill ratio, e.g. 150 of 200 health gives 0.75.
        float curHpImPro = _curRoleHp / maxRoleHp;
        if (isLogHp)
        {
            DortanorLog.Log("HP",_curRoleHp,maxRoleHp,curHpImPro);
        }
        bool wasInAnim = inAnim;
        for (int i = 0; i < hpImgList.Length; i++)
        {
            //不是自动掉血
            if (!addFlag)
            {
                // In damage mode the bars move only when the ratio does not exceed the first bar's
                // fill, when that bar is empty, or on init, so a rise in health is ignored here.
                // The main bars drop fast while hpDecImg follows slowly after a 0.5 s delay, which
                // leaves a lagging trail.
                if (curHpImPro <= hpImgList[0].fillAmount || hpImgList[0].fillAmount <= 0 || isInit)
                {
                    hpImgList[i].DOFillAmount(curHpImPro, 1 / hpRapidSpeed);
                    hpDecImg.DOFillAmount(curHpImPro, 1 / hpSlowSpeed).SetDelay(0.5f);
                }
            }
            else
            {
                // inAnim keeps a refill from restarting while one is playing; calls in that window
                // change no fill. It is read once per call so every bar gets the refill.
                if (!wasInAnim)
                {
                    inAnim = true;
                    hpDecImg.DOKill(false);

                    // The roles swap in the heal branch: hpDecImg jumps ahead fast and the main
                    // bars catch up slowly after 0.5 s. Killing hpDecImg's running tween first
                    // stops a pending damage trail from pulling it back.
                    hpDecImg.DOFillAmount(curHpImPro, 1 / hpRapidSpeed);

                    Tweener tweener = hpImgList[i].DOFillAmount(curHpImPro, 1 / hpSlowSpeed).SetDelay(0.5f);
                    // When a bar's refill finishes, both flags clear and later calls return to
                    // damage mode.
                    tweener.OnComplete(delegate ()
                    {
                        addFlag = false;
                        inAnim = false;
                    });
                }

            }
        }

        SetTweenUI(_curRoleHp,false);
    }

   

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void InitStarAreaObj(bool isShow = true)
    {
        starAreaObj.SetActive(isShow);
    }

    public void ShowScoreShine()
    {
        scoreShine.SetActive(true);
    }

    public void HpDecAnim()
    {
        for (int i = 0; i < hpDecNum; i++)
        {
            GameObject go = Instantiate(hpDecPrefab);
            go.transform.SetParent(hpDecPos);
            go.transform.localPosition = Vector3.zero;
            // Each spawned icon starts at hpDecPos and drifts over 1 s to a random local point one
            // unit away.
            go.transform.DOLocalMove(UnityEngine.Random.onUnitSphere, 1);
        }
    }

    private void Update()
    {
        RefeshCoinAndGrade();
    }

    void RefeshCoinAndGrade()
    {
        if (UGameDataManager.getVali(GameData.PickUp_Id) <= 0)
        {
            coinNum.SetValue("0");
        }

        // The counters run from this run's start: a saved pickup total of 350 with a baseline of
        // 300 shows 50 coins. Score is computed the same way against curGamePickScore.
        coin = UGameDataManager.getVali(GameData.PickUp_Id) - GameData.curGamePickCoin;
        score = (int)DynamicData.RunScore - GameData.curGamePickScore;

        coinNum.SetValue(coin);
        scoreNum.SetValue(score);

        npcItem.UpdateScore(score);
    }


    public void SetAccelParticle(bool active)
    {
        accelParticle.SetActive(active);
    }


    /// <summary>
    /// 显示加血道具动画
    /// </summary>
    /// <param name="id"></param>
    public void ShowAddHpAnim(int id)
    {
        if (id == (int)ItemIDCustom.血包)
        {
            // Only the heal-pack id plays an animation, and the last taskInfos entry supplies its
            // prefab.
            ShowHpItem(taskInfos[taskInfos.Length-1].taskItemPrefab);
        }
    }

    /// <summary>
    /// 显示收集动效
    /// </summary>
    public void ShowCollectAnim()
    {
        if (DataManagerTask.isFinish(taskData))
        {
            return;
        }
        // The first entry whose taskId matches the current task's item plays; if nothing matches,
        // nothing plays.
        for (int i = 0; i < taskInfos.Length; i++)
        {
            if (taskData.itemID == taskInfos[i].taskId)
            {
                ShowTaskItem(taskInfos[i].taskItemPrefab);
                return;
            }
        }
    }


    void ShowTaskItem(GameObject prefab)
    {
        Sequence seq = DOTween.Sequence();
        ImageUtil.SetSprite(taskItemIcon, taskData.itemIcon);
        taskItemNum.SetValue(DataManager.getCount(taskData));
        taskItemTotalNum.SetValue(DataManagerTask.GetGoalCount(taskData));

        // taskPanel rests at zero scale between uses. It pops open here and collapses again at the
        // end of the sequence.
        taskPanel.DOScale(1, 0.8f).SetEase(Ease.InOutBack);
        GameObject go = Instantiate(prefab, itemParent.position, prefab.transform.rotation, itemParent);
        // The item flies to the count text over 1 s. From 0.5 s it also grows to 40 times its size
        // over 0.4 s, so the growth ends at 0.9 s, before the flight does.
        seq.Append(go.transform.DOMove(taskItemNum.transform.position, 1).SetEase(Ease.InSine))
            .Insert(0.5f, go.transform.DOScale(Vector3.one*40,0.4f))
            .OnComplete(() =>
            {
                Destroy(go);
                // The count is read again on arrival so the displayed number catches up with the
                // pickup.
                taskItemNum.SetValue(DataManager.getCount(taskData));
                taskPanel.DOPunchScale(new Vector3(0.5f, -0.5f, 0), 1, 4, 0.1f).OnComplete(() =>
                {
                    taskPanel.localScale = Vector3.zero;
                });
            });
    }

    public void ShowBoxItem()
    {
        Sequence seq = DOTween.Sequence();
        // Follows the same flow as ShowTaskItem, but with the box prefab, the box item count and a
        // goal of 1.
        ImageUtil.SetSprite(taskItemIcon, "lotterycoin");
        taskItemNum.SetValue(DataManager.getCount((int)ItemIDCustom.Box));
        taskItemTotalNum.SetValue(1);

        taskPanel.DOScale(1, 0.8f).SetEase(Ease.InOutBack);
        GameObject go = Instantiate(boxPrefab, itemParent.position, boxPrefab.transform.rotation, itemParent);
        seq.Append(go.transform.DOMove(taskItemNum.transform.position, 1).SetEase(Ease.InSine))
            .Insert(0.5f, go.transform.DOScale(Vector3.one * 40, 0.4f))
            .OnComplete(() =>
            {
                Destroy(go);
                taskItemNum.SetValue(DataManager.getCount((int)ItemIDCustom.Box));
                taskPanel.DOPunchScale(new Vector3(0.5f, -0.5f, 0), 1, 4, 0.1f).OnComplete(() =>
                {
                    taskPanel.localScale = Vector3.zero;
                });
            });
    }
    /// <summary>
    /// 加血道具位置需要指向加血血条
    /// </summary>
    /// <param name="prefab"></param>
    void ShowHpItem(GameObject prefab)
    {
        Sequence seq = DOTween.Sequence();
        GameObject go = Instantiate(prefab, itemParent.position, Quaternion.identity, itemParent);
        // The pack flies to the trailing health bar and shrinks to half size from 0.5 s.
        seq.Append(go.transform.DOMove(hpDecImg.transform.position, 1).SetEase(Ease.InSine))
            .Insert(0.5f, go.transform.DOScale(Vector3.one*0.5f,0.4f))
            .OnComplete(()=> {
                Destroy(go);
                USoundManager.Play("加血音效");
                for (int i = 0; i < addHpTweenAnim.Length; i++)
                {
                    addHpTweenAnim[i].DORestart();
                    // addFlag is set inside the loop, so when addHpTweenAnim has no entries the
                    // next health update stays in damage mode.
                    addFlag = true;
                }
            });
    }


}
