using Common;
using static GameHelper;
using GMGSDK;
using Howin;
using UnityEngine;
using UnityEngine.UI;
using UTools;
using System.Collections;
using Data;
using Common.Event;

/// <summary>
/// 主界面
/// </summary>
public class MainUI : UPanelBase<MainUI>
{
    #region const
    public static new string c_name = "MainUI";
    #endregion

    #region public
    public GameObject SetUpGridObj;
    public GameObject MoreGameBtnObj;
    public Image soundImg;
    public Text userId;
    public GameObject inputcodeObj;
    #endregion

    #region override


    /// <summary>
    /// 重写父类Awake
    /// </summary>
    public override void _Awake()
    {
        base._Awake();
        specialBackFunction = OnClose;
    }

    /// <summary>
    /// 显示
    /// </summary>
    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
    }

    public void AddRole()
    {
        var firstRole = DataManagerRole.getDataByID(DataManagerRole.getIDStart());
        if (DataManager.getCount(firstRole) <= 0)
        {
            DataManager.addCount(firstRole);
        }
    }

    /// <summary>
    /// 重写父类OnEnable
    /// </summary>
    public override void _OnEnable()
    {
        base._OnEnable();
        ModelShow.Show(); ;
        ModelShow.Instance.HidePanelSelf(false);
        Init();
        AddRole();

        MusicManager.instance.PlayMenuStart();
        MusicManager.instance.PlayStartBGM();
        USoundManager.Play("UI背景音乐");
		
		ShowDomobAd (TypeVideoAD.Banner); 
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    void Init()
    {
        userId.text = "ID: " + USDKUtils.UUser.UID;
        ImageUtil.SetSprite(soundImg, LTUIInterface.instance.IsMute ? "yinyue2" : "yinyue");

		if (isIOS)
        {
            inputcodeObj.SetActive(GetIntParamNet("iscode", 0) == 1);
        }
        SetVolume();
        PromotionManager.instance.Initialize();

        ULanguageManager.SetLanguage(SystemLanguage.English);
        
        GMGSDK.GMGSDK.SetIsVIP(isVIP);		
    }
    #endregion

    #region private

    public void ShowAdPush()
    {
    }

    /// <summary>
    /// 设置按钮点击
    /// </summary>
    public void OnSetClick()
    {
        SetUpGridObj.SetActive(!SetUpGridObj.activeSelf);
    }

    /// <summary>
    /// 设置音乐点击
    /// </summary>
    public void OnSetMusicClick()
    {
        LTUIInterface.instance.IsMute = !LTUIInterface.instance.IsMute;
        SetVolume();
        ImageUtil.SetSprite(soundImg, LTUIInterface.instance.IsMute ? "yinyue2" : "yinyue");
    }

    /// <summary>
    /// 设置声音
    /// </summary>
    private void SetVolume()
    {
        float value = LTUIInterface.instance.IsMute ? 0 : 1;
        USoundManager.SetVolume("UI", value);
        USoundManager.SetVolume("FX", value);
        USoundManager.SetVolume("Music", value);
    }

    /// <summary>
    /// 帮助
    /// </summary>
    public void OnSetHelpClick()
    {
        UIHelp.Show();
    }

    /// <summary>
    /// 关于
    /// </summary>
    public void OnSetAboutClick()
    {
        AboutUI.Show();
    }
	
	public int isShowEvalute 
	{
		get 
		{
			return UPlayerUtils.GetInt("isShowEvalute", 0);
		}
		set
		{
			UPlayerUtils.Save("isShowEvalute", value);
		}
	}


    /// <summary>
    /// 更多游戏
    /// </summary>
    public void OnSetMoreGameClick()
    {
        if (USDKUtils.UCommon.HaveMoreGame)
        {
            USDKUtils.UCommon.StartMoreGame();
        }
    }

    /// <summary>
    /// 调起输入兑换码的界面
    /// </summary>
    public void OnInputCodeClick()
    {
        UIInputCode.Show();
    }

    /// <summary>
    /// 客服
    /// </summary>
    public void OnKeFuClick()
    {
        USDKUtils.UCommon.OpenKefu();
    }

    /// <summary>
    /// 活动
    /// </summary>
    public void OnActivityClick()
    {
        USDKUtils.UCommon.ShowActivityPage(true);
    }
    
    /// <summary>
    /// 特权点击
    /// </summary>
    public void OnVipClick()
    {
    }

    /// <summary>
    /// 开始游戏点击
    /// </summary>
    public void OnStartGameClick()
    {
        isShowEvalute = 0;
        ModelShow.Show();
        RoleUI.Show(true, 2);        
        ShowAdPush();
        HidePanelSelf(false);

		MusicManager.instance.StopBGM();
        MusicManager.instance.PlayMenuBGM();
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void OnClose()
    {
        GMGSDK.GMGSDK.ExitGame();
    }

    public void StartInitOperator()
    {
        StartCoroutine(InitOperator());
    }

    IEnumerator InitOperator()
    {
        yield return new WaitForSeconds(3);

        if (USDKUtils.UCommon.IsHaveInternet)
        {
            USDKUtils.UCommon.InitOperator();
        }
    }


   
#endregion

    [HowinInspectorLabel("是否联网")]
    public bool isNeedBreakNet = false;
#if UNITY_IOS
    public void OnClickRestore()
    {
        IOSRestore(callback_restore);
    }

    void callback_restore(bool result, int chargeID, string productIdentifier)
    {
        print("恢复结果：" + result);
        if (result)
        {
            if (IOSproductIdentifier(TypeIOSPayIdentifier.VIP, productIdentifier)) 
            {
                USingletonMono<UPanelManager>.Instance.ShowTips("Congratulations you got VIP");
                DataManager.addCount(DataManager.getDataByID(5001));
                print("添加一个VIP");
                GMGSDK.GMGSDK.SetIsVIP(isVIP);
                print("vip: " + isVIP);
    
            }
        }
    }
#endif

    #region manager

    void getPackgeByID(int id)
    {
    }
    #endregion
}
