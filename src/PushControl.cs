/*
 * Holds inspector-set integer switches for button presentation and exposes them through a
 * singleton that persists across scenes. Each getter except GetAllSwitchValue returns a fixed
 * value when openAllSwitch is 1, and the matching field otherwise. PayButtonConfig reads several
 * of these getters on every refresh.
 */
using UnityEngine;

public class PushControl : MonoBehaviour
{
    public int openAllSwitch = 0;
    public int buttonPayConfig = 0;
    public int buttonBuyQuickUpgrade = 0;
    public int buttonBuyWing = 0;
    public int buttonRMBSmall = 0;
    /// <summary>
    /// 按钮UI
    /// 1是运营第一张UI图
    /// 2是运营的备份UI图20151009备份：
    /// </summary>
    public int ShowBtUI = 0;
    public int PackageBigButton = 0;
    public int isShowEndBuy = 0;
    [HowinInspectorLabel("按钮字号减少值")]
    public int btnFontSize = 0;

    private static PushControl instance;

    public static PushControl Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The last instance to awake becomes Instance. Instance is null until one has awoken, so
    /// readers must run after that.
    /// </summary>
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }

    public int GetAllSwitchValue()
    {
        return openAllSwitch;
    }

    /// <summary>
    /// With openAllSwitch at 1 the getters return: pay config 1, quick upgrade 0, wing 0, RMB small
    /// 1, ShowBtUI 2, package big button 1, show end buy 1.
    /// </summary>
    public int GetButtonPayConfigValue()
    {
        if (openAllSwitch==1)
        {
            return 1;
        }
        return buttonPayConfig; 
    }

    public int GetButtonBuyQuickUpGradeValue()
    {
        if (openAllSwitch == 1)
        {
            return 0;
        }
        return buttonBuyQuickUpgrade;
    }

    public int GetButtonBuyWingValue()
    {
        if (openAllSwitch == 1)
        {
            return 0;
        }
        return buttonBuyWing;
    }

    public int GetbuttonRMBSmallValue()
    {
        if (openAllSwitch == 1)
        {
            return 1;
        }
        return buttonRMBSmall;
    }

    public int GetShowBtUIValue()
    {
        if (openAllSwitch == 1)
        {
            return 2;
        }
        return ShowBtUI;
    }

    public int GetPackageBigButtonValue()
    {
        if (openAllSwitch == 1)
        {
            return 1;
        }
        return PackageBigButton; 
    }

    public int GetIsShowEndBuy()
    {
        if (openAllSwitch==1)
        {
            return 1;
        }
        return isShowEndBuy;
    }
    
}
