/*
 * Drains the player's health over time and scales obstacle damage by the same elapsed-time clock.
 * Awake publishes a static instance so other code can reach SetRoadSkip and GetObsDamage. Start
 * reads the player's Healthy, so the player must exist by then. Each frame the clock advances
 * unless play is suspended, and fractional damage accumulates until whole points can be removed.
 */
using UnityEngine;

public class AutoHealthy : MonoBehaviour
{
    static private AutoHealthy mInstance;
    static public AutoHealthy instance
    {
        get { return mInstance; }
    }

    [HowinInspectorHide]
    bool isRoadSkip = false;
    [HowinInspectorHide]
    float timeVal = 0;

    [HowinInspectorTag("自动伤血")]
    [HowinInspectorBoxStart(false)]
    [HowinInspectorLabel("初始免疫时间")]
    public float noLifeTime = 5;
    [HowinInspectorLabel("时间")]
    public float lifeTime = 300;
    [HowinInspectorLabel("最小血量")]
    public float lifeHpMin = 1;
    [HowinInspectorLabel("最大血量")]
    public float lifeHpMax = 3;
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("时间与血量关系")]
    public AnimationCurve lifeCurve = AnimationCurve.Linear(0, 0, 1, 1);

    [HowinInspectorBoxStart(false)]
    [HowinInspectorTag("障碍伤害")]
    [HowinInspectorLabel("最大时间")]
    public float obsTimeMax = 180;
    [HowinInspectorLabel("最小伤害")]
    public float obsDamageMin = 50;
    [HowinInspectorLabel("最大伤害")]
    public float obsDamageMax = 80;
    [HowinInspectorLabel("伤害曲线")]
    [HowinInspectorBoxEnd]
    public AnimationCurve obsCurve = AnimationCurve.Linear(0, 0, 1, 1);

    private Healthy healthy;

    private float healthyAutoVal;

    void Awake()
    {
        mInstance = this;
    }
    void Start()
    {
        healthy = PlayerControl.Instance.character.healthy;
        InitAutoTime();
    }

    void Update()
    {
        UpdatAutoTime();
    }

    public void SetRoadSkip(bool val)
    {
        isRoadSkip = val;
    }

    void InitAutoTime()
    {
        // A negative start is a grace period: with noLifeTime 5, draining begins after five
        // counted seconds.
        timeVal = -noLifeTime;
    }

    void ResetAutoTime()
    {

    }
    public void UpdatAutoTime()
    {
        // The clock freezes while any condition holds, so grace and ramp-up count only active
        // play; health at 1 or below is not drained.
        if (isRoadSkip || Master.GameState == GameState.Pause|| GroundManager.instance.isCameraFade  || GameControl.instance.IsMusicRoad
|| healthy.HealthyValue <= 1 || healthy.ifDie || TutorialManager.instance.IsTutorial)
            return;
        timeVal += Time.deltaTime;
        if (timeVal < 0) return;

        // Drain per second ramps from lifeHpMin toward lifeHpMax as timeVal nears lifeTime; at 150
        // of 300 on the linear curve, 2 per second.
        float lifeHp = Mathf.Lerp(lifeHpMin, lifeHpMax, lifeCurve.Evaluate(timeVal / lifeTime));

        if (LTUIInterface.instance != null)
        {
            LTUIInterface.instance.OnPlayerAutoHurt(lifeHp);
        }

        healthyAutoVal += Mathf.Max(0, lifeHp * Time.deltaTime);

        // Only whole points are applied and the fraction carries over, e.g. 1.3 removes 1 and
        // keeps 0.3.
        if (healthyAutoVal > 1)
        {
            int val = Mathf.FloorToInt(healthyAutoVal);
            healthyAutoVal = healthyAutoVal - val;
            int newHealthy = healthy.HealthyValue - val;
            healthy.HealthyValue = newHealthy;
            if (LTUIInterface.instance != null)
            {
                LTUIInterface.instance.OnPlayerHurt(newHealthy);
            }
        }
    }

    public float GetObsDamage()
    {
        // InverseLerp clamps to 0..1, so grace time gives the minimum curve input and anything
        // past obsTimeMax the maximum.
        float value = Mathf.InverseLerp(0, obsTimeMax, timeVal);
        value = obsCurve.Evaluate(value);
        value = Mathf.Lerp(obsDamageMin, obsDamageMax, value);
        return value;
    }
}
