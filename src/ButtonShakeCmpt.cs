/*
 * Shakes the object's rotation in a repeating cycle: a DOTween shake lasting duration seconds,
 * then a pause of intervalTime, looped forever. Enabling starts or resumes the one shared
 * sequence, disabling only pauses it, and RefreshData rebuilds it from the current fields.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 按钮抖动
/// </summary>
public class ButtonShakeCmpt:MonoBehaviour
{
    Sequence seq;
    Tweener twn;

    public void OnDisable()
    {
        StopAni();
    }

    public void OnEnable()
    {
        StartAni();
    }

    /// <summary>
    /// 刷新参数
    /// </summary>
    [ContextMenu("刷新参数")]
    public void RefreshData()
    {
        if (seq != null)
        {
            seq.Kill(false);
            // Kill(false) stops the shake part-way, so the rotation is reset to zero before the
            // new sequence starts.
            gameObject.transform.localEulerAngles = Vector3.zero;
          }
        seq = DOTween.Sequence();
        twn = gameObject.transform.DOShakeRotation(duration, new Vector3(ShackX, ShackY, ShackZ), shakeVibrato, shakeRandomness)
            ;
        seq.Append(twn); 
        seq.AppendInterval(intervalTime);
        seq.SetLoops(-1);
        seq.Play();
    }

    ///动画持续区分25/60秒一次
    public float duration = 1.5f;
    ///间隔区分25/60秒一次
    public float intervalTime = 3f;
    ///画面X轴抖动次数  抖动幅度
    public float  ShackX = 10f;
    ///画面Y轴抖动次数 抖动幅度值
    public float  ShackY = 10f;
    ///画面Z轴抖动次数  抖动幅度值
    public float  ShackZ = 10f;
    public float  shakeRandomness = 90f;
    public int shakeVibrato = 10;

    /// <summary>
    /// 开始动画
    /// </summary>
    void StartAni()
    {
        // The sequence is built only once, and later enables just resume it, so edited fields take
        // effect only after RefreshData.
        if (seq == null)
        {
            seq = DOTween.Sequence();
            twn = gameObject.transform.DOShakeRotation(duration, new Vector3(ShackX, ShackY, ShackZ), shakeVibrato, shakeRandomness);
            seq.Append(twn);
            seq.AppendInterval(intervalTime);
            seq.SetLoops(-1);
        }

        seq.Play();
    }
    /// <summary>
    /// 停止动画
    /// </summary>
    void StopAni()
    {
        if (seq != null)
        {
            seq.Pause();  
        }
    }
}
