/*
 * Decides, each time the object is enabled, whether to show the rating dialog GPCommentUI.
 * ShowCommentView does nothing once NeverRateAgain is non-zero, and otherwise requires more than
 * MaxHour hours since the time stored under "GetLocalTime". The first showing also needs the
 * tutorial finished, more than four game entries and internet. The one later showing needs more
 * than accumlateTime minutes since app start. Each showing raises its own counter and stores the
 * current time, so once both counters reach 1 this path shows nothing more.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class EvaluationUI : MonoBehaviour {
    public static EvaluationUI Instance;
    private const int MaxHour = 1;
    private const int accumlateTime = 30;



    public int GPNeverRateAgain
	{
		set
		{

			UPlayerUtils.Save("NeverRateAgain", value);
		}
		get
		{
			return UPlayerUtils.GetInt("NeverRateAgain", 0);
		}

	}

	public int EvaluteUIShowCount
	{
		set
		{
			UPlayerUtils.Save("EvaluteUIShowCount", value);
		}
		get
		{
			return UPlayerUtils.GetInt("EvaluteUIShowCount", 0);
		}

	}

	public int OverTimeShowCount{
		set
		{
			UPlayerUtils.Save("OverTimeShowCount", value);
		}
		get
		{
			return UPlayerUtils.GetInt("OverTimeShowCount", 0);
		}
    }

    public String GetLocalTime
    {
        set
        {

            UPlayerUtils.Save("GetLocalTime", value);
        }
        get
        {
            return UPlayerUtils.GetString("GetLocalTime", "5/4/2000 5:57:23 PM");
        }
    }



    private DateTime currenTime;
    private DateTime oldTime;
    void Start () {
        Instance = this;
    }

    private void OnEnable()
    {
        // Runs on every enable, so the checks repeat whenever the object becomes active again.
        ShowCommentView();
    }


    void ShowCommentView() {
        if (GPNeverRateAgain == 0) {


            currenTime = System.DateTime.Now;
            // Saved and read in the invariant culture; a time that does not read counts as long ago.
            System.DateTime.TryParse(GetLocalTime, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out oldTime);

            // TotalHours is fractional, so with MaxHour 1 a gap of 1.5 hours passes and exactly 1
            // hour does not.
            if (currenTime.Subtract(oldTime).TotalHours > MaxHour)
            {
                // First showing, taken while EvaluteUIShowCount is still 0.
                if (EvaluteUIShowCount < 1)
                {
                    // EnterGameTimes must be 5 or more; the counter is raised only when the dialog
                    // is actually shown.
                    if (LTUIInterface.instance.IsTutorialOver && LTUIInterface.instance.EnterGameTimes > 4)
                        if (USDKUtils.UCommon.IsHaveInternet)
                        {
                            GPCommentUI.Show();
                            GameHelper.sendLogButton("UIGameResult", "GPCommentUI", "");
                            EvaluteUIShowCount = EvaluteUIShowCount + 1;

                            // The time is written in the invariant culture so the invariant parse
                            // above reads it back whatever the device locale.
                            GetLocalTime = currenTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            Debug.Log("展示评价！");
                        }
                }
                else if (OverTimeShowCount < 1)
                {
                    // realtimeSinceStartup counts seconds since the app started, so with
                    // accumlateTime 30 the check needs more than 1800 seconds.
                    int now = (int)Time.realtimeSinceStartup;
                    Debug.Log("durtionTime:" + now);
                    if (now > accumlateTime * 60)
                    {
                        if (LTUIInterface.instance.IsTutorialOver)
                            if (USDKUtils.UCommon.IsHaveInternet)
                            {
                                GPCommentUI.Show();
                                OverTimeShowCount = OverTimeShowCount + 1;
                                GameHelper.sendLogButton("UIGameResult", "GPCommentUI", "");
                                GetLocalTime = currenTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                Debug.Log("展示评价！");
                            }
                    }
                }


            }
           


        }

        
    }


}
