/*
 * Drives a pay button's labels, currency icons and fragment counter from a UPayItem price record.
 * A caller passes the record, a bool callback and button texts to init, which stores them and
 * calls Refresh. Refresh asks the callback which branch applies, picks one price display in a
 * fixed priority order, and hands the chosen icons and texts to RefreshPay. RefreshPay toggles the
 * child objects and writes the labels, and switchButtonText rewrites the button wording from
 * switches read on every refresh. StoreItemModel is a separate holder for a store entry whose
 * confirm icon is looked up lazily.
 */
using Common.DataCenter;
using UnityEngine;
using UnityEngine.UI;
using Data;

public class PayButtonConfig : MonoBehaviour
{
    const string c_stringMoney = "元";

    [HowinInspectorLabel("按钮上显示文本")]
    public Text m_labelButton;

    [HowinInspectorLabel("人民币Obj")]
    public GameObject m_objectRMB;
    [HowinInspectorLabel("人民币图片")]
    public Image m_spriteRMB;
    [HowinInspectorLabel("人民币价格显示文本")]
    public Text m_labelRMB;
    [HowinInspectorLabel("金币钻石Obj")]
    public GameObject m_objectPay;
    [HowinInspectorLabel("金币钻石图片")]
    public Image m_spritePay;
    [HowinInspectorLabel("金币钻石数量显示文本")]
    public Text m_labelPay;
    public GameObject m_objectNumber;
    public Text m_labelNumber;

    [HowinInspectorLabel("碎片显示Obj")]
    public GameObject m_objectFragment;
    [HowinInspectorLabel("碎片图片")]
    public Image m_spriteFragment;
    [HowinInspectorLabel("碎片数量显示文本")]
    public Text m_labelFragment;
    [HowinInspectorLabel("碎片提示文本")]
    public Text m_labeTip;
    /// <summary>
    /// Refresh consults this on each call: true selects the price display with m_stringPrice, and
    /// false shows only m_stringPriceNot. Refresh does nothing until init has set it.
    /// </summary>
    private CallBack_Bool_V m_callback;
    private UPayItem m_payConfig;
    private string m_stringPrice;
    private string m_stringPriceNot;
    private int m_Level;
    private TypeButtonPay m_type;
    public string m_stringFreeUnlock = "免费解锁";
    public string m_stringFreeReborn = "免费进化";
    public string m_stringFreeQuickReborn = "免费一键进化";
    public string m_stringFreeUpgrade = "免费升级";
    public string m_stringFreeQuickUpgrade = "免费一键升级";
    /// <summary>
    /// Guards a one-time capture of the RMB label's designed font sizes. Later shrinking in
    /// RefreshPay then always starts from those original sizes, not from an already reduced size.
    /// </summary>
    private bool m_isFirstTime = true;
    private int m_IFontRMB = 0;
    private int m_IFontRMBMax = 0;
    static UDataItem _itemCoin;
    /// <summary>
    /// Looked up once on first read and cached for all instances; s_itemDiamond below works the
    /// same way. The price branches of Refresh use its icon.
    /// </summary>
    static UDataItem s_itemCoin
    {
        get
        {
            if (_itemCoin == null)
            {
                _itemCoin = DataManagerItem.getDataByID(2);
            }
            return _itemCoin;
        }
    }

    static UDataItem _itemDiamond;
    static UDataItem s_itemDiamond
    {
        get
        {
            if (_itemDiamond == null)
            {
                _itemDiamond = DataManagerItem.getDataByID(1);
            }
            return _itemDiamond;
        }
    }

    /// <summary>
    /// Read from a network parameter that defaults to 0, not from PushControl's openAllSwitch
    /// field. When it is on, s_isCardCUBuy is forced to false.
    /// </summary>
    public static bool s_isGlobalOpen
    {
        get
        {
            return GameHelper.GetIntParamNet("openAllSwitch",0) == 1;
        }
    }

    /// <summary>
    /// Selects the wording swap in switchButtonText: 1 and 2 each replace a pair of characters, and
    /// any other value leaves the text unchanged. The PushControl-backed properties need
    /// PushControl.Instance to exist, otherwise reading them throws.
    /// </summary>
    public static int s_typeShowSpecialText
    {
        get
        {
            return PushControl.Instance.GetButtonPayConfigValue();
        }
    }

    public static bool s_isRMBSmall
    {
        get
        {
            return PushControl.Instance.GetbuttonRMBSmallValue() == 1;
        }
    }

    /// <summary>
    /// Forced false while the network global switch is on. Otherwise it is true unless the network
    /// parameter buttonBuyCU is set to something other than its default of 1.
    /// </summary>
    public static bool s_isCardCUBuy
    {
        get {
            if (s_isGlobalOpen)
            {
                return false;
            }
            return GameHelper.GetIntParamNet("buttonBuyCU", 1 ) == 1;
        }
    }

