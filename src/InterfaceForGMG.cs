using UnityEngine;
using GMGSDK;
using System.Collections.Generic;

/// <summary>
/// SDK的回调
/// </summary>
public class InterfaceForGMG : SDKCallback
{
	/// <summary>
	/// Always reports level 1 whether isMax is true or false.
	/// </summary>
	int SDKCallback.GetGameLevel (bool isMax)
	{
		return 1;
	}

	int SDKCallback.GetMaxScore ()
	{
		return UPlayerUtils.GetInt("HIGHSCORE",0);
	}

	string SDKCallback.GetUserData ()
	{
		return null;
	}

	/// 游戏执行WEB语句
	///data: url地址
	/// 30009,//cpa弹顶底广告
	/// 30007,//cps截屏广告分享
	/// 30001,//启动页赞助广告
	void SDKCallback.JumpPage(string data)
	{

	}

	/// 智能运营服务器主动告诉游戏须发放的物品，如关注送礼包或活动道具 
	///data:需要服务器数据中包含AllSystem的值，若AllSystem = true，服务器数据全部发放,物品信息在Event_SDK_OnGotServerData类中获取
	void SDKCallback.OnGotServerData(string data, List<GRewardItem> items)
	{
	}

	//邮件通知
	void SDKCallback.OnMailCountChanged(int count)
	{
	}

	/// <summary>
	/// 游戏显示Tips
	/// </summary>
	/// <param name="tip">提示文字</param>
	void SDKCallback.ShowTips(string tip){
		// Needs the UPanelManager singleton to be available when the SDK calls back.
		USingletonMono<UPanelManager>.Instance.ShowTips(tip);
	}

	///  游戏UI横竖屏自适应
	/// modeId: 1横屏  2竖屏
	void SDKCallback.UseUIMode(int modeId)
	{
	}
}
