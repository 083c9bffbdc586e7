/*
 * Clickable box in the scene. A mouse press on its collider runs the Inspector-assigned
 * clickAction, and OnClickVideo opens the video panel. callback_video grants the video reward only
 * when the video succeeded. Click counts are kept in player storage as a running total and as a
 * count for each day.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// IOS 插屏广告箱子 
/// </summary>
public class IosADBox : MonoBehaviour {

	/// <summary>
	/// 点击切换动作
	/// </summary>
	public UnityEvent clickAction;
	/// <summary>
	/// 动画
	/// </summary>
	public GameObject ani;
	
	public void OnMouseDown()
	{
		if (clickAction!=null)
		{
			clickAction.Invoke();
		}
	}

	void OnEnable () 
	{
	}

	public void OnClickVideo()
	{
        BoxVideoUI.Show();
		
	}

	/// <summary>
	/// 视频结果
	/// </summary>
	/// <param name="isResult"></param>
	public void callback_video(bool isResult)
	{
        if (isResult)
        {
            GameHelper.AddVideoReward();
        }
	}

	void AddClickCount()
	{
		TodayClickCount += 1;
		TotalClickCount += 1;
	}

	int TotalClickCount
	{
		get
		{
			return UPlayerUtils.GetInt("PushBoxTotalClickCount", 0);
		}
		set
		{
			UPlayerUtils.Save("PushBoxTotalClickCount", value);
		}
	}

	int TodayClickCount
	{
		get
		{
			// The key appends the year and the day of year, so each day counts from 0 under a
			// fresh key.
			return UPlayerUtils.GetInt("PushBoxDay" + DateTime.Today.Year + DateTime.Today.DayOfYear, 0);
		}
		set
		{
			UPlayerUtils.Save("PushBoxDay" + DateTime.Today.Year + DateTime.Today.DayOfYear, value);
		}
	}

}