    public static bool s_isBuyQuickUpgrade
    {
        get
        {
            return PushControl.Instance.GetButtonBuyQuickUpGradeValue() == 1;
        }
    }

    public static bool s_isBuyWing
    {
        get
        {
            return PushControl.Instance.GetButtonBuyWingValue() == 1;
        }
    }

    /// <summary>
    /// Must run before Refresh can do anything, since Refresh returns early while no callback is
    /// stored. It ends with an immediate Refresh using the new arguments.
    /// </summary>
    public void init(UPayItem payItem, CallBack_Bool_V callbackPrice, string stringPrice, string stringPriceNot = null, TypeButtonPay type = TypeButtonPay.None, int Level = 0)
    {
        m_payConfig = payItem;

        m_callback = callbackPrice;
        m_stringPrice = stringPrice;
        m_stringPriceNot = stringPriceNot;
        m_Level = Level;
        m_type = type;
        // Only the first call samples the RMB label, while its sizes are still the inspector
        // values.
        if (m_isFirstTime)
        {
            m_isFirstTime = false;
            if (m_labelRMB != null)
            {
                m_IFontRMB = m_labelRMB.fontSize;
                m_IFontRMBMax = m_labelRMB.resizeTextMaxSize;
            }
        }
        Refresh();

    }
    /// <summary>
    /// Can be called again after game state changes to redraw the button with the arguments stored
    /// by init.
    /// </summary>
    public void Refresh()
    {
        if (m_callback == null) return;
        if (m_callback())
        {
            // Only the first fragment entry is shown. If the player owns enough, the RMB and
            // coin/diamond displays and the tip are hidden, and the method returns without
            // touching the button text. Otherwise the tip is shown and the normal price chain
            // below still runs.
            if (m_payConfig != null && m_payConfig.priceInFragments != null && m_payConfig.priceInFragments.Count > 0)
            {
                bool unlock = ShowFragPrice(m_payConfig.priceInFragments[0]);
                if (unlock)
                {
                    m_objectRMB.SetActive(false);
                    m_objectPay.SetActive(false);
                    m_labeTip.gameObject.SetActive(false);
                    return;
                }
                m_labeTip.gameObject.SetActive(true);
            }
            else
            {
                if (m_objectFragment)
                {
                    m_objectFragment.SetActive(false);
                }
            }
            
            if (m_payConfig == null)
            {
                RefreshPay("", "", m_stringPrice, "", "");
                return;
            }
            // Price priority is coin, then diamond, then RMB, and only the first positive price is
            // shown. For example, priceInCoin 0 and priceInDiamond 50 give the diamond icon with
            // the text " 50".
            if (m_payConfig.priceInCoin > 0)
            {
                RefreshPay(s_itemCoin.icon, " " + m_payConfig.priceInCoin, m_stringPrice);
                return;
            }
            if (m_payConfig.priceInDiamond > 0)
            {
                RefreshPay(s_itemDiamond.icon, " " + m_payConfig.priceInDiamond, m_stringPrice);
                return;
            }
            if (m_payConfig.priceInRMB > 0)
            {
                RefreshPay("", "", m_stringPrice, null, "$" + m_payConfig.priceInRMB);
                return;
            }

            // Reached only when every price is zero. Known types show their free text, and any
            // other type falls through to a coin icon with "X0".
            switch (m_type)
            {
                case TypeButtonPay.Unlock:

                    RefreshPay("", "", m_stringFreeUnlock, "", "");
                    return;
                case TypeButtonPay.Upgrade:

                    RefreshPay("", "", m_stringFreeUpgrade, "", "");
                    return;
                case TypeButtonPay.Reborn:
                    RefreshPay("", "", m_stringFreeReborn, "", "");
                    return;
                case TypeButtonPay.QuickReborn:
                    RefreshPay("", "", m_stringFreeQuickReborn, "", "");
                    return;
                case TypeButtonPay.QuickUpgrade:
                    RefreshPay("", "", m_stringFreeQuickUpgrade, "", "");
                    return;
            }
            RefreshPay(s_itemCoin.icon, "X0", m_stringPrice);
        }
        else
        {
            // If m_stringPriceNot was left null, RefreshPay hides the whole button.
            RefreshPay("", "", m_stringPriceNot);
        }
    }

