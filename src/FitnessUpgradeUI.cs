/*
 * Runs the fitness upgrade panel. Show opens it for a scene page, InitList copies that page's item
 * groups from fitInfos into idList, and InitUI fills one banner per group and records the cheapest
 * coin and diamond upgrade price. Clicking a banner upgrades its whole group through either a
 * video ad or a payment. ShowUpgradeAnim then plays the hammer and model sequence and may reopen
 * the panel if another upgrade is affordable. isAniOver blocks clicks while an animation is
 * running, and paging wraps pageID between pageStartID and pageEndID.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;
using Howin;
using HowinUpdate;
using UTools;
using UnityEngine.UI;

/// <summary>
/// One item group for a page. items[0] is the id whose config sets the banner's price and lit
/// levels, and an upgrade raises every id in items.
/// </summary>
[Serializable]
public class FitUpInfo
{
    [HowinInspectorLabel("场景ID")]
    public int pageId;
    [Header("物品ID")]
    public int[] items;
}

public class FitnessUpgradeUI : UPanelBase<FitnessUpgradeUI>
{
    /// <summary>
    /// 计算过最低花费后发送的KEY
    /// </summary>
    public const string MINCOSTC = "FITMINCOSTC";

    /// <summary>
    /// 同上，钻石
    /// </summary>
    public const string MINCOSTD = "FITMINCOSTD";

    public static FitnessUpgradeUI Instance;

    public static string c_name = "FitnessUpgradeUI";

    /// <summary>
    /// 升级物品组配置
    /// </summary>
    [Header("升级物品组配置")]
    public FitUpInfo[] fitInfos;

    [HideInInspector]
    public int pageID = 0;

    [HideInInspector]
    public int oldPageID = 0;

    public FitnessUpgradeBanner[] banners;
    public GameObject hammer;
    public LockPanel lockPanel;

    public Text dimonText;
    public Text coinText;

    public GuideShowObject[] guideObjects;
    public GameObject rightBtn;
    public GameObject leftBtn;

    public ModelShow modelShow
    {
        get { return ModelShow.Instance; }
    }

    /// <summary>
    /// 当前UI中要显示升级物品列表
    /// </summary>
    public List<int[]> idList = new List<int[]>();
    /// <summary>
    /// Holds the cheapest price per currency across the current banners and is rebuilt on each
    /// InitUI; a currency with no priced banner has no entry.
    /// </summary>
    Dictionary<CostType, int> costDic = new Dictionary<CostType, int>();
    bool isRoleOut;
    public int m_pageId;
    /// <summary>
    /// Captured when the panel opens; OnClose uses it to decide whether the role walks back in.
    /// </summary>
    FitnessState state;
    UDataItem costItem;

    public static void Show(int _pageId = 2)
    {
        (USingletonMono<UPanelManager>.Instance).OpenPanel(c_name);
        // OpenPanel must run first, since Instance is assigned in _Awake. InitList then fills
        // idList, which InitUI reads, and pageID must be set before InitUI because the arrow
        // buttons and the lock panel read it.
        Instance.InitList(_pageId);
        Instance.pageID = _pageId;
        Instance.InitUI(true);
        RoleUI.Instance.StartCoroutine("UIOutAnimation");
        Instance.ShowAnim("PlayUIin");
        Instance.RoleMoveOut();
    }

    void InitList(int pageId)
    {
        // idList is cached per page: it is cleared only when the page changes and rebuilt only
        // when empty, so showing the same page again keeps the existing list.
        if (m_pageId != pageId)
        {
            m_pageId = pageId;
            idList.Clear();
        }
        if (idList.Count == 0)
        {
            for (int i = 0; i < fitInfos.Length; i++)
            {
                if (fitInfos[i].pageId == pageId)
                {
                    idList.Add(fitInfos[i].items);
                }
            }
        }
    }

    void RoleMoveOut()
    {
        state = EvolveSportUI.Instance.curState;
        // The role leaves only outside these two states, and isRoleOut records that it did.
        if (state != FitnessState.锻炼中 && state != FitnessState.锻炼结束)
        {
            modelShow.RoleMoveOutAnim();
            isRoleOut = true;
        }
    }

    public override void _Awake()
    {
        base._Awake();
        Instance = this;
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        specialBackFunction = OnClose;
        transform.setLocalZ(-2000);
        // Paired with removeListener in _OnDisable, so the coin and diamond texts refresh on data
        // changes only while the panel is enabled.
        DataManager.addListener(listener);

        GameHelper.ShowDomobAd(TypeVideoAD.升级体能);
        GameHelper.ShowIOSVideo(TypeVideoIOS.体能升级弹窗);
    }

    public override void _OnDisable()
    {
        base._OnDisable();
        specialBackFunction = null;
         DataManager.removeListener(listener);
    }


    void ShowAnim(string trigger)
    {
        GetComponent<Animator>().SetTrigger(trigger);
    }

    [HideInInspector]
    public bool onFitUpgrade = false;
    bool isAniOver = false;
    int pageStartID = 2;
    int pageEndID = 3;

    /// <summary>
    /// 动画播放结束回调
    /// </summary>
    public void OnAnimaOver()
    {
        // Reopens the gate checked in OnClickUpgrade. idList[0][0] is read here, so idList must
        // hold at least one group.
        isAniOver = true;
        Debug.Log("idlist:" + idList[0][0]);
        // On page 2, a first group at level 1 shows guide 1. A first group at level 2 shows guide
        // 2 once the speak key is 1. Both guides are given OnUpgradeBall, which upgrades banner 0.
        if (DataManager.getLevel(DataManagerFitness.GetDataById(idList[0][0])) == 1 && m_pageId == 2)
        {
            UIGuide.Show(1, OnUpgradeBall);
        }
        if (DataManager.getLevel(DataManagerFitness.GetDataById(idList[0][0])) == 2 && UPlayerUtils.GetInt("speak_system_level13004", 0) == 1 &&  m_pageId == 2)
        {
            UIGuide.Show(2, OnUpgradeBall);
            UPlayerUtils.Save("FitnessShowBanner", 1);
        }
    }

    public void OnUIOutAnimOver()
    {
        HidePanelSelf();
    }

    public void RefreshLockPanel()
    {
        // The unlock item id is pageID + 299, e.g. 302 for page 3. Page 2 is never locked.
        var id = pageID + 299;
        if (!DataManager.isGet(DataManagerItem.getDataByID(id)) && pageID != 2)
        {
            lockPanel.Show(id);
        }
        else
        {
            // Hide is used only while the lock panel is visible; otherwise it is just deactivated.
            if (lockPanel.gameObject.activeInHierarchy)
                lockPanel.Hide();
            else
                lockPanel.gameObject.SetActive(false);
        }
    }
    void InitUI(bool isfirst = false)
    {
        // For each group, the config of its first id sets the banner's price and lit levels, and
        // its pay item feeds costDic.
        var upgradeDatas = new UDataFitnessConfig[idList.Count];
        costDic.Clear();
        for (int i = 0; i < idList.Count; i++)
        {
            upgradeDatas[i] = DataManagerFitness.GetDataById(idList[i][0]);
            var level = 0;
            var costItem = DataManager.getPayItem(upgradeDatas[i]);
            if (isfirst)
            {
                // Level sprites depend only on the page and the banner index, so they are reloaded
                // only when isfirst is set.
                banners[i].InitLevelImage(m_pageId,i); 
            } 
            // A banner chosen by RandomAD shows as free, matching the ad path in OnClickUpgrade.
            if (RandomAD.JudgeIndex(i,PagesId.建造详情)) 
            {
                banners[i].RefreshPrice(upgradeDatas[i], true); 
            } 
            else
            { 
                banners[i].RefreshPrice(upgradeDatas[i]);
            }
            StoreCost(costItem); 
            rightBtn.SetActive(!(pageID == pageEndID));
            leftBtn.SetActive(!(pageID == pageStartID));
            // Levels start at 1, so level 3 lights two icons.
            banners[i].RefreshLevelObj(DataManager.getLevel(upgradeDatas[i]) - 1);
        }
        // Example: coin prices of 500 and 300 save 300; with no coin-priced banner the saved value
        // is -1.
        UPlayerUtils.Save(MINCOSTC, GetMinUpgradeFitCost(CostType.金币));
        UPlayerUtils.Save(MINCOSTD, GetMinUpgradeFitCost(CostType.钻石));
        RefeshStoreItem();
        RefreshGuideObjects();
        RefreshLockPanel();
    }

    private void RefreshGuideObjects()
    {
        for (int i = 0; i < guideObjects.Length; i++)
        {
            // Each guide object's children show only once its saved key is non-zero.
            bool isShown = UPlayerUtils.GetInt(guideObjects[i].key,0) == 0 ? false : true;
            for (int j = 0; j < guideObjects[i].showObjects.Length; j++)
            {
                guideObjects[i].showObjects[j].SetActive(isShown);
            }
        }



        if (DataManagerFitness.isAllObjectUnlockTommy(EvolveSportUI.Instance.pageId) && UPlayerUtils.GetInt("hasEnterScene3",0) == 0)
        {
            RoleUI.Instance.nextSceneFinger.SetActive(true);
        }
    }

    void OnUpgradeBall()
    {
        OnClickUpgrade(0);
    }
    /// <summary>
    /// A coin price takes precedence over a diamond price. A pay item with neither price above zero
    /// adds nothing, so that currency may stay missing from costDic.
    /// </summary>
    void StoreCost(UPayItem costItem)
    {
        int costCount;
        if (costItem.priceInCoin > 0)
        {
            costCount = costItem.priceInCoin;
            StoreValue(CostType.金币, costCount);
        }
        else if (costItem.priceInDiamond > 0)
        {
            costCount = costItem.priceInDiamond;
            StoreValue(CostType.钻石, costCount);
        }
    }

    void StoreValue(CostType type, int costCount)
    {
        if (costDic.ContainsKey(type))
        {
            // Keeps the smaller price: a stored 500 and a new 300 leave 300.
            costDic[type] = costCount < costDic[type] ? costCount : costDic[type];
        }
        else
        {
            costDic.Add(type, costCount);
        }
    }

    public void OnClickStoreBtn()
    {
        ShopUI.Show();
    }

    public void OnClickUpgrade(int index)
    {
        print("isAniOver: " + isAniOver);   
        // Blocks repeat clicks until the in animation ends; each failure path below sets it back
        // to true.
        if (!isAniOver) { return; }
        isAniOver = false;
        var upgradeData = DataManagerFitness.GetDataById(idList[index][0]);
        // Banners chosen for an ad skip payment: once the ad is watched, each id in the group
        // gains one level directly.
        if(RandomAD.JudgeIndex(index,PagesId.建造详情))
        {
            GameHelper.PlayVideoAD(TypeVideoAD.建造详情_level,(bool IsConfirm) =>
            {
                if(IsConfirm)
                {
                    RandomAD.RefreshIndex(PagesId.建造详情);
                    for (int i = 0; i < idList[index].Length; i++)
                    {
                        DataManager.addLevel(idList[index][i], 1);
                    }
                    modelShow.RoleMoveOutAnim();
                    isRoleOut = true;
                    RoleUI.Instance.UIOutAnimationWhenBuild();
                    RoleUI.Instance.RefeshBtnState();
                    ShowAnim("PlayUIout");
                    // The coroutine runs only up to its first yield here, so InitUI below
                    // refreshes costDic before the coroutine later reads the minimum costs.
                    StartCoroutine("ShowUpgradeAnim", index);
                    InitUI();
                    // The next-scene item is granted only if it is not already owned.
                    if (DataManagerFitness.isAllObjectUnlockTommy(EvolveSportUI.Instance.pageId) && DataManager.getCount(EvolveSportUI.Instance.sceneId + 1) < 1)
                    {
                        DataManager.addCount(EvolveSportUI.Instance.sceneId + 1,1);
                        print("OnCLickNextBtn");
                        if (UPlayerUtils.GetInt("hasEnterScene3", 0) == 0)
                        {
                            RoleUI.Instance.nextSceneFinger.SetActive(true);
                        }
                    }
                }
                else
                {
                    // A skipped or failed ad reopens the click gate and redraws the banners.
                    isAniOver = true;
                    RandomAD.PlayADFailed(PagesId.建造详情);
                    InitUI();
                    print("isAniOver=true");
                }
            });
        }
        else
        {
            // dealPay settles the price of upgradeData and reports back through the callback;
            // success runs the same sequence as the ad path.
            DataManager.dealPay(upgradeData, UDealPayReason.无, delegate (bool IsConfirm)
            {
                if (IsConfirm)
                {
                    modelShow.RoleMoveOutAnim();
                    isRoleOut = true;
                    RoleUI.Instance.UIOutAnimationWhenBuild();
                    RoleUI.Instance.RefeshBtnState();
                    ShowAnim("PlayUIout");
                    StartCoroutine("ShowUpgradeAnim", index);
                    InitUI();
                    if (DataManagerFitness.isAllObjectUnlockTommy(EvolveSportUI.Instance.pageId) && DataManager.getCount(EvolveSportUI.Instance.sceneId + 1) < 1)
                    {
                        DataManager.addCount(EvolveSportUI.Instance.sceneId + 1, 1);
                    }
                }
                else
                {
                    isAniOver = true;
                    print("isAniOver=true");
                }
            }, PagesId.锻炼物品升级, 1);
        }
    }

    public void callback_menu2(bool isOK)
    {
        if (isOK)
        {
            ShopUI.Show();
        }
    }

    IEnumerator ShowUpgradeAnim(int index)
    {
        var evolveSportUI = EvolveSportUI.Instance;
        var roleUI = RoleUI.Instance;
        modelCamera = ModelCamera.ModCamera;
        // These cameras are stored in fields because ShowHammer, called in the loop below,
        // converts positions through them.
        UIcamera = UICameraListener.Instance.gameObject.GetComponent<Camera>();
        // Each upgrade raises the score multiplier by one and saves it.
        GameData.scoreMultiply++;
        UPlayerUtils.Save("SCOREMULITYPLYKEY", GameData.scoreMultiply);
        onFitUpgrade = true;
        for (int i = 0; i < idList[index].Length; i++)
        {
            var data = DataManagerFitness.GetDataById(idList[index][i]);
            var level = DataManager.getLevel(data);

            // A member is skipped when its model at this level is none, or when, at levels 2 to 6,
            // it matches the previous level's model. For example, identical models at levels 3 and
            // 4 mean no hammer at level 4.
            bool isLevelFit = DataManagerFitness.GetLevelModel(data, level).Equals("none")
            || ((level >= 2 && level <= 6) && DataManagerFitness.GetLevelModel(data, level).Equals(DataManagerFitness.GetLevelModel(data, level - 1)));

            if (isLevelFit) continue;

            ShowHammer(data);
            USoundManager.Play("建造音效");
            yield return new WaitForSeconds(1.5f);
            modelShow.ShowModelWithAnim(data.id, "fitness");
        }
        hammer.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        BuildUI.Show();
        USoundManager.Play("建造完成庆祝音效");
        yield return new WaitForSeconds(2f);
        roleUI.StartCoroutine("UIInAnimtion");
        roleUI.ShowScoreMultiplyAnim();
        yield return new WaitForSeconds(roleUI.largeTime + roleUI.smallTime);
        onFitUpgrade = false;
        // These minimums come from the InitUI that ran after the upgrade, so they describe the
        // next upgrade; -1 means no banner costs that currency.
        var minCostC = GetMinUpgradeFitCost(CostType.金币);
        var minCostD = GetMinUpgradeFitCost(CostType.钻石);
        if (!DataManagerFitness.isAllObjectUnlockTommy(evolveSportUI.pageId))
        {
            if (((DataManager.GetCoinCount() >= minCostC && minCostC != -1) || (DataManager.GetDiamondCount() >= minCostD && minCostD != -1)) && DataManagerSpeak.IsGuideOver)
            {
                FitnessUpgradeUI.Show(m_pageId);
                // The coroutine ends at its next yield, so when the panel reopens, the role
                // re-entry and refresh steps below are skipped.
                StopCoroutine("ShowUpgradeAnim");
            }
        }
        yield return 0;
        roleUI.RefeshBtnEffect();
        modelShow.RoleEnterAnim();
        if (PlayerPrefs.GetInt("IsTutorial", 1) == 1)
        {
            UISpeak.Show(13003, roleUI.ShowFingerEnterGame);
        }
        roleUI.ShowTaskSpeak();
        isRoleOut = false;
        evolveSportUI.RefreshExerciseArea();
        evolveSportUI.CheckBtn();
        evolveSportUI.RefreshFitness();
    }


    /// <summary>
    /// 得到列表下最小升级花费
    /// </summary>
    public int GetMinUpgradeFitCost(CostType type)
    {
        if (costDic.ContainsKey(type))
            return costDic[type];
        else
            return -1;
    }


    Camera modelCamera;
    Camera UIcamera;
    /// <summary>
    /// 锤子的出现 
    /// </summary>
    void ShowHammer(UDataFitnessConfig upgradeData)
    {
        Vector3 ObjSceneVector;
        // Types below 6 are placed from fitnessPos in the fitness model's local space; other types
        // use their decoration object's world position.
        if (upgradeData.type < 6)
        {
            ObjSceneVector = modelShow.fitnessUIModel.transform.TransformPoint(modelShow.fitnessUIModel.fitnessPos[upgradeData.type].pos);
        }
        else
        {
            ObjSceneVector = modelShow.GetDecorationObj(upgradeData.type).transform.position;
        }
        // The point goes from world to screen through the model camera, then back to world through
        // the UI camera, so the hammer sits over the object in the UI.
        Vector3 ObjScreenvector = modelCamera.WorldToScreenPoint(ObjSceneVector);
        Vector3 hammerPos = UIcamera.ScreenToWorldPoint(ObjScreenvector);

        hammer.transform.position = hammerPos;
        hammer.SetActive(true);
    }

    /// <summary>
    /// Ignores the id and redraws both counts on any data change.
    /// </summary>
    void listener(int id)
    {
        RefeshStoreItem();
    }
    public void RefeshStoreItem()
    {
        dimonText.text = DataManager.getCount((int)ItemIDCustom.Diamond).ToString();
        coinText.text = DataManager.getCount((int)ItemIDCustom.Coin).ToString();
    }

    [ContextMenu("测试下个场景")]
    public void OnClickNextBtn()
    {
        oldPageID = pageID;
        pageID++;
        // Wraps forward: page 3 plus one is 4, past pageEndID, so it becomes 2.
        pageID = pageID <= pageEndID ? pageID : pageStartID;
        // The second argument is true when the target page is locked, meaning its unlock item is
        // not owned and it is not page 2.
        modelShow.RefreshShowProp(pageID, !DataManager.isGet(DataManagerItem.getDataByID(pageID + 299) )&& pageID != 2);
        InitList(pageID);
        Instance.InitUI(true);
    }

    public void OnClickPreBtn()
    {
        oldPageID = pageID;
        pageID--;
        // Wraps backward: page 2 minus one is 1, below pageStartID, so it becomes 3.
        pageID = pageID >= pageStartID ? pageID : pageEndID;
        modelShow.RefreshShowProp(pageID, !DataManager.isGet(DataManagerItem.getDataByID(pageID + 299)) && pageID != 2);
        InitList(pageID);
        Instance.InitUI(true);
    }

    public void OnClose()
    {
        ShowAnim("PlayUIout");
        // Closing on a locked page resets the panel and the model view to pageStartID.
        if (!DataManager.isGet(DataManagerItem.getDataByID(pageID + 299)) && pageID != 2)
        {
            pageID = pageStartID;
            InitList(pageID);
            Instance.InitUI(true);
            modelShow.RefreshShowProp(pageID, false);
        }
        if (state != FitnessState.锻炼中 && state != FitnessState.锻炼结束)
        {
            modelShow.RoleEnterAnim(false);
        }
        RoleUI.Instance.StartCoroutine("UIInAnimtion");
        RoleUI.Instance.ShowTaskSpeak();
        RoleUI.Instance.displayBubble();
        // Delayed 0.333 s so the out animation triggered above can play before the panel hides.
        Invoke("HidePanel", 0.333f);
    }

    void HidePanel()
    {
        HidePanelSelf();
    }
}
