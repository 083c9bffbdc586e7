/*
 * Launches an item from a left or right start point, bounces it on a floor height, holds it there
 * for a while, then sends it to a target. ResetAni must be called to arm each run: it sets the
 * start position, a launch velocity tilted by a randomised angle, the bounce count and the stay
 * timer. FixedUpdate then runs three phases in order: bouncing, staying and finally starting the
 * move. The move shows a coin tip, restarts the rotate tween, tweens to TargetPos and fires the
 * stored callback. Hovering the pointer over the item ends the stay early.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
public class ThrowItem : MonoBehaviour,IPointerEnterHandler {

    [DortanorInspectorLabel("抛出力度")]
    public float Power = 10f;
    [DortanorInspectorLabel("抛出的角度")]
    public float Angle = 15f;
    [DortanorInspectorLabel("角度偏移")]
    public float AngleOffset = 1f;

    [DortanorInspectorLabel("左起始")]
    public Vector3 FromPosL;
    [DortanorInspectorLabel("右起始")]
    public Vector3 FromPosR;
    [DortanorInspectorLabel("弹起位置")]
    public Vector3 FloorPos;
    [DortanorInspectorLabel("移向的目标")]
    public Vector3 TargetPos;

    [DortanorInspectorLabel("重力")]
    public float Gravity = -10f;
    [DortanorInspectorLabel("衰减率")]
    public float Damping = 0.6f;
    [DortanorInspectorLabel("弹跳次数")]
    public int BounceCount = 3;
    [DortanorInspectorLabel("弹跳结束停留时间")]
    public float StayTime = 3f;

    /// <summary>
    /// Downward speed, rebuilt every fixed step as Gravity times the time since the last launch or
    /// bounce.
    /// </summary>
    Vector3 GritySpeed = Vector3.zero;
    /// <summary>
    /// Set on a bounce so the item bounces only once while it is below the floor; it is cleared
    /// once the item rises above the floor again.
    /// </summary>
    bool changeFlag = false;

    public int[] CoinNums;
    //移动的速度
    private Vector3 MoveSpeed;

    private float dTime = 0f;

    bool bounceFlag = true;
    bool startMoveFlag = false;
    bool stayflag = false;
    [HideInInspector]
    public float tempStayTime = 0f;
    private int bouncesLeft;
    
    private float startAngle;

    private Quaternion launchTilt;

    // Use this for initialization
    void Start()
    {
    }

    void FixedUpdate()
    {
        if (bounceFlag)
        {
            //能量不够不反弹
            if (bouncesLeft > 0)
            {
                //当小于地板时反弹
                if (transform.localPosition.y <= FloorPos.y && !changeFlag)
                {
                    // The rebound speed is the speed of the fall, reduced by Damping and tilted
                    // like the launch. Example: with Gravity -10 and 1 s of fall, GritySpeed.y is
                    // -10, and Damping 0.6 gives a rebound of 4.
                    MoveSpeed = launchTilt * new Vector3(0, - GritySpeed.y * (1 - Damping), 0);
                    // Resetting dTime makes gravity start again from zero speed for the next arc.
                    dTime = 0f;
                    changeFlag = true;
                    bouncesLeft--;
                    // A weak rebound ends the bouncing early. Setting -1 fails the bouncesLeft > 0
                    // test on the next step, so the item goes to the stay phase.
                    if (MoveSpeed.y <= 1 && bouncesLeft > 0)
                    {
                        bouncesLeft = -1;
                    }
                }
                else
                {
                    //获得下坠的速度（速度 = 重力 * 时间）
                    GritySpeed.y = Gravity * (dTime = dTime + Time.fixedDeltaTime);
                    // Both translations use the object's own axes, because Translate defaults to
                    // Space.Self.
                    transform.Translate(MoveSpeed * Time.fixedDeltaTime);
                    transform.Translate(GritySpeed * Time.fixedDeltaTime);
                    //只要高于反弹位置 允许再次反弹
                    if (transform.localPosition.y > FloorPos.y)
                    {
                        changeFlag = false;
                    }
                }

            }
            else
            {
                bounceFlag = false;
                stayflag = true;
            }
        }
        //拿到停留时间
        if (stayflag)
        {
            // tempStayTime starts at StayTime, set in ResetAni. OnClickItem can set it to zero,
            // which ends the stay on the next step.
            tempStayTime -= Time.fixedDeltaTime;
            if (tempStayTime <= 0)
            {
                stayflag = false;
                startMoveFlag = true;
            }
        }
        //当停留时间到时开始移动
        if (startMoveFlag)
        {
            // The flag is cleared first, so onBounceAniEnd runs once per run.
            startMoveFlag = false;
            onBounceAniEnd();
        }
    }

    void Update()
    {
        if (stayflag)
        {
        }
    }
    CallBack_Void aniEndCallback;
    /// <summary>
    /// Restarts the whole sequence; toLeft chooses FromPosL and a positive angle, or FromPosR and a
    /// negated angle. Any earlier callback is replaced.
    /// </summary>
    public void ResetAni(bool toLeft = true, CallBack_Void callback = null)
    {
        bounceFlag = true;
        startMoveFlag = false;
        stayflag = false;
        tempStayTime = StayTime;

        aniEndCallback = callback;

        transform.localEulerAngles = Vector3.zero;

        Vector3 startPos = toLeft ? FromPosL : FromPosR;

        bouncesLeft = BounceCount;
        transform.localPosition = startPos;
        // Example: Angle 15 and AngleOffset 1 give a launch angle between 14 and 16 degrees,
        // mirrored for a right-side launch.
        float randomOffset = Random.Range(-AngleOffset, AngleOffset);
        startAngle = Angle + randomOffset;
        startAngle = toLeft ? startAngle : -startAngle;
        MoveSpeed = Quaternion.Euler(new Vector3(0, 0, startAngle)) * Vector3.up * Power;

        dTime = 0f;

        launchTilt = Quaternion.Euler(new Vector3(0, 0, startAngle));
    }

    private void onBounceAniEnd()
    {
        // Picks a random entry of CoinNums; the int form of Random.Range excludes the upper bound,
        // so the array must not be empty.
        int coinNum = CoinNums[Random.Range(0, CoinNums.Length)];
        Vector3 tipPos = transform.localPosition;

        // The tip position is capped at x = 300 so the tip is never placed further right than
        // that.
        if (tipPos.x > 300)
        {
            tipPos.x = 300;
        }
        HitMonsterUI.instance.ShowCoinNumTips(coinNum, tipPos);

        m_RotateAnim.DORestart();
        // OnStepComplete fires when the half-second tween ends, which hands control to
        // onMoveToTarget.
        transform.DOLocalMove(TargetPos, 0.5f).OnStepComplete(onMoveToTarget);
        coinParticle.SetActive(true);
    }
    public GameObject coinParticle;
    public DOTweenAnimation m_RotateAnim;
    public void onMoveToTarget()
    {
        if (aniEndCallback != null)
        {
            aniEndCallback();
        }
    }

    public void OnClickItem()
    {
        // Only shortens the stay phase; calls during bouncing or moving are ignored.
        if (stayflag)
        {
            tempStayTime = 0f;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Reacts only when the entered object is this GameObject itself, not a child.
        if (eventData.pointerEnter == gameObject)
        {
            OnClickItem();
        }

    }
}
