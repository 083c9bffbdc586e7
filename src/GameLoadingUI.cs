/*
 * Shows a loading bar whose value is the larger of a slowly rising timer and the level-load
 * progress scaled to 95%, clamped to 0..1. Show opens the panel through UPanelManager, then init
 * sets isGameBackUI, which makes the next Update ignore the load progress for one frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 加载界面
/// </summary>
public class GameLoadingUI : UPanelBase<GameLoadingUI>
{
    #region Base
    bool isGameBackUI = false;
    bool isGameBackUITip = false;
    #endregion

    /// <summary>
    /// 进度条
    /// </summary>
    public Slider progressBar;

    /// <summary>
    /// 进度字符
    /// </summary>
    public Text m_percent;

    /// <summary>
    /// 进度字符串格式化
    /// </summary>
    public string m_percentStr;

    public Text m_target;

    public const string c_name = "GameLoadingUI";

    float uptime = 0;

    float targetProgress;
    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(GameLoadingUI.c_name, null, true);
        GameLoadingUI.Instance.init();
    }
    void init()
    {
        isGameBackUI = true;
        isGameBackUITip = true;
    }
    public static void LoadFinish()
    {
    }

    void OnEnable()
    {
        SetProgress(0);
        uptime = targetProgress = 0;
    }
    void Start()
    {
        uptime = 0;
    }
    void Update()
    {
        // For example, uptime 0.3 and load 0.5 give max(0.3, 0.475) = 0.475.
        targetProgress = Mathf.Clamp01(Mathf.Max(uptime * 1f, isGameBackUI ? 0 : LTUIInterface.instance.GetLevelLoadProgress() * 0.95f));
        if (isGameBackUI) isGameBackUI = false;
        //进度 测试值 满值是0.8
        if (uptime < 0.8f)
        {
            // The timer rises 0.05 per second, so it needs about 16 seconds to reach 0.8.
            uptime += Time.deltaTime * 0.05f;
        }

        SetProgress(targetProgress);
    }

    void OnDisable()
    {
        isGameBackUITip = false;
        isGameBackUI = false;
        uptime = 0;
        progressBar.value = 0;
    }

    /// <summary>
    /// 设置进度条
    /// </summary>
    /// <param name="p"></param>
    public void SetProgress(float p)
    {
        progressBar.value = p;
        //将进度四舍五入保留两位小数.
        m_percent.text = string.Format(m_percentStr, Convert.ToInt32(Math.Round(p, 2) * 100));
    }
}
