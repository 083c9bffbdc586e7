/*
 * Bubble button that opens the rating dialog. Start publishes the component as the static
 * Instance. OnClickEvalute shows GPCommentUI with this game object, logs the button press, and
 * sets both RoleUI.Instance.isShowEvalute and the stored isDisplayEvaluate value to 1. The
 * properties wrap UPlayerUtils keys; "NeverRateAgain" and "GetLocalTime" are the same keys
 * EvaluationUI uses.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class BubbleEvaluateUI : MonoBehaviour
{
    private int FirstProbability = 50;
    private int secondProbability = 30;

    public static BubbleEvaluateUI Instance;
    private const int MaxHour = 12;
    public int isDisplayEvaluate
    {
        set
        {

            UPlayerUtils.Save("isDisplayEvaluate", value);
        }
        get
        {
            // Defaults to 0, so a value that was never saved reads as not yet shown.
            return UPlayerUtils.GetInt("isDisplayEvaluate", 0);
        }
    }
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
    public String GetLocalTime
    {
        set
        {

            UPlayerUtils.Save("GetLocalTime", value);
        }
        get
        {
            // The fallback is a fixed old time string, so a missing value reads as far in the
            // past.
            return UPlayerUtils.GetString("GetLocalTime", "5/4/2000 5:57:23 PM");
        }
    }


    public int BubbleEvaluteShowCount
    {
        set
        {
            UPlayerUtils.Save("BubbleEvaluteShowCount", value);
        }
        get
        {
            return UPlayerUtils.GetInt("BubbleEvaluteShowCount", 0);
        }

    }

    private DateTime currenTime;
    private DateTime oldTime;
    void Start()
    {
        Instance = this;
    }

    public void OnClickEvalute() {
		GPCommentUI.Show(gameObject);
        GameHelper.sendLogButton("RoleUI", "GPCommentUI", "");
        RoleUI.Instance.isShowEvalute = 1;
        isDisplayEvaluate = 1;
    }


}