    /// <summary>
    /// An empty button text hides the whole GameObject before anything else is updated. Each
    /// display group is shown only when its strings are non-empty, and every optional reference is
    /// null-checked.
    /// </summary>
    void RefreshPay(string payKind, string price, string button, string rmbSprite = "", string rmbPrice = "")
    {
        if (string.IsNullOrEmpty(button))
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        if (m_objectRMB != null)
        {
            m_objectRMB.SetActive(!string.IsNullOrEmpty(rmbPrice));
        }

        if (m_spriteRMB != null)
        {
            GameHelper.SetSpriteCustom(m_spriteRMB, rmbSprite);
        }

        if (m_labelRMB != null)
        {            
            m_labelRMB.text = rmbPrice;
            // Shrinks from the originals captured in init, so repeated refreshes never compound:
            // font 40 and max 48 become 24 and 32. The clamps keep the font size at least 1 and
            // the max size no lower than resizeTextMinSize. The else branch restores the
            // originals.
            if (s_isRMBSmall)
            {
                m_labelRMB.fontSize = Mathf.Max(1, m_IFontRMB - 16);
                m_labelRMB.resizeTextMaxSize = Mathf.Max(m_labelRMB.resizeTextMinSize, m_IFontRMBMax - 16);
            }
            else
            {
                m_labelRMB.resizeTextMaxSize = m_IFontRMBMax;
                m_labelRMB.fontSize = m_IFontRMB;
            }
        }

        if (m_objectPay != null)
        {
            m_objectPay.SetActive(!string.IsNullOrEmpty(payKind) || !string.IsNullOrEmpty(price));
        }
        if (m_spritePay != null)
        {            
            m_spritePay.enabled = !string.IsNullOrEmpty(payKind);
            GameHelper.SetSpriteCustom(m_spritePay, payKind);
        }
        if (m_labelPay != null) m_labelPay.text = price;

        if (m_labelButton != null)
        {
            switchButtonText(m_labelButton, button);
        }
    }

    /// <summary>
    /// Empty text is written straight through. Otherwise a character swap is applied by mode, and
    /// then the buy-prefix checks may overwrite the result. Those checks test and prefix the
    /// original stringText, so a prefix discards any swap made above.
    /// </summary>
    private void switchButtonText(Text txt, string stringText)
    {
        if (string.IsNullOrEmpty(stringText))
        {
            txt.text = stringText;
        }
        else
        {
            string text;
            switch (s_typeShowSpecialText)
            {
                case 1:
                    // Each character is tested separately, so the two need not be adjacent, and
                    // Replace swaps every occurrence.
                    if (stringText.Contains("购") && stringText.Contains("买"))
                    {
                        text = stringText.Replace("购", "领");
                        text = text.Replace("买", "取");
                        txt.text = text;
                    }
                    else
                    {
                        txt.text = stringText;
                    }
                    break;
                case 2:
                    if (stringText.Contains("购") && stringText.Contains("买"))
                    {
                        text = stringText.Replace("购", "解");
                        text = text.Replace("买", "锁");
                        txt.text = text;
                    }
                    else
                    {
                        txt.text = stringText;
                    }
                    break;
                default:
                    txt.text = stringText;
                    break;
            }

            // These checks and the wing check below each assign the same prefixed text, so when
            // several match the result is unchanged.
            if (s_isBuyQuickUpgrade)
            {                
                if(stringText.Contains("一") && stringText.Contains("键") && stringText.Contains("满") && stringText.Contains("级"))
                {
                    txt.text = "购买" + stringText;
                }
                else if(stringText.Contains("一") && stringText.Contains("键") && stringText.Contains("进") && stringText.Contains("化"))
                {
                    txt.text = "购买" + stringText;
                }
                else if (stringText.Contains("超") && stringText.Contains("级") && stringText.Contains("进") && stringText.Contains("化"))
                {
                    txt.text = "购买" + stringText;
                }
            }

            if (s_isBuyWing)
            {
                if (stringText.Contains("觉") && stringText.Contains("醒"))
                {
                    txt.text = "购买" + stringText;
                }
            }
        }
    }

    /// <summary>
    /// Shows the fragment group, writes "owned/required" and returns true when the owned count
    /// meets the requirement. For example, owning 3 of 5 gives "3/5" and false, while owning 5
    /// gives true.
    /// </summary>
    bool ShowFragPrice(UInternalItem item)
    {
        if (m_objectFragment)
        {
            m_objectFragment.SetActive(true);
        }
        
        UDataItem fragment = DataManagerItem.getDataByID(item.itemId);

        ImageUtil.SetSprite(m_spriteFragment, fragment.icon);
        m_labelFragment.text = DataManager.getCount(fragment)+ "/"+item.Count;

        return DataManager.getCount(fragment) >= item.Count;
    }
}

public class StoreItemModel
{
    public bool discounts;
    public string desc;
    public string iconName = "";
    public string price = "";
    public int count = 100;
    public int itemId = 1;
    public bool fish = false;
    public bool isConfirm = false;
    private string _iconConfirm;
    /// <summary>
    /// Fetched from StoreManager on first read and then cached, so a later change to itemId does
    /// not refresh it. A null result is fetched again on the next read.
    /// </summary>
    public string iconConfirm
    {
        get
        {
            if (_iconConfirm == null)
            {
                _iconConfirm = StoreManager.instance.getStoreConfirmByItemID(itemId);
            }
            return _iconConfirm;
        }
    }
}
