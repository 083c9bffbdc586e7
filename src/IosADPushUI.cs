/*
 * Offers a rewarded video; when the video reports success, grants the video reward and saves 3
 * under a key built from today's year and day of year.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class IosADPushUI : UPanelBase<IosADPushUI>
{
	public const string c_name = "IosADPushUI";

	public static void Show()
	{
		USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
	}

	public override void _OnEnable()
	{
		base._OnEnable();
	}

	public void OnVideoClick()
	{
		GameHelper.PlayVideoAD(TypeVideoAD.LevelAD2,CloseADHandle);
	}

	void CloseADHandle(bool isOK)
	{
		if(isOK)
		{
			GameHelper.AddVideoReward ();
			UPlayerUtils.Save("PushADDay" + System.DateTime.Today.Year + System.DateTime.Today.DayOfYear,3);
		}
	}

	public void OnClose()
	{
		HidePanelSelf();
	}
}
