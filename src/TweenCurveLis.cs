/*
 * Two inspector-serialized helpers for a health bar. HPTweenCurveVO runs the warning tweens on
 * trans when hpVal falls below autoHurt times time, either by showing its object or by playing its
 * tweens. Init must run before UpdateTween, since it caches the tweens and the object.
 * UIWidgetCurveVO maps an HP value linearly onto a width range.
 */
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// 血条Tween闪动参数
/// </summary>
[Serializable]
public class HPTweenCurveVO
{
    /// <summary>
    /// Tween对象
    /// </summary>
    [HowinInspectorLabel("Tween对象")]
    public Transform trans;
    /// <summary>
    /// 是否播放中
    /// </summary>
    bool isPlaying = false;
    /// <summary>
    /// 是否隐藏
    /// </summary>
    [HowinInspectorLabel("是否隐藏")]
    public bool isHide = true;
    /// <summary>
    /// 死亡时间
    /// </summary>
    [HowinInspectorLabel("死亡提醒时间")]
    public float time = 5f;
    /// <summary>
    /// 对象
    /// </summary>
    private GameObject obj;
    /// <summary>
    /// 所有Tween参数
    /// </summary>
    private DOTweenAnimation[] tweenList;
    /// <summary>
    /// 初始化，必须要调用
    /// </summary>
    public void Init()
    {
        // Collects every DOTweenAnimation on trans; PlayTween and StopTween act on all of them
        // together.
        tweenList = trans.GetComponents<DOTweenAnimation>();
        obj = trans.gameObject;
        isPlaying = false;
        // In hide mode the object's visibility is the warning. Otherwise the object stays visible
        // and its tweens are rewound and paused.
        if (isHide)
        {
            obj.SetActive(false);
        }
        else
        {
            StopTween();
        }
    }
    /// <summary>
    /// 开启
    /// </summary>
    void PlayTween()
    {
        if (tweenList == null || tweenList.Length == 0)
            return;
        DOTweenAnimation t;
        for (int i = 0; i < tweenList.Length; i++)
        {
            t = tweenList[i];
            t.DORestart();
        }
    }
    /// <summary>
    /// 关闭
    /// </summary>
    void StopTween()
    {
        if (tweenList == null || tweenList.Length == 0)
            return;
        DOTweenAnimation t;
        for (int i = 0; i < tweenList.Length; i++)
        {
            t = tweenList[i];
            // Restarting and then pausing leaves each tween held at its starting state.
            t.DORestart();
            t.DOPause();
        }
    }
    /// <summary>
    /// 更新血条
    /// </summary>
    /// <param name="hpVal">血量</param>
    /// <param name="autoHurt">自身剩余血量</param>
    public void UpdateTween(float hpVal, float autoHurt)
    {
        // The warning needs a positive autoHurt, e.g. autoHurt 20 with time 5 triggers when hpVal
        // is below 100.
        if (autoHurt > 0 && hpVal < autoHurt * time)
        {
            if (isHide)
            {
                // In hide mode, activeSelf serves as the playing flag, so tweens restart only when
                // the object turns active.
                if (!obj.activeSelf)
                {
                    obj.SetActive(true);
                    PlayTween();
                }
            }
            else
            {
                // isPlaying guards against restarting the tweens on every call while the warning
                // condition holds.
                if (!isPlaying)
                {
                    isPlaying = true;
                    PlayTween();
                }
            }
        }
        else
        {
            if (isHide)
            {
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                }
            }
            else
            {
                if (isPlaying)
                {
                    isPlaying = false;
                    StopTween();
                }
            }
        }
    }
}

/// <summary>
/// UI图片宽度缩放
/// </summary>
[Serializable]
public class UIWidgetCurveVO
{
    /// <summary>
    /// 血条组件UI对象
    /// </summary>
    [HowinInspectorLabel("血条组件UI对象")]
    public RectTransform trans;
    /// <summary>
    /// 获得宽度
    /// </summary>
    /// <param name="val"></param>
    public float GetValue(float val)
    {
        // InverseLerp clamps, so HP below hpMin gives widthMin; with the defaults, 800 gives t =
        // 0.5 and a width of 300.
        var t = Mathf.InverseLerp(hpMin, hpMax, val);
        t = Mathf.Lerp(widthMin, widthMax, t);
        return t;
    }
    /// <summary>
    /// 最小宽度
    /// </summary>
    [HowinInspectorLabel("最小宽度")]
    public float widthMin = 200;
    /// <summary>
    /// 最大宽度
    /// </summary>
    [HowinInspectorLabel("最大宽度")]
    public float widthMax = 400;
    /// <summary>
    /// 最小血量
    /// </summary>
    [HowinInspectorLabel("最小血量")]
    public float hpMin = 300;
    /// <summary>
    /// 最大血量
    /// </summary>
    [HowinInspectorLabel("最大血量")]
    public float hpMax = 1300;
}
