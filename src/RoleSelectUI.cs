/*
 * Runs the role screen: the player browses roles, unlocks one by price or by watching videos, and
 * upgrades each owned role's three buffs, while the panel shows currency counts and swaps in its
 * own model camera. Show opens the panel through the Instance that _Awake sets, picks curRoleId,
 * switches cameras, builds the model and calls InitData. InitData reloads the role's configs and
 * levels, then RefreshPanel redraws the buy area, the banner texts, sliders, level pips and
 * upgrade prices. Each upgrade click goes through a free video ad, a payment or bonus coins, then
 * AfterUpgrade raises the level and calls InitData again. During each redraw costDic collects the
 * cheapest pending upgrade per currency, and that value is saved under MINCOSTC and MINCOSTD.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class RoleSelectUI : UPanelBase<RoleSelectUI>
{
    /// <summary>
    /// Panel key passed to UPanelManager.OpenPanel in Show.
    /// </summary>
    public static string c_name = "RoleSelectUI";

    /// <summary>
    /// Saved key for the cheapest pending coin-priced upgrade of the role shown, written on every
    /// banner refresh; -1 when none is pending.
    /// </summary>
    public const string MINCOSTC = "ROLEUPMINCOSTC";
    /// <summary>
    /// Same as MINCOSTC, but for diamond-priced upgrades.
    /// </summary>
    public const string MINCOSTD = "ROLEUPMINCOSTD";

    /// <summary>
    /// Copied from UIRoleSoundManager on every InitData.
    /// </summary>
    [HideInInspector]
    public RoleSound[] roleSounds;

    public Camera roleSelectCam;
    public UIModelHelper roleModelHelper;
    /// <summary>
    /// Lowest role id; Show raises any smaller curRoleId to this.
    /// </summary>
    int roleStartId = DataManagerRole.roleIdStart;
    [HideInInspector]
    public int curRoleId = 0;

    List<UDataRole> roleDataList = new List<UDataRole>();

    [Header("血条长度")]
    public UIWidgetCurveVO[] hpLengthList;
    [Header("积分条长度")]
    public UIWidgetCurveVO[] bonusLengthList;

    //Model、名字、积分、体力信息
    #region 首界面

    #region 底部size
    const int bonusId = 19101;
    const int coinId = 19102;
    const int hpId = 19103;

    [HowinInspectorLabel("钻石文本")]
    public Text dimonText;
    [HowinInspectorLabel("金币文本")]
    public Text coinText;
    [HowinInspectorLabel("积分币文本")]
    public Text bonusCoinText;

    public Text roleNameText;
    public Text bonusAddText;
    public Text coinAddText;
    public Text totalHP;
    public Text addHP;
    public Text describeTxt;

    public GameObject buyArea;
    public GameObject banners;
    public PayButtonConfig rolePrice;

    public GameObject videoBtn;
    public GameObject adImg;
    public GameObject freeText;
    public GameObject RecieveText;
    public Text tipText;

    public GameObject videoIcon;
    public Transform[] textTrans;

    public Transform hpTxtTrans;

    public Slider hpSlider;
    public Slider bonusSlider;

    public ItemPriceObj hpPrice;
    public GameObject hpMaxObj;
    public GameObject[] bonusLevelObj;
    public GameObject[] bonusUnlevelObj;
    public ItemPriceObj bonusPrice;
    public GameObject bonusMaxObj;
    public GameObject[] coinLevelObj;
    public GameObject[] coinUnlevelObj;
    public ItemPriceObj coinPrice;
    public GameObject coinMaxObj;

    #endregion

    /// <summary>
    /// Replaced on every RefreshModel; _OnDisable calls it, so the model must have been built once
    /// by Show first.
    /// </summary>
    UIPlayerModelController roleAnim;

    #endregion

    /// <summary>
    /// Cached role and buff data, refreshed as a set by InitData so texts and prices read one
    /// consistent state.
    /// </summary>
    UDataRole curRoleData;
    UDataRoleBuffConfig curBonusIdData;
    UDataRoleBuffConfig curCoinIdData;
    UDataRoleBuffConfig curHpIdData;
    UDataFitLevelConfig curHpLevelData;
    UDataBonusConfig curBonusData;

    /// <summary>
    /// Levels of the shown role; coinLevel is read in RefreshBannerArea, the other two in InitData.
    /// </summary>
    int curHpLevel;
    int curBonusLevel;
    int coinLevel;

    public Animator selfAnim;
    public Transform[] imgTrans;
    public Transform hpImgTrans;

    public GameObject upgradeParPrefab;
    /// <summary>
    /// Upgrade particle, created once by PlayParticle and reused.
    /// </summary>
    GameObject upgradePar;

    /// <summary>
    /// Cheapest current upgrade per currency; cleared and refilled by RefreshUpgradeBtn.
    /// </summary>
    Dictionary<CostType, int> costDic = new Dictionary<CostType, int>();

    public GuideShowObject[] guideObjects;

    /// <summary>
    /// Each guide entry shows its objects only once the int saved under its key is nonzero.
    /// </summary>
    void RefreshGuideObjects()
    {
        for (int i = 0; i < guideObjects.Length; i++)
        {
            bool isUnlock = UPlayerUtils.GetInt(guideObjects[i].key, 0) != 0;
            for (int j = 0; j < guideObjects[i].showObjects.Length; j++)
            {
                guideObjects[i].showObjects[j].SetActive(isUnlock);
            }
        }
    }


    #region 核心代码
    /// <summary>
    /// Assigned in _Awake; the static Show and Hide work through it.
    /// </summary>
    public static RoleSelectUI Instance
    {
        get;
        private set;
    }

    public int fitnessId = 301;

    /// <summary>
    /// Page handed back to RoleUI.Show when the panel closes; static, so it outlives a destroyed
    /// panel.
    /// </summary>
    static int pageId;

    public override void _Awake()
    {
        base._Awake();
        Instance = this;

        roleModelHelper.InitEffect();
    }

    /// <summary>
    /// Routes the back action to OnClickClose and subscribes listener so currency texts follow data
    /// changes; a particle left from the last visit is hidden.
    /// </summary>
    public override void _OnEnable()
    {
        base._OnEnable();
        specialBackFunction = OnClickClose;
        DataManager.addListener(listener);
        if (upgradePar)
        {
            upgradePar.SetActive(false);
        }

        GameHelper.ShowDomobAd(TypeVideoAD.角色);
        GameHelper.ShowIOSVideo(TypeVideoIOS.角色);
    }

    /// <summary>
    /// Undoes the enable-time hooks so a hidden panel gets no data callbacks, and clears the
    /// model's effect and shadow.
    /// </summary>
    public override void _OnDisable()
    {
        base._OnDisable();
        DataManager.removeListener(listener);
        specialBackFunction = null;

        roleModelHelper.ResetEffect();
        roleAnim.SetShadow(false);
    }

    /// <summary>
    /// 打开这个角色显示UI
    /// </summary>
    public static void Show(bool isNeedPlayUIAnimation = true, int returnPageID = (int)PagesId.主页, bool isPushNew = false)
    {
        // After opening, the role to show is chosen: on a push, a random locked role; if none is
        // locked, curRoleId keeps its previous value; otherwise, the saved current role.
        UPanelManager.Instance.OpenPanel(c_name);
        //如果是推送打开的 则随机选择界面没有解锁的角色
        if (isPushNew)
        {
            List<UDataRole> lockRoleList = DataManagerRole.GetLockRoleList();
            if (lockRoleList.Count > 0)
                Instance.curRoleId = lockRoleList[UnityEngine.Random.Range(0, lockRoleList.Count)].id;
        }
        else
        {
            Instance.curRoleId = DataManager.getDataCurrent(UDataType.ROLE);
        }
        // Covers any id below the first role id, such as the field's initial 0.
        if (Instance.curRoleId < Instance.roleStartId)
        {
            Instance.curRoleId = Instance.roleStartId;
        }
        pageId = returnPageID;
        Instance.curRoleData = DataManagerRole.getDataByID(Instance.curRoleId);
        Instance.transform.setLocalZ(-2000f);
        // The camera must be switched before RefreshModel builds the model for this screen.
        Instance.SetCam();
        Instance.InitData();
        Instance.RefreshModel(Instance.curRoleId, true);

        //现设置镜头、播放入场动画再刷新主UI动画
        Instance.StartCoroutine(Instance.UIInAnimtion(isNeedPlayUIAnimation));
    }

    /// <summary>
    /// 退出这个界面
    /// </summary>
    public static void Hide(bool isDestroy = false)
    {
        Instance.HidePanelSelf(isDestroy);
    }

    /// <summary>
    /// Fires the move-in trigger once when asked, then ends after one frame.
    /// </summary>
    IEnumerator UIInAnimtion(bool isNeedPlay = true)
    {
        if (isNeedPlay)
        {
            selfAnim.SetTrigger("RoleSelectUIMoveIn");
        }

        yield return null;

        StopCoroutine(UIInAnimtion(isNeedPlay));
    }

    /// <summary>
    /// 角色界面打开时相机修改，由于UIModel是写死的相机
    /// 考虑到空间因素，这里用重新设置相机的方法移动模型
    /// </summary>
    public void SetCam()
    {
        // The shared model camera is turned off, if present, and this panel's camera on; ResetCam
        // reverses this and runs in OnClickClose before RoleUI returns.
        if (ModelCamera.ModCamera != null)
        {
            ModelCamera.ModCamera.gameObject.SetActive(false);
        }
        roleSelectCam.gameObject.SetActive(true);
    }

    public void ResetCam()
    {
        if (ModelCamera.ModCamera != null)
        {
            ModelCamera.ModCamera.gameObject.SetActive(true);
        }
        roleSelectCam.gameObject.SetActive(false);
    }

    #endregion

    #region 核心UI
    /// <summary>
    /// Called after every role switch, purchase or upgrade: reloads the role, the three buff
    /// configs, the HP and bonus levels and their level tables, then redraws the whole panel.
    /// </summary>
    private void InitData()
    {
        curRoleData = DataManagerRole.getDataByID(curRoleId);
        curBonusIdData = DataManagerRole.GetRoleBuffDataById(bonusId);
        curCoinIdData = DataManagerRole.GetRoleBuffDataById(coinId);
        curHpIdData = DataManagerRole.GetRoleBuffDataById(hpId);

        curHpLevel = DataManagerRole.GetBuffLevel(curRoleData, hpId);
        curHpLevelData = DataManagerFitness.GetHPDataByLvel(curHpLevel);

        curBonusLevel = DataManagerRole.GetBuffLevel(curRoleData, bonusId);
        curBonusData = DataManagerFitness.GetBonusDataByLvel(curBonusLevel);
        roleSounds = UIRoleSoundManager.Instance.roleSounds;
        RefreshPanel();
    }

    /// <summary>
    /// Until the "otherBanner" flag is saved, the HP purchase guide runs with OnHpUpgrade as its
    /// callback; afterwards the back action is restored to OnClickClose.
    /// </summary>
    void OnAnimaOver()
    {
        //是否已经引导过
        if (UPlayerUtils.GetInt("otherBanner", 0) == 0)
        {
            UIGuide.Show((int)GuideType.购买体力, OnHpUpgrade);
        }
        else
        {
            specialBackFunction = OnClickClose;
        }

        if (DataManagerSpeak.IsGuideOver)
        {
            USoundManager.StopGroup("UI");
            USoundManager.Play("MTY_增加体力可以跑的更远");
        }
    }

    /// <summary>
    /// The flag is saved before upgrading so the guide does not repeat; the first HP upgrade is
    /// free through OnClickHpUpgrade's own flag.
    /// </summary>
    void OnHpUpgrade()
    {
        UPlayerUtils.Save("otherBanner", 1);

        OnClickHpUpgrade();
        // The closing guide step runs only outside the READY state, and it chains into the push
        // unlock guide through OnCloseBtnCallback.
        if (!LTUIInterface.instance.mInf.JudgeGameState((int)GameState.READY))
            UIGuide.Show((int)GuideType.购买体力结束, OnCloseBtnCallback);
    }
    void OnCloseBtnCallback()
    {
        OnClickClose();
        UIGuide.Show((int)GuideType.推送解锁, PushUI.instance.OnClickContinue);
    }

    /// <summary>
    /// The buy area is rebuilt and shown only for a role the player does not own; banners, guide
    /// objects and name are always refreshed.
    /// </summary>
    private void RefreshPanel()
    {
        if (!DataManager.isGet(curRoleData))
        {
            RefreshBuyArea();
            buyArea.SetActive(true);
        }
        else
        {
            buyArea.SetActive(false);
        }
        RefreshBannerArea();
        RefreshGuideObjects();
        roleNameText.text = curRoleData.name;
    }

    private void RefreshBuyArea()
    {
        // Role 1005 is unlocked by videos, not by price. With lookVideoCount 3 and
        // UnlockRoleVideoCount 1 the tip reads "get by watching 2 videos"; at 3 or more the
        // receive text replaces the ad image.
        if (curRoleId == 1005)
        {
            videoBtn.SetActive(true);
            rolePrice.gameObject.SetActive(false);
            if (LTUIInterface.instance.UnlockRoleVideoCount >= LTUIInterface.instance.lookVideoCount)
            {
                tipText.text = "You can get me Now!";
                freeText.SetActive(false);
                RecieveText.SetActive(true);
                adImg.SetActive(false);
            }
            else
            {
                freeText.SetActive(true);
                RecieveText.SetActive(false);
                adImg.SetActive(true);

                tipText.text = "get by watching " + (LTUIInterface.instance.lookVideoCount - LTUIInterface.instance.UnlockRoleVideoCount) + " videos";
            }
        }
        else
        {
            videoBtn.SetActive(false);
            rolePrice.gameObject.SetActive(true);
            // The predicate re-checks ownership, so the price button stays tied to the role's
            // current state.
            rolePrice.init(DataManager.getPayItem(curRoleData, UDealPayReason.UNLOCK, 1), () => { return !DataManager.isGet(curRoleData); }, ULanguageManager.GetString("购买"));
        }
        RefeshStoreItem();
    }

    /// <summary>
    /// With enough videos watched, role 1005 is granted, selected and saved, the panel reloads and
    /// the new-role screen opens; otherwise one ad is played and counted in callback_video.
    /// </summary>
    public void OnClickVideo()
    {
        if (LTUIInterface.instance.UnlockRoleVideoCount >= LTUIInterface.instance.lookVideoCount)
        {
            DataManager.addCount(1005, 1);
            DataManager.setDataCurrent(UDataType.ROLE, curRoleId);
            UGameDataManager.setVal(GameData.Role_Id, curRoleId);
            InitData();
            NewRoleUI.Show(curRoleId, -5000);
        }
        else
        {
            GameHelper.PlayVideoAD(TypeVideoAD.免费升级, callback_video);
        }
    }

    /// <summary>
    /// Only a finished ad counts; the buy area is redrawn so the remaining count updates, and a
    /// failed ad changes nothing.
    /// </summary>
    public void callback_video(bool isResult)
    {
        if (isResult)
        {
            LTUIInterface.instance.UnlockRoleVideoCount += 1;
            RefreshBuyArea();
        }
    }

    /// <summary>
    /// The coin level is read here before RefreshUpgradeBtn uses it. That call fills costDic, so
    /// the two saves below must follow it.
    /// </summary>
    private void RefreshBannerArea()
    {
        coinLevel = DataManagerRole.GetBuffLevel(curRoleData, coinId);

        bonusAddText.text = "+" + curBonusData.bonusBuff + "%";
        coinAddText.text = ULanguageManager.GetString("金币加成") + "+" + DataManagerRole.GetBuffByRole(curRoleData, coinId) + "%";
        totalHP.text = curHpLevelData.maxPhysical.ToString();

        RefreshCoinLevelObj(coinLevel);
        RefreshHpSlider();
        RefreshBonusSlider();
        RefreshUpgradeBtn(curBonusLevel, coinLevel);
        RefeshStoreItem();

        // Saves -1 for a currency with no pending upgrade, as when the role is unowned or every
        // coin and HP upgrade is maxed.
        UPlayerUtils.Save(MINCOSTC, GetMinUpgradeFitCost(CostType.金币));
        UPlayerUtils.Save(MINCOSTD, GetMinUpgradeFitCost(CostType.钻石));
    }

    /// <summary>
    /// An unowned role hides every price and max marker. For an owned role each buff shows a max
    /// marker or the price of its next step; only the coin and HP prices go into costDic.
    /// </summary>
    private void RefreshUpgradeBtn(int bonusLevel, int coinLevel)
    {
        int index = 0;
        costDic.Clear();
        if (!DataManager.isGet(curRoleData))
        {
            bonusPrice.gameObject.SetActive(false);
            bonusMaxObj.SetActive(false);
            coinPrice.gameObject.SetActive(false);
            coinMaxObj.SetActive(false);
            hpPrice.gameObject.SetActive(false);
            hpMaxObj.SetActive(false);
        }
        else
        {
            // The pay item is looked up before the max check; it is used only when the level is
            // below the role's cap.
            UPayItem costItem = DataManager.getPayItem(curCoinIdData, UDealPayReason.UNLOCK, coinLevel);
            if (coinLevel >= curRoleData.coinMaxLevel)
            {
                coinPrice.gameObject.SetActive(false);
                coinMaxObj.SetActive(true);
            }
            else
            {
                coinMaxObj.SetActive(false);
                coinPrice.Refresh(costItem);
                StoreCost(costItem);
            }

            #region 体力升级
            costItem = DataManager.getPayItem(curHpIdData, UDealPayReason.UNLOCK, curHpLevel);
            if (curHpLevel >= curRoleData.hpMaxLevel)
            {
                hpPrice.gameObject.SetActive(false);
                hpMaxObj.SetActive(true);
            }
            else
            {
                hpMaxObj.SetActive(false);
                hpPrice.Refresh(costItem);
                StoreCost(costItem);
            }
            #endregion

            #region 动力升级
            if (bonusLevel >= curRoleData.bonusMaxLevel)
            {
                bonusPrice.gameObject.SetActive(false);
                bonusMaxObj.SetActive(true);
            }
            else
            {
                // The shown price is the cost of level bonusLevel + 1, the same value
                // OnClickBonusUpgrade charges.
                int cost = DataManagerFitness.GetBonusDataByLvel(bonusLevel + 1).cost;
                bonusMaxObj.SetActive(false);
                bonusPrice.Refresh((int)ItemEnum.钻石, cost);
            }
            #endregion


            // Runs last so that free-ad flags can overwrite the prices just shown.
            RefreshFreeItem();

        }
    }

    /// <summary>
    /// The bar is the current max physical over the value at the role's max level, for example 150
    /// / 300 = 0.5, tweened over 0.5 s. DOKill stops an earlier tween first; an unchanged value
    /// starts no tween.
    /// </summary>
    private void RefreshHpSlider()
    {
        int maxHP = DataManagerFitness.GetHPDataByLvel(curRoleData.hpMaxLevel).maxPhysical;
        float newValue = (float)curHpLevelData.maxPhysical / (float)maxHP;
        if (hpSlider.value != newValue)
        {
            hpSlider.DOKill();
            hpSlider.DOValue(newValue, 0.5f);
        }

        InitUIWidgetSize(maxHP, hpLengthList);
    }
    private void RefreshBonusSlider()
    {
        // Same ratio as the HP bar, using bonusBuff at the current and max bonus levels.
        int maxBonus = DataManagerFitness.GetBonusDataByLvel(curRoleData.bonusMaxLevel).bonusBuff;
        float newValue = (float)curBonusData.bonusBuff / (float)maxBonus;
        print(newValue + "=" + curBonusData.bonusBuff + "/" + maxBonus);
        if (bonusSlider.value != newValue)
        {
            bonusSlider.DOKill();
            bonusSlider.DOValue(newValue, 0.5f);
        }
        InitUIWidgetSize(maxBonus, bonusLengthList);
    }

    /// <summary>
    /// Each widget's width comes from its curve at value, and its height is kept; a null or empty
    /// array, or a null entry, is skipped.
    /// </summary>
    void InitUIWidgetSize(int value, UIWidgetCurveVO[] uiWidgets)
    {
        if (null == uiWidgets || uiWidgets.Length == 0)
            return;
        for (int i = 0; i < uiWidgets.Length; i++)
        {
            UIWidgetCurveVO it = uiWidgets[i];
            if (null == it)
                continue;
            Vector2 uiSize = it.trans.sizeDelta;
            uiSize.x = it.GetValue(value);
            it.trans.sizeDelta = uiSize;
        }
    }

    /// <summary>
    /// Slot 0 is HP, 1 is bonus and 2 is coin, the same indices the upgrade clicks pass to
    /// RandomAD.JudgeIndex. A flagged slot turns that price into a free button, but only below the
    /// buff's cap.
    /// </summary>
    private void RefreshFreeItem()
    {
        for (int i = 0; i < 3; i++)
        {
            if (RandomAD.JudgeIndex(i, PagesId.人物))
            {
                switch (i)
                {
                    case 0:
                        if (curHpLevel < curRoleData.hpMaxLevel)
                            hpPrice.Refresh(-1, 0, true);
                        break;
                    case 1:
                        if (curBonusLevel < curRoleData.bonusMaxLevel)
                            bonusPrice.Refresh(-1, 0, true);
                        break;
                    case 2:
                        if (coinLevel < curRoleData.coinMaxLevel)
                            coinPrice.Refresh(-1, 0, true);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The first curLevel - 1 slots are lit: level 3 lights indices 0 and 1. With arrays of
    /// different lengths only a log line is written.
    /// </summary>
    private void RefreshLevelObj(GameObject[] levelObjs, GameObject[] unLevelObjs, int curLevel)
    {
        if (levelObjs.Length != unLevelObjs.Length)
        {
            Debug.Log("升级显示物体数量不同");
        }
        else
        {
            for (int i = 0; i < levelObjs.Length; i++)
            {
                if (i < curLevel - 1)
                {
                    levelObjs[i].SetActive(true);
                    unLevelObjs[i].SetActive(false);
                }
                else
                {
                    levelObjs[i].SetActive(false);
                    unLevelObjs[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Slots below curLevel - 1 show both objects, slots below coinMaxLevel - 1 show only the unlit
    /// one, and the rest are hidden. Level 2, cap 4 and five slots give: 0 both, 1 and 2 unlit, 3
    /// and 4 hidden. coinUnlevelObj needs at least as many entries.
    /// </summary>
    private void RefreshCoinLevelObj(int curLevel)
    {
        for (int i = 0; i < coinLevelObj.Length; i++)
        {
            if (i < curLevel - 1)
            {
                coinLevelObj[i].SetActive(true);
                coinUnlevelObj[i].SetActive(true);
            }
            else
            {
                if (i >= curRoleData.coinMaxLevel - 1)
                {
                    coinLevelObj[i].SetActive(false);
                    coinUnlevelObj[i].SetActive(false);
                }
                else
                {
                    coinLevelObj[i].SetActive(false);
                    coinUnlevelObj[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Same slot rules as RefreshCoinLevelObj, using the bonus arrays and bonusMaxLevel.
    /// </summary>
    private void RefreshBonusLevelObj(int curLevel)
    {
        print("curBonusLv: " + curLevel);
        for (int i = 0; i < bonusLevelObj.Length; i++)
        {
            if (i < curLevel - 1)
            {
                bonusLevelObj[i].SetActive(true);
                bonusUnlevelObj[i].SetActive(true);
            }
            else
            {
                if (i >= curRoleData.bonusMaxLevel - 1)
                {
                    bonusLevelObj[i].SetActive(false);
                    bonusUnlevelObj[i].SetActive(false);
                }
                else
                {
                    bonusLevelObj[i].SetActive(false);
                    bonusUnlevelObj[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Kept so that a new punch can kill the one still running on the image or text.
    /// </summary>
    Tweener imgEffecTweener;
    Tweener txtEffecTweener;

    /// <summary>
    /// The old tween is killed without completing and the scale is reset, so repeated upgrades
    /// don't stack punches; OnComplete restores scale 1 after the punch.
    /// </summary>
    private void PlayImgAnim(Transform transform)
    {
        imgEffecTweener.Kill(false);
        transform.localScale = Vector3.one;
        imgEffecTweener = transform.DOPunchScale
            (
                new Vector3(0.3f, -0.3f, 0),
                0.8f,
                2,
                0.1f)
                .OnComplete(() =>
                {
                    transform.localScale = Vector3.one;
                });
        imgEffecTweener.Restart(true);
    }
    /// <summary>
    /// Same as PlayImgAnim with the punch axes swapped, on its own tweener.
    /// </summary>
    private void PlayTxtAnim(Transform transform)
    {
        txtEffecTweener.Kill(false);
        transform.localScale = Vector3.one;
        txtEffecTweener = transform.DOPunchScale
            (
                new Vector3(-0.3f, 0.3f, 0),
                0.8f,
                2,
                0.1f)
                .OnComplete(() =>
                {
                    transform.localScale = Vector3.one;
                });
        txtEffecTweener.Restart(true);
    }
    #endregion

    #region 按键响应
    public void OnClickStoreBtn()
    {
        ShopUI.Show();
    }

    public void OnClickBonusBtn()
    {
        LotteryUI.Show(2);
    }

    public void OnClickLockArea()
    {
        // Confirming leads through callback_menu to OnClickBuyRoleBtn.
        ConfirmUI.Show("提示", "是否购买" + curRoleData.name + "？", null, "购 买", "取 消", new CallBack_Void_B(callback_menu));
    }

    private void callback_menu(bool isOK)
    {
        if (isOK)
        {
            OnClickBuyRoleBtn();
        }
    }

    /// <summary>
    /// In READY state an owned role is saved as current, the camera is reset, RoleUI reopens on
    /// pageId, and the panel hides without being destroyed. Otherwise a resurrect push is shown and
    /// the panel is destroyed.
    /// </summary>
    public void OnClickClose()
    {
        if (LTUIInterface.instance.mInf.JudgeGameState((int)GameState.READY))
        {
            if (DataManager.isGet(curRoleData))
            {
                DataManager.setDataCurrent(UDataType.ROLE, curRoleId);
                UGameDataManager.setVal(GameData.Role_Id, curRoleId);
            }
            ResetCam();
            RoleUI.Show(true, pageId);
            if (upgradePar)
            {
                upgradePar.SetActive(false);
            }
            Hide();
        }
        else
        {
            print("游戏中的升级界面关闭");
            PushUI.Show(PushPageType.Resurrect, PushType.Random, -1);
            Hide(true);
        }
    }

    /// <summary>
    /// A confirmed unlock reloads the panel and shows the new-role screen; the role becomes the
    /// saved current one only when the panel closes.
    /// </summary>
    public void OnClickBuyRoleBtn()
    {
        DataManager.dealPay(curRoleData, UDealPayReason.UNLOCK, (bool IsConfirm) =>
        {
            if (IsConfirm)
            {
                InitData();
                NewRoleUI.Show(curRoleId, -5000);
            }
        }, PagesId.人物);
    }

    /// <summary>
    /// 升级二级天赋
    /// </summary>
    public void OnClickUpgrade(int index)
    {
        // Buff id from the slot index, e.g. index 1 gives 19102. textTrans and imgTrans are read
        // at the same index, so they need an entry for each index in use.
        int id = bonusId + index;
        UDataRoleBuffConfig config = DataManagerRole.GetRoleBuffDataById(id);
        int buffLevel = DataManagerRole.GetBuffLevel(curRoleData, id);
        CallBack_Void_B videoCb = (bool success) =>
        {
            if (success)
            {
                RandomAD.RefreshIndex(PagesId.人物);
                AfterUpgrade(id, textTrans[index], imgTrans[index]);
            }
            else
            {
                RandomAD.PlayADFailed(PagesId.人物);
                RefreshPanel();
            }
        };
        // The free ad is flagged by slot 2 whatever the index; otherwise the buff is paid at its
        // current level. A failed ad reports the failure and redraws the panel.
        if (RandomAD.JudgeIndex(2, PagesId.人物))
        {
            GameHelper.PlayVideoAD(TypeVideoAD.免费升级, videoCb);
        }
        else
            DataManager.dealPay(config, UDealPayReason.UNLOCK, (bool IsConfirm) =>
            {
                if (IsConfirm)
                {
                    AfterUpgrade(id, textTrans[index], imgTrans[index]);
                }
            }, PagesId.人物, buffLevel);
    }


    /// <summary>
    /// The price is the cost of the next bonus level, and it is taken straight from the bonus coin
    /// count without dealPay. For example, with a next-level cost of 50 and 40 coins the lottery
    /// dialog opens instead.
    /// </summary>
    public void OnClickBonusUpgrade()
    {
        int id = bonusId;
        int curLevel = DataManagerRole.GetBuffLevel(curRoleData, id);
        int upgradeBonus = DataManagerFitness.GetBonusDataByLvel(curLevel + 1).cost;
        int bonusCount = DataManager.GetBonusCoinCount();
        if (RandomAD.JudgeIndex(1, PagesId.人物))
        {
            GameHelper.PlayVideoAD(TypeVideoAD.免费升级, (bool success) =>
            {
                if (success)
                {
                    RandomAD.RefreshIndex(PagesId.人物);
                    AfterUpgrade(id, textTrans[0], imgTrans[0]);
                }
                else
                {
                    RandomAD.PlayADFailed(PagesId.人物);
                    RefreshPanel();
                }
            });
        }
        else
        {
            if (bonusCount >= upgradeBonus)
            {
                DataManager.ChangeBonusCoinCount(-upgradeBonus);
                AfterUpgrade(id, textTrans[0], imgTrans[0]);
            }
            else
            {
                ConfirmUI.Show("Lack of score coin", "Go to Lucky Draw？", null, "Yes", "No", (bool ok) => { if (ok) LotteryUI.Show(2); }, false, false, -1, true);
            }
        }
    }

    /// <summary>
    /// 体力升级
    /// </summary>
    public void OnClickHpUpgrade()
    {
        // The first HP upgrade ever is free, marked by the "firstTimeupgradeHP" flag. After that,
        // a flagged slot 0 offers an ad, and otherwise the upgrade is paid at curHpLevel.
        int id = hpId;
        UDataRoleBuffConfig config = DataManagerRole.GetRoleBuffDataById(id);
        if (UPlayerUtils.GetInt("firstTimeupgradeHP", 0) == 0)
        {
            AfterUpgrade(id, hpTxtTrans, hpImgTrans);
            UPlayerUtils.Save("firstTimeupgradeHP", 1);
        }
        else
            if (RandomAD.JudgeIndex(0, PagesId.人物))
        {
            GameHelper.PlayVideoAD(TypeVideoAD.免费升级, (bool success )=> {
                if (success)
                {
                    RandomAD.RefreshIndex(PagesId.人物);
                    AfterUpgrade(id, hpTxtTrans, hpImgTrans);
                }
                else
                {
                    RandomAD.PlayADFailed(PagesId.人物);
                    RefreshPanel();
                }
            });
        }
        else
            DataManager.dealPay(config, UDealPayReason.UNLOCK, (bool IsConfirm) =>
            {
                if (IsConfirm)
                {
                    AfterUpgrade(id, hpTxtTrans, hpImgTrans);
                }
            }, PagesId.人物, curHpLevel);
    }

    /// <summary>
    /// Raises the buff level, plays the sounds, the particle at the image and the punch tweens,
    /// shows a tip, then reloads the panel so levels, prices, free flags and saved costs match.
    /// </summary>
    void AfterUpgrade(int buffId, Transform txtTrans, Transform imgTrans)
    {
        DataManagerRole.AddBuffLevel(curRoleData, buffId);
        PlayUpgrade();
        PlayParticle(imgTrans.position);
        PlayImgAnim(imgTrans);
        PlayTxtAnim(txtTrans);
        USingletonMono<UPanelManager>.Instance.ShowTips("Upgrade successed");
        InitData();
    }

    /// <summary>
    /// 点击左箭头
    /// </summary>
    public void OnClickLeftRoleBtn()
    {
        // Steps back and wraps: from the first role id it jumps to the last.
        if (curRoleId <= DataManagerRole.roleIdStart)
        {
            curRoleId = DataManagerRole.roleIdEnd;
        }
        else
        {
            curRoleId--;
        }

        RefreshModel(curRoleId);
        RefreshModelInfo();
        InitData();
    }

    /// <summary>
    /// 点击右箭头
    /// </summary>
    public void OnClickRightRoleBtn()
    {
        // Steps forward and wraps: past the last role id it returns to the first.
        if (curRoleId >= DataManagerRole.roleIdEnd)
        {
            curRoleId = DataManagerRole.roleIdStart;
        }
        else
        {
            curRoleId++;
        }

        RefreshModelInfo();
        RefreshModel(curRoleId);
        InitData();
    }

    #endregion

    #region 监听
    /// <summary>
    /// Any data change refreshes the currency texts, whatever the id.
    /// </summary>
    private void listener(int id)
    {
        RefeshStoreItem();
    }

    public void RefeshStoreItem()
    {
        dimonText.text = DataManager.getCount((int)ItemIDCustom.Diamond).ToString();
        coinText.text = DataManager.getCount((int)ItemIDCustom.Coin).ToString();
        bonusCoinText.text = DataManager.GetBonusCoinCount().ToString();
    }
    #endregion

    #region 核心数据

    private void RefreshModelInfo()
    {
        roleNameText.text = curRoleData.name;
    }

    #endregion


    /// <summary>
    /// Rebuilds the model for roleID with events off, plays its show animation and shadow; the
    /// enter sound is skipped on the first open from Show.
    /// </summary>
    private void RefreshModel(int roleID, bool isFirstIn = false)
    {
        roleModelHelper.Init(roleID, "role", true);
        roleAnim = roleModelHelper.GetModelController();
        roleAnim.playEvent = false;
        roleAnim.PlayShow();
        roleAnim.SetShadow(true);
        if (!isFirstIn)
        {
            PlaySound(roleID, "enterSound");
        }
    }

    /// <summary>
    /// -1 means no pending upgrade in that currency was recorded in the last refresh.
    /// </summary>
    public int GetMinUpgradeFitCost(CostType type)
    {
        if (costDic.ContainsKey(type))
            return costDic[type];
        else
            return -1;
    }

    /// <summary>
    /// A coin price wins over a diamond price; an item with neither price positive records nothing.
    /// Prices are cut to int.
    /// </summary>
    private void StoreCost(UPayItem costItem)
    {
        int costCount = 0;
        if (costItem.priceInCoin > 0)
        {
            costCount = (int)costItem.priceInCoin;
            StoreValue(CostType.金币, costCount);
        }
        else if (costItem.priceInDiamond > 0)
        {
            costCount = (int)costItem.priceInDiamond;
            StoreValue(CostType.钻石, costCount);
        }
    }

    /// <summary>
    /// A currency's first cost is added as is; later costs go through the minimum below.
    /// </summary>
    private void StoreValue(CostType type, int costCount)
    {
        if (costDic.ContainsKey(type))
        {
            // Keeps the smallest cost seen per currency. The dictionary is cleared on each
            // refresh, so the value is the cheapest current upgrade of the role shown.
            // For example, costs 300 and then 150 leave 150; a later 400 leaves it at 150.
            costDic[type] = costCount < costDic[type] ? costCount : costDic[type];
        }
        else
        {
            costDic.Add(type, costCount);
        }
    }

    /// <summary>
    /// The UI sound group is stopped first so sounds don't overlap; the per-role sound name is
    /// built from the role's name.
    /// </summary>
    void PlayUpgrade()
    {
        USoundManager.StopGroup("UI");
        USoundManager.Play("角色属性升级");
        USoundManager.Play(curRoleData.name + "升级音效");
        roleAnim.PlayHappyLvUp();
        roleModelHelper.PlayUpGradeEffect();
    }

    /// <summary>
    /// Toggling the particle off and on restarts it at the new position. A first instance is
    /// parented to the panel, put on layer 5 and then enabled the same way.
    /// </summary>
    void PlayParticle(Vector3 position)
    {
        if (upgradePar)
        {
            upgradePar.SetActive(false);
            upgradePar.transform.position = position;
            upgradePar.SetActive(true);
        }
        else
        {
            upgradePar = Instantiate(upgradeParPrefab, transform, false);
            upgradePar.transform.position = position;
            upgradePar.SetLayer(5);
            upgradePar.SetActive(false);
            upgradePar.SetActive(true);
        }
    }

    private void ShowConfirmUI(string costItemName)
    {
        // Confirming opens the shop through callback_menu2.
        ConfirmUI.Show(costItemName + "不足", "是否前往商店购买？", null, "购 买", "取 消", new CallBack_Void_B(callback_menu2));
    }

    public void callback_menu2(bool isOK)
    {
        if (isOK)
        {
            ShopUI.Show();
        }
    }

    /// <summary>
    /// 播放对应人物音频
    /// UIRoleSoundManager Instance.PlayeSound
    /// </summary>
    public void PlaySound(int roleId, string sound)
    {
        // Stops the UI sound group before the role's sound so two role clips don't overlap.
        USoundManager.StopGroup("UI");
        UIRoleSoundManager.Instance.PlaySound(roleId, sound);
    }
}
