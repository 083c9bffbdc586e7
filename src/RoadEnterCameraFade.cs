/*
 * Camera fade that creates a fade prefab under a UI root and drives its DOTween animations. The
 * constructor gathers the tweens, and OnFade restarts them for a fade-in or plays them backwards
 * otherwise. OnEnd hides the object after a fade-out. GetDuration returns the longest tween so
 * that callers can time the transition.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RoadEnterCameraFade : HowinCameraFadeAction
{
    public GameObject cameraFadeObj;
    private List<DOTweenAnimation> tweenList = new List<DOTweenAnimation>();

    public RoadEnterCameraFade()
        : base()
    {
        // Falls back to the tip root. If neither root is found, cameraFadeObj stays null, so
        // OnFade and OnEnd do nothing and GetDuration returns 0.5.
        GameObject root = GameObject.Find("UIScene/Canvas/_CameraFade");
        if (root == null)
        {
            root = GameObject.Find("UIScene/Canvas/_TipRoot");
        }
        if (root == null)return;

        cameraFadeObj = GameObject.Instantiate(Resources.Load<GameObject>("UIPrefabs/CameraFade"));
        HowinMonoUtil.ResetLocal(cameraFadeObj.transform, root.transform);

        tweenList.Clear();
        tweenList = new List<DOTweenAnimation>();
        tweenList.AddRange(cameraFadeObj.GetComponents<DOTweenAnimation>());
        tweenList.AddRange(cameraFadeObj.GetComponentsInChildren<DOTweenAnimation>());
    }

    public float GetDuration()
    {
        float duration = 0;
        float tempDuration = 0;
        for (var i = 0; i < tweenList.Count; i++)
        {
            var tweenAnim = tweenList[i];
            // A tween ends at its delay plus its duration. For example, 0.3 s with a 0.2 s delay
            // ends at 0.5 s, and the largest end time is kept.
            tempDuration = tweenAnim.duration + tweenAnim.delay;
            duration = Mathf.Max(tempDuration, duration);
        }
        // If there are no tweens, or every tween has zero length, the duration is 0.5 s.
        if (duration == 0f) duration = 0.5f;
        return duration;
    }

    protected override void OnFade()
    {
        if (cameraFadeObj == null) return;
        cameraFadeObj.SetActive(true);
        if (this.fadeType == HowinCameraFadeType.Fade_In)
        {
            for (var i = 0; i < tweenList.Count; i++)
            {
                tweenList[i].DORestart();
            }
        }
        else
        {
            for (var i = 0; i < tweenList.Count; i++)
            {
                tweenList[i].DOPlayBackwards();
            }
        }

    }


    public override void OnGUI(Rect guiRect)
    {
    }

    protected override void OnUpdate(float progressVal)
    {
    }

    protected override void OnEnd()
    {
        if (cameraFadeObj == null) return;
        // Only a fade-out hides the object; after a fade-in it stays active.
        if (this.fadeType == HowinCameraFadeType.Fade_Out) cameraFadeObj.SetActive(false);

    }
}
