/*
 * A confirmation dialog with two modes: a purchase mode that shows item name, price and currency
 * unit, and a tip mode that shows one message and one button text. Both Show overloads open the
 * panel through the panel manager, set its local Z to -2500 and fill it. Both modes keep a
 * callback, which receives true from OK and false from close. Hide closes the panel by name
 * through the same manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwiceConfirmUI : UPanelBase<TwiceConfirmUI>
{
    public const string c_name = "TwiceConfirmUI";

    [HowinInspectorLabel("购买文本")]
    public Text m_labelBuyText;

    [HowinInspectorLabel("确认按钮文本")]
    public Text m_labelOKText;

    [HowinInspectorLabel("取消按钮文本")]
    public Text m_labelCancelText;

    [HowinInspectorLabel("购买单位文本")]
    public Text m_labelBuyUnitText;

    [HowinInspectorLabel("购买Item名称文本")]
    public Text m_labelNameText;

    [HowinInspectorLabel("价格数量文本")]
    public Text m_labelPriceNumText;

    CallBack_Void_B m_callback;
    UPayItem m_payItem;

    public GameObject buyObj;
    public GameObject tipObj;
    public Text tipText;



    /// <summary>
    /// The pay item must not be null, because RefeshText reads its prices.
    /// </summary>
    public static void Show(UPayItem payItem, string BuyString, string nameString, string OkBtnString, string cancelBtnString, CallBack_Void_B callback)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.Init(payItem, BuyString, nameString, OkBtnString, cancelBtnString, callback);
        Instance.transform.setLocalZ(-2500);
    }

    public static void Show(string tipContent, string btnContent, CallBack_Void_B callback)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.transform.setLocalZ(-2500);
        Instance.RefreshTip(tipContent, btnContent, callback);
    }



    public void Init(UPayItem payItem, string BuyString, string nameString, string OkBtnString, string cancelBtnString, CallBack_Void_B callback)
    {
        m_payItem = payItem;
        m_callback = callback;
        buyObj.SetActive(true);
        tipObj.SetActive(false);
        RefeshText(BuyString, nameString, OkBtnString, cancelBtnString);

    }

    /// <summary>
    /// Picks the first positive price in the order coin, diamond, RMB. For example, coin 0 and
    /// diamond 20 shows "diamond" and 20. If no price is positive, the unit and price labels keep
    /// their earlier text.
    /// </summary>
    void RefeshText(string BuyString, string nameString, string OkBtnString, string cancelBtnString)
    {
        m_labelBuyText.text = BuyString;
        m_labelNameText.text = nameString;
        m_labelOKText.text = OkBtnString;
        m_labelCancelText.text = cancelBtnString;

        if (m_payItem.priceInCoin > 0)
        {
            m_labelBuyUnitText.text = "coin";
            m_labelPriceNumText.text = m_payItem.priceInCoin.ToString();
        }
        else if (m_payItem.priceInDiamond > 0)
        {
            m_labelBuyUnitText.text = "diamond";
            m_labelPriceNumText.text = m_payItem.priceInDiamond.ToString();
        }
        else if (m_payItem.priceInRMB > 0)
        {
            m_labelBuyUnitText.text = "元";
            m_labelPriceNumText.text = m_payItem.priceInRMB.ToString();
        }
    }

    /// <summary>
    /// Hides the purchase block and reuses the OK label for the button text. m_payItem is left as
    /// it was.
    /// </summary>
    void RefreshTip(string tipContent, string btnContent, CallBack_Void_B callback)
    {
        m_callback = callback;
        buyObj.SetActive(false);
        tipObj.SetActive(true);
        tipText.text = tipContent;
        m_labelOKText.text = btnContent;
    }

    /// <summary>
    /// Neither button handler hides the panel; that is left to the callback. With a null callback,
    /// the click does nothing.
    /// </summary>
    public void OnClose()
    {
        if (m_callback != null)
        {
            m_callback(false);
        }
    }

    public void OnClickOK()
    {
        if (m_callback != null)
        {
            m_callback(true);
        }
    }


    public static void Hide()
    {
        USingletonMono<UPanelManager>.Instance.HidePanel(c_name);
    }


}
