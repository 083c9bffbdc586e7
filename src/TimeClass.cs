/*
 * Counts unscaled play time on fixed steps. Each period it credits one unit to the achievement
 * time record and to a saved session counter, and every 600 seconds it logs the total play time.
 * On enable it logs the counter saved by the previous session, before this session starts
 * overwriting it.
 */
using UnityEngine;
using Common;

public class TimeClass : MonoBehaviour {
    public float period = 60;
    private float timer = 0;
    private float logTimer = 0;
    /// <summary>
    /// Starts at 0 for each instance and is saved after each increment, so the stored value is this
    /// session's period count. With period 60, 150 seconds gives 2.
    /// </summary>
    private int singleTime = 0;
    private bool canRecord = false;
    static TimeClass _instance;
    void Awake()
    {
        _instance = this;
    }

    public static TimeClass Instance
    {
        get { return _instance; }
        private set { _instance = value; }
    }

    void OnEnable()
    {
        USDKUtils.ULogSender.SendPageLog(false, "上次游戏时间", GetPrePlayTime().ToString());
    }

    void FixedUpdate()
    {
        timer += Time.fixedUnscaledDeltaTime;
        logTimer += Time.fixedUnscaledDeltaTime;
        if (timer >= period)
        {
            // Resetting to 0 rather than subtracting period drops any overshoot from the last
            // step.
            timer = 0;
            DataManagerAchivement.RecordTime(1);
            singleTime++;
            UPlayerUtils.Save("singleTime", singleTime);
        }
        if(logTimer>=600f)
        {
            logTimer = 0;
            USDKUtils.ULogSender.SendPageLog(false,"每10分钟统计总游戏时间",Instance.GetTotalPlayTime().ToString());
        }
    }

    public int GetTotalPlayTime()
    {
        return DataManager.getCount(20103);
    }

    public int GetPrePlayTime()
    {
        return UPlayerUtils.GetInt("singleTime", 0);
    }
}
