/*
 * Panel that grants a tiered bundle after a rewarded video. The tier comes from TodayBoxCount,
 * whose key joins the local short date with a suffix, so it reads 0 on a new day. Refresh clamps
 * it into rewardConfig's rows and shows the amounts. On success callback_video grants
 * rewardConfig[tier, i] of rewardIds[i], uses one Box item and closes the panel.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BoxVideoUI : UPanelBase<BoxVideoUI>
{
    public const string c_name = "BoxVideoUI";

    /// <summary>
    /// Rows are tiers; columns line up with rewardIds and countArry by index, and the tip text
    /// reads columns 0, 1 and 2 in that order.
    /// </summary>
    public int[,] rewardConfig = new int[,] { { 15, 5000, 15 }, { 10, 5000, 15 }, { 5, 4000, 10 }, { 5, 3000, 5 }, { 5, 3000, 5 } };

    public int[] rewardIds;

    public Text[] countArry;


    private int rewardIndex = 0;

    int TodayBoxCount
    {
        set
        {
            // The date string follows the current culture, and each day gets its own key with a
            // default of 0.
            UPlayerUtils.Save(DateTime.Now.ToShortDateString() + "TodayBoxCount", value);
        }
        get
        {
            return UPlayerUtils.GetInt(DateTime.Now.ToShortDateString() + "TodayBoxCount", 0);
        }
    }

    public static void Show() {
        USingletonMono<UPanelManager>.Instance.OpenPanel(BoxVideoUI.c_name);
        BoxVideoUI.Instance.Refresh();
        BoxVideoUI.Instance.transform.setLocalZ(-3000);

    }

    public override void _OnEnable()
    {
        base._OnEnable();
        base.specialBackFunction = new UnityAction(this.OnClose);

        var popUi = this.GetComponent<Popup>();
        if (popUi) popUi.Open(true);
    }


	void Refresh()
	{
        // Tier is the count minus one, clamped to the rows: counts 0 and 1 both use row 0, and a
        // count of 7 uses the last row, 4.
        rewardIndex = TodayBoxCount - 1;
        if (rewardIndex < 0) rewardIndex = 0;
        if (rewardIndex >= rewardConfig.GetLength(0)) rewardIndex = rewardConfig.GetLength(0) - 1;

        for (int i = 0; i < countArry.Length; i++)
        {
            countArry[i].text = "X" + rewardConfig[rewardIndex, i].ToString();
        }
    }

	public void OnClickVideo()
	{
        // Nothing is granted here; the grant happens only in callback_video.
        GameHelper.PlayVideoAD(TypeVideoAD.PickMore, new CallBack_Void_B(callback_video));
	}

	public void callback_video(bool isResult)
	{
		// On false nothing is granted and the panel stays open.
		if (isResult == true)
		{
            for (int i = 0; i < rewardIds.Length; i++)
            {
                DataManager.addCount(rewardIds[i], rewardConfig[rewardIndex, i]);
            }

            USingletonMono<UPanelManager>.Instance.ShowTips("Congratulations you get "+ rewardConfig[rewardIndex, 0] + " derFrag,  "+ rewardConfig[rewardIndex, 1] + " coin,  " + rewardConfig[rewardIndex, 2] + "  diamond");
            // One Box item is used for each successful video.
            DataManager.useCount((int)ItemIDCustom.Box, 1);

            OnClose();
            ModelShow.Instance.HideADBox();
		}



	}



	public void OnClose()
	{
		var popUi = this.GetComponent<Popup>();
		if (popUi) popUi.RunPopupDestroyImme();
		this.HidePanelSelf();
	}



}


///奖励信息
public class BoxVideoReward
{
    public int[] rewardCount;
}
