/*
 * On click, plays a video ad of m_type, and only when the callback reports success, grants
 * AddVideoReward for 钻石 or AddRdmReward for 随机.
 */
using Howin.Data;
using UnityEngine;
using GMGSDK;
public class IOSVideoHelper : MonoBehaviour
{
	[HowinInspectorLabel("奖励类型")]
	public TypeVideoReward rwdType = TypeVideoReward.钻石;
	public TypeVideoAD m_type;
	public void Awake(){
	}
	public void OnClick()
	{
		HowinLog.Log (("ios广告"+m_type));
		GameHelper.PlayVideoAD (m_type, new CallBack_Void_B (callback_video));
	}

	public void callback_video(bool isResult){
		if (isResult) {
			if (rwdType == TypeVideoReward.钻石)
				GameHelper.AddVideoReward ();
			else if (rwdType == TypeVideoReward.随机) {
				GameHelper.AddRdmReward ();
			}
		}
	}
}
