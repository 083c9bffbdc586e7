/*
 * Runs the lottery screen: it shows currency balances and the prices of the coin single, diamond
 * single and six-reward draws, and starts each draw either through a rewarded video or through
 * DataManager.dealPay. On success, every path opens LotteryBonusPanelUI with type 1, 2 or 3, and
 * that panel performs the draw itself. JudgeFreeADLottery decides which single draw, if any, is
 * free, and stores that as the isFreeADCoinLottery and isFreeADDiamondLottery values read both
 * here and by LotteryBonusPanelUI, so it has to run before a price refresh. The daily counters
 * live in UPlayerUtils and reset when the stored day changes.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LotteryUI : UPanelBase<LotteryUI>
{
    #region static 
    public static LotteryUI Instance;
    public static string c_name = nameof(LotteryUI);
    #endregion
    #region 数据
    /// <summary>
    /// Cap on successful video draws per day across both kinds; with per-kind caps of 2 and 2, it
    /// is reached exactly when both per-kind caps are.
    /// </summary>
    private const int maxWatchTime = 4;


    /// <summary>
    /// 金币单抽ID303
    /// </summary>
    private static readonly int coinOnceLottery = 303;
    /// <summary>
    /// 钻石单抽ID 304
    /// </summary>
    private static readonly int diamondOnceLottery = 304;
    /// <summary>
    /// 钻石6连抽ID 305
    /// </summary>
    private static readonly int diamondSixLottery = 305;

    /// <summary>
    /// Per-kind daily caps on video draws, compared with CoinLotteryCount and diamondLotteryCount.
    /// </summary>
    private const int maxCoinWatchTime=2;
    private const int maxDiamondWatchTime=2;
    #endregion

    #region UI对象
    /// <summary>
    /// Set by Show and invoked with false once on close.
    /// </summary>
    private CallBack_Void_B callBack;
    /// <summary>
    /// Each get and set goes through UPlayerUtils, so += 1 reads the stored value and saves the new
    /// one. It counts successful video draws of either kind since the last daily reset; the two
    /// properties below count each kind separately.
    /// </summary>
    public int WatchTimeforLottery
    {
        get
        {
            return UPlayerUtils.GetInt("WatchTimeforLottery", 0);
        }
        set
        {
            UPlayerUtils.Save("WatchTimeforLottery", value);
        }
    }

    public int CoinLotteryCount
    {
        get
        {
            return UPlayerUtils.GetInt("CoinLotteryCount", 0);
        }
        set
        {
            UPlayerUtils.Save("CoinLotteryCount", value);
        }
    }
    public int diamondLotteryCount
    {
        get
        {
            return UPlayerUtils.GetInt("diamondLotteryCount", 0);
        }
        set
        {
            UPlayerUtils.Save("diamondLotteryCount", value);
        }
    }

    public Image coinImg;
    public Text CoinLotteryText;

    public Text daimondLotteryText;
    public Image DiamondImg;



    private bool isShowFreeAd = false;

    [HowinInspectorLabel("金币免费获得视频标志")]
    public GameObject coinFreeAdsIcon;

    [HowinInspectorLabel("钻石免费获得视频标志")]
    public GameObject diaFreeAdsIcon;

    private FitnessState state;

    public ModelShow modelShow
    {
        get
        {
            return ModelShow.Instance;
        }
    }

    /// <summary>
    /// Prices shown when a draw is not free; LotteryBonusPanelUI keeps its own string copies of
    /// them.
    /// </summary>
    public int coinPrice = 1888;
    public int diamondPrice = 30;
    #endregion


    /// <summary>
    /// For each single draw, a free flag of 1 swaps the price for Free in the tint (0.95,1,0.46),
    /// the FREEROLE02 sprite and the video icon; any other value shows the price in white with the
    /// currency sprite.
    /// </summary>
    public void RefreshPriceUI()
    {
        if (UPlayerUtils.GetInt("isFreeADCoinLottery", 0) == 1)
        {
            CoinLotteryText.text = "Free";
            CoinLotteryText.color = new Color(0.95f,1,0.46f);
            ImageUtil.SetSprite(coinImg, "FREEROLE02");
            coinFreeAdsIcon.SetActive(true);
        }
        else
        {
            CoinLotteryText.text = coinPrice.ToString();
            CoinLotteryText.color = Color.white;
            ImageUtil.SetSprite(coinImg, "coin");
            coinFreeAdsIcon.SetActive(false);
        }
        if (UPlayerUtils.GetInt("isFreeADDiamondLottery", 0) == 1)
        {
            daimondLotteryText.text = "Free";
            daimondLotteryText.color = new Color(0.95f, 1, 0.46f);
            ImageUtil.SetSprite(DiamondImg, "FREEROLE02");
            diaFreeAdsIcon.SetActive(true);
        }
        else
        {
            daimondLotteryText.text = diamondPrice.ToString();
            daimondLotteryText.color = Color.white;
            ImageUtil.SetSprite(DiamondImg, "diamond");
            diaFreeAdsIcon.SetActive(false);
        }
    }

    #region 商店相关
    /// <summary>
    /// DataManager listener: it ignores the id and refreshes all four balance labels on any change.
    /// It is added in _OnEnable and removed in _OnDisable.
    /// </summary>
    void listener(int id)
    {
        RefeshStoreItem();
    }
    #endregion

    #region 免费领取抽奖道具，视频部分
#pragma warning disable 0649
    #region 公共数据模块
    /// <summary>
    /// DateTime.Today is formatted with the invariant culture, so the stored string does not depend
    /// on the device locale. The empty default never matches, so the first check reports a new day,
    /// and so does any other change of date, including a backwards one.
    /// </summary>
    private static bool IsToday()
    {
        string lastDay = UPlayerUtils.GetString("lastTimeLoginLottery", "");
        string _today = DateTime.Today.ToString(CultureInfo.InvariantCulture);
        return string.Equals(lastDay, _today);
    }

    /// <summary>
    /// At most one free flag ends up as 1. Under the daily total cap, the kind still below its own
    /// cap becomes free; if both are below, one is picked at random, and if neither is, none is.
    /// Examples with counts (coin, diamond): (0,2) frees coin, (2,1) frees diamond, (1,1) rolls,
    /// and (2,2) frees none.
    /// </summary>
    public void JudgeFreeADLottery()
    {
        if (!IsToday())
        {
            // On a new day every counter is cleared and today is stored, so later calls skip this
            // block.
            WatchTimeforLottery = 0;
            CoinLotteryCount = 0;
            diamondLotteryCount = 0;
            isShowFreeAd = false;
            UPlayerUtils.Save("lastTimeLoginLottery", DateTime.Today.ToString(CultureInfo.InvariantCulture));
            Debug.Log("not today!");
        }
        Debug.Log("WatchTimeforLottery:" + WatchTimeforLottery);
        if (WatchTimeforLottery < maxWatchTime)
        {
            if (CoinLotteryCount < maxCoinWatchTime && diamondLotteryCount >= maxDiamondWatchTime)
            {
                UPlayerUtils.Save("isFreeADCoinLottery", 1);
                UPlayerUtils.Save("isFreeADDiamondLottery", 0);
            }
            else if (diamondLotteryCount < maxDiamondWatchTime && CoinLotteryCount >= maxCoinWatchTime)
            {
                UPlayerUtils.Save("isFreeADCoinLottery", 0);
                UPlayerUtils.Save("isFreeADDiamondLottery", 1);
            }
            //两个都没有看够
            else if (CoinLotteryCount < maxCoinWatchTime && diamondLotteryCount < maxDiamondWatchTime)
            {
                // Random.Range with int arguments excludes the maximum, so choice is 0 or 1 with
                // equal odds. The roll repeats on every call, so the free side can change between
                // draws.
                int choice = UnityEngine.Random.Range(0, 2);
                Debug.Log("随机数：" + choice);
                if (choice == 0)
                {
                    UPlayerUtils.Save("isFreeADCoinLottery", 1);
                    UPlayerUtils.Save("isFreeADDiamondLottery", 0);
                }
                else if (choice == 1)
                {
                    UPlayerUtils.Save("isFreeADCoinLottery", 0);
                    UPlayerUtils.Save("isFreeADDiamondLottery", 1);
                }
            }
            else
            {
                UPlayerUtils.Save("isFreeADCoinLottery", 0);
                UPlayerUtils.Save("isFreeADDiamondLottery", 0);
            }
            Debug.Log("isFreeADCoinLottery:" + UPlayerUtils.GetInt("isFreeADCoinLottery", 0) + " isFreeADCoinLottery:" + UPlayerUtils.GetInt("isFreeADDiamondLottery", 0));
        }
        else
        {
            // The daily total has been reached: neither draw is free until the day changes.
            UPlayerUtils.Save("isFreeADCoinLottery", 0);
            UPlayerUtils.Save("isFreeADDiamondLottery", 0);
        }
    }
    #endregion

    #endregion

    #region 打开关闭商店按钮

    #region 贩卖店数据更新
    public void RefeshStoreItem()
    {
        dimonText.text = DataManager.getCount((int)ItemIDCustom.Diamond).ToString();
        coinText.text = DataManager.getCount((int)ItemIDCustom.Coin).ToString();
        // HeroicShardText shows the count of item id 4, taken as a raw number.
        HeroicShardText.text = DataManager.getCount(4).ToString();
        integralText.text = DataManager.getCount((int)ItemIDCustom.BonusCoin).ToString();
    }
    #endregion
    #endregion



    #region 页面操作

    /// <summary>
    /// pageId is not read. RoleUI's coroutine is started by name, so the string must match a
    /// coroutine method on RoleUI.
    /// </summary>
    public static void Show(int pageId = 2, CallBack_Void_B _callBack = null)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        if (RoleUI.Instance)
            RoleUI.Instance.StartCoroutine("UIOutAnimation");
        Instance.ShowAnim("PopupOpen");
        Instance.RoleMoveOut();
        Instance.callBack = _callBack;
    }

    void RoleMoveOut()
    {
    }

    void ShowAnim(string trigger)
    {
        GetComponent<Animator>().SetTrigger(trigger);
    }

    #region 测试按钮
    public Text dimonText;
    public Text coinText;
    public Text HeroicShardText;
    public Text integralText;

    #endregion

    public void OnClickStoreBtn()
    {
        ShopUI.Show();
    }
    #region 改动部分
    /// <summary>
    /// Goes through RoleUI's role button when RoleUI exists, and then closes this panel.
    /// </summary>
    public void OnClickGotoUpgrade()
    {
        if (RoleUI.Instance)
            RoleUI.Instance.OnClickRoleBtn();
        else
        {
            OnCloseBtnClick();
        }
        OnCloseBtnClick();
    }
    #endregion

    /// <summary>
    /// The callback is cleared after its call, so a later close does not invoke it again.
    /// </summary>
    public void OnCloseBtnClick()
    {
        if (callBack != null)
        {
            callBack(false);
            callBack = null;
        }
        Popup popup = GetComponent<Popup>();
        if (popup)
        {
            popup.Close();
        }
    }

    #endregion
    #region 初始化与生命周期
    public override void _Awake()
    {
        base._Awake();
        Instance = this;
        // Until the first enable, the back action closes directly; _OnEnable swaps in OnClose,
        // which also restores RoleUI.
        specialBackFunction = OnCloseBtnClick;
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        specialBackFunction = OnClose;
        // The listener is registered before the first refresh, so balance changes after it are
        // caught as well.
        DataManager.addListener(listener);
        RefeshStoreItem();

        GameHelper.ShowDomobAd(TypeVideoAD.LotteryUIOpenAD);
        Popup popup = GetComponent<Popup>();
        if (popup)
        {
            popup.Open(true);
        }
        // The free draw is decided before RefreshPriceUI, which only reads the flags.
        JudgeFreeADLottery();
        RefreshPriceUI();
        UPlayerUtils.Save("isFirstShowLotteryUI", 1);

    }

    public override void _OnDisable()
    {
        
        base._OnDisable();
        // Removing the listener stops DataManager changes from refreshing the labels of a disabled
        // panel.
        DataManager.removeListener(listener);
        HidePanelSelf();
    }

    /// <summary>
    /// Plays the close animation, refreshes RoleUI's lottery display, closes the popup, and
    /// restarts RoleUI's entry coroutine by its exact name, UIInAnimtion.
    /// </summary>
    public void OnClose()
    {
        ShowAnim("PopupClose");
        if (RoleUI.Instance != null)
        {
            RoleUI.Instance.RefeshLotteryPot();
        }
        OnCloseBtnClick();
        if (RoleUI.Instance)
        {
            RoleUI.Instance.StartCoroutine("UIInAnimtion");
            RoleUI.Instance.ShowTaskSpeak();
        }
    }

    #endregion


    /// <summary>
    /// When the free flag is set, the draw costs a rewarded video; otherwise item 303 is charged
    /// through dealPay. Both success paths re-run JudgeFreeADLottery, open LotteryBonusPanelUI as
    /// type 1, hold its input lock and start the box animation.
    /// </summary>
    public void OnClickLotteryOnceByCoin()
    {
        MonoBehaviour.print("开始金币单抽");

        if (UPlayerUtils.GetInt("isFreeADCoinLottery", 0) == 1)
        {
            TypeVideoAD tv = TypeVideoAD.LOTTERYFREECOIN;
            CallBack_Void_B _call = (success) =>
            {
                if (success)
                {
                    // Counting before JudgeFreeADLottery lets the new totals choose the next free
                    // side: coin 1 becomes 2, and with diamond at 0, diamond becomes the free
                    // draw.
                    WatchTimeforLottery += 1;
                    CoinLotteryCount += 1;
                    JudgeFreeADLottery();
                    RefreshPriceUI();
                    LotteryBonusPanelUI.Show(1);
                    LotteryBonusPanelUI.Instance.isAnima = false;
                    LotteryBonusPanelUI.Instance.PlayAginAnima();
                    Debug.Log("看广告购买成功！");
                }
                else
                {
                    // A false result grants nothing and only feeds the failure counter.
                    PlayADFailed();
                    RefreshPriceUI();
                }
            };
            GameHelper.PlayVideoAD(tv, _call);
        }
        else
        {
            UDataItem dataitem = DataManagerItem.getDataByID(coinOnceLottery);
            DataManager.dealPay(dataitem, UDealPayReason.useItem, (IsConfirm) =>
            {

                if (IsConfirm)
                {
                    JudgeFreeADLottery();
                    RefreshPriceUI();
                    LotteryBonusPanelUI.Show(1);
                    LotteryBonusPanelUI.Instance.isAnima = false;
                    LotteryBonusPanelUI.Instance.PlayAginAnima();
                    Debug.Log("金币购买成功！");

                }
            }, PagesId.抽奖界面, 1);
        }
        // Runs straight after the video or payment is started, independent of their callbacks.
        RefreshPriceUI();
    }
    /// <summary>
    /// Same flow as the coin draw, with the diamond counter, item 304 and LotteryBonusPanelUI type
    /// 2.
    /// </summary>
    public void OnClickLotteryOnceByDiamond()
    {
        Debug.Log("钻石单抽！");

        if (UPlayerUtils.GetInt("isFreeADDiamondLottery", 0) == 1)

        {
            TypeVideoAD tv = TypeVideoAD.LOTTERYFREECOIN;
            CallBack_Void_B _call = (success) =>
            {
                if (success)
                {
                    WatchTimeforLottery += 1;
                    diamondLotteryCount += 1;
                    JudgeFreeADLottery();
                    RefreshPriceUI();
                    LotteryBonusPanelUI.Show(2);
                    LotteryBonusPanelUI.Instance.isAnima = false;
                    LotteryBonusPanelUI.Instance.PlayAginAnima();
                    Debug.Log("看广告购买成功！");
                }
                else
                {
                    PlayADFailed();
                    RefreshPriceUI();
                }
            };
            GameHelper.PlayVideoAD(tv, _call);
        }
        else
        {
            UDataItem dataitem = DataManagerItem.getDataByID(diamondOnceLottery);
            DataManager.dealPay(dataitem, UDealPayReason.useItem, (IsConfirm) =>
            {

                if (IsConfirm)
                {
                    JudgeFreeADLottery();
                    RefreshPriceUI();
                    LotteryBonusPanelUI.Show(2);
                    LotteryBonusPanelUI.Instance.isAnima = false;
                    LotteryBonusPanelUI.Instance.PlayAginAnima();
                    Debug.Log("购买成功！");

                }
            }, PagesId.抽奖界面, 1);
        }
        RefreshPriceUI();
    }
    /// <summary>
    /// The six-reward draw is paid with item 305 in every case and leaves the free flags and daily
    /// counters untouched.
    /// </summary>
    public void OnClickTenLottery()
    {
        UDataItem dataitem = DataManagerItem.getDataByID(diamondSixLottery);
        DataManager.dealPay(dataitem, UDealPayReason.useItem, (IsConfirm) =>
        {

            if (IsConfirm)
            {
                LotteryBonusPanelUI.Show(3);
                LotteryBonusPanelUI.Instance.isAnima = false;
                LotteryBonusPanelUI.Instance.PlayAginAnima();
                Debug.Log("购买成功！");
            }
        }, PagesId.抽奖界面, 1);
    }

    /// <summary>
    /// Counts failed videos across calls; the third failure clears both free flags and restarts the
    /// count at 0. The flags come back at the next JudgeFreeADLottery, which runs when the panel is
    /// enabled or a single draw succeeds.
    /// </summary>
    public static void PlayADFailed()
    {
        int failCount = UPlayerUtils.GetInt("LotteryUIFAILTIME", 0);
        UPlayerUtils.Save("LotteryUIFAILTIME", ++failCount);
        if (failCount >= 3)
        {
            UPlayerUtils.Save("isFreeADCoinLottery", 0);
            UPlayerUtils.Save("isFreeADDiamondLottery", 0);
            UPlayerUtils.Save("LotteryUIFAILTIME", 0);
        }
    }
}
