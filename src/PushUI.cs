/*
 * Runs the death popup that offers a revive when a run ends. Show opens the panel by name, then
 * init hides the in-game HUD on resurrect pages, chooses which revive buttons appear, fills the
 * score-gap tip and rebuilds the role model. Reviving goes through PayResurrection (the first
 * revive is free, later ones spend item 1 or buy more through the pay SDK) or through a rewarded
 * video. Either way it ends in Resurrection, which resumes play and raises the static counter that
 * GetResurrectCost reads. Closing without reviving opens the game result panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushUI : UPanelBase<PushUI>
{
    public const string c_name = "PushUI";

    [HowinInspectorLabel("复活的基础价格（每次翻倍）")]
    public int basePrice = 10;

    [HowinInspectorLabel("复活价格封顶值")]
    public int maxPrice = 20;

    public GameObject normalBg;

    public GameObject iosBg;

    /// <summary>
    /// Video revive button group, shown by InitPanel only when its conditions allow.
    /// </summary>
    public GameObject iosResObj;

    public GameObject normalResBtn;

    public Text tipText;

    public Transform roleTrans;

    private int m_roleId;

    private PushPageType m_pageType;

    private PushType m_type;

    private IPayData m_payData;

    private bool m_isPayDialog;

    private int m_endlessType;

    public static PushUI instance
    {
        get
        {
            return Instance;
        }
    }

    private bool m_isRole
    {
        get
        {
            return true;
        }
    }

    private static UDataLevelConfig s_levelMessage
    {
        get
        {
            return ModelLevelManager.instance.getModelLevelMessage();
        }
    }

    private static bool isFreeResurrect
    {
        get
        {
            bool b = LTUIInterface.instance.CanFreeResurrect();
            return b;
        }
    }

    private static bool isFirstResurrect
    {
        get
        {
            return LTUIInterface.instance.isFirstFreeResurrect();
        }
    }

    /// <summary>
    /// Opens the panel first, then initialises it through the static instance and plays the death
    /// sound.
    /// </summary>
    public static void Show(PushPageType pageType, PushType type, int itemID, bool isWin = false, int depth = -1)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        instance.init(pageType, type, itemID, isWin);
        MusicManager.instance.PlayDie();

    }

    private void init(PushPageType pageType, PushType type, int itemID, bool isWin = false, bool isPayDialog = false)
    {
        m_pageType = pageType;
        m_isPayDialog = isPayDialog;
        // m_roleId must be set here before ShowModel builds the model path from it.
        m_roleId = UGameDataManager.getVali(GameData.Role_Id);

        initGameRunUI();
        InitPanel();
        InitTipText();
        ShowModel();
    }
    
    private void InitTipText()
    {
        RankInfo lastNPC = LocalRankManager.instance.GetLastNPC();
        // Points earned so far in the run, excluding picked-up score.
        int scoreGap = (int)DynamicData.RunScore - GameData.curGamePickScore;

        // Example: RunScore 1200 and pick score 200 give a gap of 1000; an NPC with 1150 shows
        // "Only 150 points", while an NPC below 1000 or no NPC hides the tip.
        if (lastNPC == null || lastNPC.score < scoreGap)
        {
            tipText.gameObject.SetActive(false);
        }
        else
        {
            tipText.gameObject.SetActive(true);
            tipText.text = "Only " + (lastNPC.score - scoreGap) + " points from the " + lastNPC.randkId + "th player.";
        }
    }

    public void InitPanel()
    {
        // Tutorial guides come first: guide 6 leads to the upgrade button until the otherBanner
        // flag is set, then guide 9 leads to the revive button until the first revive has been
        // used.
        if (UPlayerUtils.GetInt("otherBanner", 0) == 0)
        {
            UIGuide.Show(6, OnClickUpgradeBtn);
        }
        else if (UPlayerUtils.GetInt("firstTimeResurrect", 0) == 0)
        {
            UIGuide.Show(9, OnClickContinue);
        }

        // Hides the video revive after three video revives, before the free first revive has
        // happened, or when offline.
        if (freeResCount >= 3 || UPlayerUtils.GetInt("firstTimeResurrect", 0) == 0 || !USDKUtils.UCommon.IsHaveInternet)

        {
            iosResObj.SetActive(false);
            normalResBtn.SetActive(true);
        }
        else
        {
            iosResObj.SetActive(true);
            normalResBtn.SetActive(false);
        }
    }

    private void initGameRunUI()
    {
        if (m_pageType == PushPageType.Resurrect)
        {
            GameRunUI.Instance.setVisibleForGame(false);
        }
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        // The price is recomputed on every enable because the static counters change between
        // openings.
        RefeshResurrectionPrice();
        // The back key closes the panel only once a guide flag is set, so it cannot skip the
        // tutorial guides.
        if (UPlayerUtils.GetInt("otherBanner", 0) != 0 || UPlayerUtils.GetInt("firstTimeResurrect", 0) != 0)
        {
            specialBackFunction = OnClose;
        }

        Popup popup = GetComponent<Popup>();
        if (popup)
            popup.Open(true);
    }

    public void OnDisable()
    {
        // Clears the back handler so it cannot call OnClose on a hidden panel.
        specialBackFunction = null;
        HidePanelSelf();
    }

    public void OnClickUpgradeBtn()
    {
        Popup popup = GetComponent<Popup>();
        // Closes the popup at once so it does not remain under the role select panel.
        if (popup)
            popup.RunPopupDestroyImme();
        
        HidePanelSelf();
        RoleSelectUI.Show(true, 2);
    }

    public void OnClickContinue()
    {
        GameHelper.sendLogButton("死亡复活界面", "复活按钮");
        // Only resurrect pages charge; other page types just close.
        if (m_pageType == PushPageType.Resurrect)
        {
            int price = GetResurrectCost();
			PayResurrection(price);
        }
        else
        {
            OnClose();
        }
    }

    private int GetResurrectCost()
    {
        // Example with basePrice 10 and maxPrice 20: times 1 and no video revives gives 10, times
        // 3 gives 30, clamped to 20; more video revives than times gives a negative value, clamped
        // to 10.
        int price = (resurrectionTimes - freeResCount) * basePrice;
        return Mathf.Clamp(price, basePrice, maxPrice);
    }
    public void RefeshResurrectionPrice()
    {
        // Before the free first revive, the price and icon are hidden and the button shows the
        // free label.
        if (UPlayerUtils.GetInt("firstTimeResurrect", 0) == 0)
        {
            resurrectPriceText.gameObject.SetActive(false);
            resurrectionImg.gameObject.SetActive(false);
            btnText.text = ULanguageManager.GetString("免费复活");
        }
        else
        {
            if (resurrectionTimes == 0)
            {
                // Resets a zero count to one so the shown price starts at the first paid step.
                resurrectionTimes = 1;
            }
            resurrectPriceText.gameObject.SetActive(true);
            resurrectionImg.gameObject.SetActive(true);
            resurrectPriceText.text = GetResurrectCost().ToString();
            btnText.text = ULanguageManager.GetString("复活");
        }
    }

    private void ShowModel()
    {
        for (int i = 0; i < roleTrans.childCount; ++i)
        {
            // Removes any model left from an earlier opening.
            Destroy(roleTrans.GetChild(i).gameObject);
        }
        // Role ids start at 1000, so role 1000 loads Player_1_UI.
        GameObject mod = Resources.Load("Players/Model/UI/Player_" + (m_roleId - 1000 + 1) + "_UI") as GameObject;
        // Layer 5 is Unity's UI layer; setting it on the prefab makes the instantiated copy
        // inherit it.
        HowinMonoUtil.SetLayer(mod, 5);

        GameObject go = Instantiate(mod);
        go.transform.SetParent(roleTrans);
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localPosition = Vector3.zero;

        int roleIndex = m_roleId - 1000 + 1;
        go.GetComponent<Animator>().runtimeAnimatorController =
            Resources.Load("AnimatorController/UI" + "/Player_gameResult_" + roleIndex) as RuntimeAnimatorController;
    }

    public static int resurrectionTimes = 1;
    public static int freeResCount = 0;
    public Text resurrectPriceText;
    public Image resurrectionImg;
    public Text btnText;
    public void PayResurrection(int useCount)
    {
        if (UPlayerUtils.GetInt("firstTimeResurrect", 0) == 0)
        {
            Resurrection();
            UPlayerUtils.Save("firstTimeResurrect", 1);
        }
        else
        {
            // Buys 150 when the shortfall is at least 70, otherwise 70; for example, a cost of 20
            // with 5 owned is a shortfall of 15, so 70 are bought.
            int buyCount = useCount - DataManager.getCount(DataManagerItem.getDataByID(1)) >= 70 ? 150 : 70;
            if (DataManager.getCount(DataManagerItem.getDataByID(1)) < useCount)
            {
                // Not enough of item 1: start a purchase, and callback_dealPay revives on success.
                UPayItem payItem = USDKUtils.UPay.GetPayConfigItem(1, buyCount, UDealPayReason.Resurrect, false);
                USDKUtils.UPay.Buy(payItem, 1, buyCount, 1, true, callback_dealPay, true);
            }
            else
            {
                DataManager.useCount(DataManagerItem.getDataByID(1), useCount);
                Resurrection();
            }
        }
    }

    /// <summary>
    /// Only DEAL_DATA_SYSTEM counts as success; any other code is logged and the player stays on
    /// the panel.
    /// </summary>
    private static void callback_dealPay(UPayResult reason, int itemID, int itemCount)
    {
        if (reason.code == UPayResultCode.DEAL_DATA_SYSTEM)
        {
            // The callback is static, so it reaches the panel through its singleton.
            UPanelBase<PushUI>.Instance.Resurrection();
            Debug.LogError("复活成功");
        }
        else
        {
            Debug.LogError("计费失败代码:" +
                reason.code + " 信息:" +
                reason.message +
                " id:" + itemID + " param:" + itemCount);
        }
    }

    public void OnClickResurrectionIOS()
    {
        GameHelper.PlayVideoAD(TypeVideoAD.Resurrect, (isOK) =>
        {
            if (isOK)
            {
                // Each video revive lowers later paid prices in GetResurrectCost and counts toward
                // the limit of three in InitPanel.
                freeResCount++;
                USingletonMono<UPanelManager>.Instance.ShowTips("Resurrection！");
                Resurrection();
            }
        });
    }

    public void Resurrection()
    {
        // Persisted running total of all revives.
        UPlayerUtils.Save("KaiJiaResurrection", UPlayerUtils.GetInt("KaiJiaResurrection", 0) + 1);
        HidePanelSelf(true);
        // Tells the game to resume the run from the death point.
        LTUIInterface.instance.mInf.Resurrection();
        // Raised after every revive but the free first one, so the next paid price rises.
        if (UPlayerUtils.GetInt("firstTimeResurrect", 0) != 0)
            resurrectionTimes++;

        Popup popup = GetComponent<Popup>();
        if (popup)
            popup.RunPopupDestroyImme();

        // Restores the HUD that initGameRunUI hid.
        GameRunUI.Instance.setVisibleForGame(true);
    }

    public void OnClose()
    {
        HidePanelSelf(true);
        // Ends the run by opening the result panel.
        UIGameResult.Show(null);

        Popup popup = GetComponent<Popup>();
        if (popup)
            popup.RunPopupDestroyImme();
    }

    public static void Hide(bool destroy = false)
    {
        HowinLog.Log("Hide PushUI");
        instance.HidePanelSelf();
    }
}
