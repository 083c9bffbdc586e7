/*
 * Drives a run's center flower widget in two parts. The first is a progress bar whose icon climbs
 * with the fill and, at milestone thresholds, swaps its sprite and plays an effect. The second is
 * a big flower whose enter, eat and full states are shown by restarting their DOTween animations.
 * Awake hides both parts. Callers open the bar with ShowSmallPro(true) and feed values through
 * SetSmallPro, and Update eases the shown value toward the latest one each frame. The big flower
 * opens with ShowBigFlower(true) and plays states through ShowBigEnter, ShowBigEat and
 * ShowBigFull.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SmallProVO {
    [HowinInspectorLabel("比例")]
    public float scale = 0;
    [HowinInspectorLabel("图片")]
    public Sprite icon;
    [HowinInspectorLabel("特效骨骼")]
    public Transform effectBone;
    [HowinInspectorLabel("特效")]
    public string effect;
}

/// <summary>
/// 跑步中心小花
/// </summary>
public class GameRunFlower : MonoBehaviour {
#pragma warning disable 0649
    [HowinInspectorBoxStart(true)]
    [HowinInspectorTag("小花进度条")]
    [HowinInspectorLabel("小花进度条对象")]
    public GameObject smallObj;
    [HowinInspectorLabel("小花进度条 bar")]
    public Image smallProBar;
    [Header("小花图片替换")]
    public SmallProVO[] smallProData;
    [HowinInspectorLabel("小花进度条 icon 对象")]
    public RectTransform smallProIconTrans;
    DOTweenAnimation[] smallProIconTransTween;
    [HowinInspectorLabel("小花进度条 icon 图片")]
    public Image smallProIconImg;
    DOTweenAnimation[] smallProIconImgTween;
    [HowinInspectorLabel("小花进度条速度")]
    public float smallProSpeed = 16;
    [HowinInspectorLabel("小花进度条 icon 最大值")]
    [HowinInspectorBoxEnd]
    public float smallProIconMax = 300;
    float smallProValTarget = 0;
    float smallProValCurr = 0;
    int smallProDataInd = 0;
    Vector2 smallIconVec = Vector2.zero;
    SmallProVO smallKeyVO;
    /// <summary>
    /// Set when the latest SetSmallPro crossed a milestone, and cleared once the bar arrives and
    /// plays it.
    /// </summary>
    bool isSmallKeyPoint = false;

    [HowinInspectorTag("大花")]
    [HowinInspectorLabel("大花对象")]
    [HowinInspectorBoxStart(false)]
    public GameObject bigObj;
    [HowinInspectorLabel("大花开始")]
    public GameObject bigEnterObj;
    [HowinInspectorLabel("大花吃饭")]
    public GameObject bigEatObj;
    [HowinInspectorLabel("大花满食物")]
    [HowinInspectorBoxEnd]
    public GameObject bigFullObj;

    DOTweenAnimation[] bigEnterTween;
    DOTweenAnimation[] bigEatTween;
    DOTweenAnimation[] bigFullTween;
#pragma warning restore 0649

    void Awake() {
        InitSmall();
        InitBig();
    }

    void Update() {
        UpdateSmallPos();
    }

    public void Show(bool isShow) {
        gameObject.SetActive(isShow);
    }

    void PlayTween(DOTweenAnimation[] arr) {
        if(null == arr || arr.Length == 0)
            return;

        int i = 0;
        for(; i < arr.Length; i++) {
            arr[i].DORestart();
        }
    }

    #region 小花进度
    void InitSmall() {
        smallObj.SetActive(false);
    }

    /// <summary>
    /// Showing resets all progress state and re-reads the icon tweens; hiding keeps the values
    /// until the next show.
    /// </summary>
    public void ShowSmallPro(bool isShow) {
        if(isShow) {
            smallKeyVO = null;
            isSmallKeyPoint = false;
            smallProValTarget = 0;
            smallProValCurr = 0;
            smallProDataInd = 0;
            smallProBar.fillAmount = 0;

            smallIconVec = Vector2.zero;
            smallProIconTrans.anchoredPosition = smallIconVec;
            if(smallProData!=null && smallProData.Length > 0) {
                smallProIconImg.sprite = smallProData[0].icon;
                // Entry 0 only supplies the starting sprite, so milestone checks begin at entry 1.
                smallProDataInd = 1;  
            }
                
            smallProIconTransTween = smallProIconTrans.GetComponents<DOTweenAnimation>();
            smallProIconImgTween = smallProIconImg.GetComponents<DOTweenAnimation>();
        }
        else {
        }

        smallObj.SetActive(isShow);
    }

    public void SetSmallPro(float proVal) {
        smallProValTarget = proVal;

        // Only the next entry is tested, so one call passes at most one milestone. With scales 0,
        // 0.3 and 0.6, a first call of 0.7 takes only 0.3, and 0.6 waits for a later call. A call
        // below the next threshold clears the flag even if an earlier crossing has not yet been
        // animated.
        if(null != smallProData && smallProData.Length > smallProDataInd) {
            SmallProVO smallVO = smallProData[smallProDataInd];
            if(smallVO.scale <= smallProValTarget) {
                ++smallProDataInd;
                smallKeyVO = smallVO;
                isSmallKeyPoint = true;
            }
            else {
                isSmallKeyPoint = false;
            }
        }
    }

    void UpdateSmallPos() {
        if(!smallObj.activeSelf)
            return;
        if(smallProValCurr >= smallProValTarget)
            return;

        // Moves smallProSpeed fill units per second, clamped to the target. At 16 with a 0.02 s
        // frame the step is 0.32, so going from 0 to 0.25 finishes in one frame.
        smallProValCurr = Mathf.Min(smallProValCurr + smallProSpeed * Time.deltaTime, smallProValTarget);
        smallProBar.fillAmount = smallProValCurr;
        // The icon height tracks the fill: with smallProIconMax at 300, a value of 0.5 puts the
        // icon at y 150.
        smallIconVec.y = smallProIconMax * smallProValCurr;
        smallProIconTrans.anchoredPosition = smallIconVec;

        // Runs once per arrival, because the early return above stops updates until the target
        // rises again.
        if(smallProValCurr >= smallProValTarget) {
            if(isSmallKeyPoint) {
                PlayTween(smallProIconImgTween);
                smallProIconImg.sprite = smallKeyVO.icon;
                LTUIInterface.instance.mInf.PlayEffect(smallKeyVO.effect, smallKeyVO.effectBone.position);
                // Played once: later arrivals past the last milestone play the normal icon tween.
                isSmallKeyPoint = false;
            }
            else {
                PlayTween(smallProIconTransTween);
            }

        }
    }
    #endregion

    #region 大花
    /// <summary>
    /// Gathers the animations on obj and its children once, so later plays only restart them; a
    /// missing object gives null, which PlayTween ignores.
    /// </summary>
    DOTweenAnimation[] GetTweenList(GameObject obj) {
        if(null == obj)
            return null;

        List<DOTweenAnimation> list = new List<DOTweenAnimation>();
        DOTweenAnimation[] ownTweens = obj.GetComponents<DOTweenAnimation>();
        if(ownTweens.Length > 0)
            list.AddRange(ownTweens);
        DOTweenAnimation[] childTweens = obj.GetComponentsInChildren<DOTweenAnimation>();
        if(childTweens.Length > 0)
            list.AddRange(childTweens);
        return list.ToArray();
    }

    void PlayBigObjTween(GameObject obj, DOTweenAnimation[] arr) {
        if(null == obj)
            return;
        if(!obj.activeSelf)
            obj.SetActive(true);

        PlayTween(arr);
    }


    void InitBig() {
        bigEnterTween = GetTweenList(bigEnterObj);
        bigEatTween = GetTweenList(bigEatObj);
        bigFullTween = GetTweenList(bigFullObj);
        bigObj.SetActive(false);
    }

    public void ShowBigFlower(bool isShow) {
        if(isShow) {
        }
        else {
        }

        // 重置
        bigEnterObj.SetActive(false);
        bigEatObj.SetActive(false);
        bigFullObj.SetActive(false);

        // All three state objects are turned off on both show and hide, so a shown flower displays
        // nothing until a ShowBig method runs.
        bigObj.SetActive(isShow);
    }

    public void ShowBigEnter() {
        PlayBigObjTween(bigEnterObj, bigEnterTween);
    }

    public void ShowBigEat() {
        PlayBigObjTween(bigEatObj, bigEatTween);
    }

    public void ShowBigFull() {
        PlayBigObjTween(bigFullObj, bigFullTween);
    }
    #endregion

}
