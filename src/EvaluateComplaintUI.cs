/*
 * A rating popup with five stars that light or dim one by one toward the clicked index, a set of
 * choice items that each toggle on and off, and a submit button that closes the panel. Show opens
 * the panel through UPanelManager, plays the open trigger, resets the stars to currentIndex and
 * stores the callback, relying on the Instance that _Awake sets. Every close goes through
 * OnCloseBtnClick, which calls the callback once with false and closes the Popup. Submitting also
 * saves the never-rate-again flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EvaluateComplaintUI : UPanelBase<EvaluateComplaintUI>
{
    public static EvaluateComplaintUI Instance;

    public static string c_name = "EvaluateComplaintUI";
    
    // 亮星的背景Image数组
    public Image[] bgImg;

    // 亮星的数组
    public Image[] brightStar;  

    //5选1的对号
    public Image[] GouImg;

    private CallBack_Void_B callBack;

    /// <summary>
    /// Saved through UPlayerUtils under "NeverRateAgain" with a default of 0. OnClickSubmit sets it
    /// to 1.
    /// </summary>
    public int GPNeverRateAgain
    {
        get
        {
            return UPlayerUtils.GetInt("NeverRateAgain", 0);
        }
        set
        {
            UPlayerUtils.Save("NeverRateAgain", value);
        }
    }

    public void OnClickFiveStar(int num)
    {
        // The coroutine is started by name, so StopCoroutine("ShowFiveStarAnima") can end it: a
        // click ends the run still going, shows the stars its currentIndex stands for, and animates
        // from there.
        StopCoroutine("ShowFiveStarAnima");
        initFiveStar();
        StartCoroutine("ShowFiveStarAnima", num);
    }

    private void initFiveStar()
    {
        for (int i = 0; i < brightStar.Length; i++)
        {
            // currentIndex is the index of the last lit star, as in ShowFiveStarAnima. With the
            // default of 0, only the first star lights.
            if (i <= currentIndex)
            {
                brightStar[i].enabled = true;
            }
            else
            {
                brightStar[i].enabled = false;
            }
        }
        Debug.Log("初始化");
    }

    /// <summary>
    /// 显示五颗星动画
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowFiveStarAnima(int num)
    {
        // For example, with currentIndex 1 and num 3, stars 1 to 3 light 0.1 s apart and
        // currentIndex becomes 3. A later num of 0 sets currentIndex first, then turns off stars
        // from the last one down to 1. When num equals currentIndex, this branch dims every star
        // above it.
        if (num > currentIndex)
        {
            // 点亮星星
            for (int i = currentIndex; i <= num; i++)
            {
                brightStar[i].enabled = true;
                yield return new WaitForSeconds(0.1f);
            }

            // 修改当前亮星数
            currentIndex = num;
        }
        else
        {
            // 修改当前亮星数
            currentIndex = num;

            for (int i = brightStar.Length - 1; i > currentIndex; i--)
            {
                brightStar[i].enabled = false;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public void OnClickSelectItem(int num)
    {
        // Each item toggles on its own, and bgImg and GouImg share the index so they change
        // together. Nothing turns the other items off, so several can be on at once.
        if (bgImg[num].gameObject.activeSelf)
        {
            bgImg[num].gameObject.SetActive(false);
            GouImg[num].gameObject.SetActive(false);
        }
        else
        {
            bgImg[num].gameObject.SetActive(true);
            GouImg[num].gameObject.SetActive(true);
        }
    }

    public void OnClickSubmit()
    {
        Debug.Log("提交！");
        // The close runs before the flag is saved, so the callback receives false on submit as
        // well.
        ShowAnim("PopupClose");
        OnCloseBtnClick();
        GPNeverRateAgain = 1;
        GPCommentUI.Instance.OnClose();
        USingletonMono<UPanelManager>.Instance.ShowTips("Submit Success!");
    }

    private void ShowAnim(string trigger)
    {
        GetComponent<Animator>().SetTrigger(trigger);
    }

    public static void Show(CallBack_Void_B _callBack = null)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null, true);
        Instance.ShowAnim("PopupOpen");
        Instance.initFiveStar();
        // A callback from an earlier Show is replaced without being called.
        Instance.callBack = _callBack;
    }

    public int currentIndex = 0;

    public override void _Awake()
    {
        base._Awake();
        Instance = this;
        // The special back function uses the same close path as the button, so the callback and
        // the Popup close run either way.
        specialBackFunction = OnCloseBtnClick;
    }
    public override void _OnEnable()
    {
        base._OnEnable();
        Popup popup = GetComponent<Popup>();
        if (popup)
        {
            popup.Open(true);
        }
        
    }
    public override void _OnDisable()
    {
        base._OnDisable();
        HidePanelSelf(false);
    }

    public void OnCloseBtnClick()
    {
        if (callBack != null)
        {
            callBack(false);
            // Clearing the callback keeps a second close from calling it again.
            callBack = null;
        }
        Popup popup = GetComponent<Popup>();
        if (popup)
        {
            popup.Close(false);
        }
    }
}
