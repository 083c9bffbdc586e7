/*
 * Runs a loading panel that, while enabled, advances a timer each frame and writes the capped
 * result into a text field. When LTUIInterface reports load-scene mode 2, level load progress can
 * push the shown value ahead of the timer. Enabling and disabling both reset all progress fields
 * to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingUI : UPanelBase<LoadingUI>
{
    public static string c_name = "LoadGameSceneUI";

    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null);
    }

    /// <summary>
    /// Never below 1, so a level id of 0 is handled as level 1.
    /// </summary>
    private int m_ILevel { get { return Mathf.Max(1, ModelLevelManager.instance.CurLevelID); } }

    public Text precentText;
    private float uptime = 0f;
    private float targetProgress = 0f;
    private float progress = 0f;

    public override void _OnEnable()
    {
        base._OnEnable();

        uptime = targetProgress = progress = 0f;
        string levelNumerals = "";
        // Builds the level as numerals: 23 gives "二十" then "三"; 10 gives "十" with an empty units
        // digit.
        switch (m_ILevel / 10)
        {
            case 0:
                break;

            case 1:
                levelNumerals = "十";
                break;

            default:
                levelNumerals = getStringByInt(m_ILevel / 10) + "十";
                break;
        }
        levelNumerals += getStringByInt(m_ILevel % 10);
        SetProgress(0f);
    }

    string getStringByInt(int i)
    {
        string str = "";
        switch (i)
        {
            case 1:
                str = "一";
                break;
            case 2:
                str = "二";
                break;
            case 3:
                str = "三";
                break;
            case 4:
                str = "四";
                break;
            case 5:
                str = "五";
                break;
            case 6:
                str = "六";
                break;
            case 7:
                str = "七";
                break;
            case 8:
                str = "八";
                break;
            case 9:
                str = "九";
                break;

        }
        return str;
    }

    public float Progress { get { return Mathf.Clamp01(uptime); } }

    void Update()
    {
        if(LTUIInterface.instance.getLoadScene() == 2)
        {
            // The larger of timer and load progress wins, but the display stops at 0.99.
            targetProgress = Mathf.Clamp(Mathf.Max(uptime, LTUIInterface.instance.GetLevelLoadProgress()), 0f, 0.99f);
        }else {
            targetProgress = Mathf.Clamp(uptime, 0f, 0.99f);
        }
        progress = targetProgress;
        SetProgress(progress);

        // At 0.4 per second the timer reaches 0.8 in about 2 s, then at 0.2 per second takes about
        // 1 s more to pass the 0.99 cap.
        if (uptime < 0.8f)
        {
            uptime += Time.deltaTime * 0.4f;
        }
        else
        {
            uptime += Time.deltaTime * 0.2f;
        }
    }

    public override void _OnDisable()
    {
        base._OnDisable();

        uptime = targetProgress = progress = 0f;
        SetProgress(0f);
    }

    public void SetProgress(float p)
    {
        // Writes the raw float, so 0.5 shows as "0.5", not as a percentage.
        precentText.text = p.ToString();
    }

}
