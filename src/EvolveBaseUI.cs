/*
 * Base for evolve pages. Show activates the page, stores the role ID and the model controller,
 * then calls the subclass's InitUI, so the controller is set before InitUI runs. RefreshShowProp
 * clears the "fitness" models and shows every fitness config whose sceneIndex equals pageId, in
 * grey when requested. A grey display also hides the ad box. Fields for exercise equipment and
 * flying-coin tweens are shared with subclasses, and StopMove kills both tweens.
 */
using System.Collections.Generic;
using Data;
using DG.Tweening;
using Howin;
using UnityEngine;
using UnityEngine.UI;

public abstract class EvolveBaseUI : MonoBehaviour
{
    public int pageId = 1;
    protected int curRoleId = 0;

    public virtual bool Active
    {
        get { return gameObject.activeSelf; }
    }

    public int fitnessId = 301;
    public int sceneId = 301;
    protected UIPlayerModelController modelAnim;
    [HowinInspectorLabel("动画次数")]
    public int fitTimes = 2;
    [HowinInspectorLabel("动画时间")]
    public float fitAnimTime = 0.5f;
    [HowinInspectorLabel("动画间隔")]
    [HowinInspectorBoxEnd]
    public float fitInterTime = 2f;

    public virtual void Show(int roleId, UIPlayerModelController _modelAni)
    {
        gameObject.SetActive(true);
        curRoleId = roleId ;
        modelAnim = _modelAni;
        InitUI();
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public Animator pocketAnimator;
    public Image btnImage;

    public abstract void InitUI();

    protected void RefreshShowProp(bool isGrey = false)
    {
        ModelShow.Instance.ClearModel("fitness");
        List<UDataFitnessConfig> fitnessList = DataManagerFitness.FitnessList;
        for (int i = 0; i < fitnessList.Count; i++)
        {
            // Only configs whose sceneIndex equals this page's pageId are shown; the rest stay
            // cleared.
            if (fitnessList[i].sceneIndex == pageId)
            {
                ModelShow.Instance.ShowModel(fitnessList[i].id, "fitness", false, true, false, isGrey);
            }
        }
        if (isGrey)
        {
            ModelShow.Instance.HideADBox();
        }
    }

    #region 锻炼训练

    [HowinInspectorBoxStart(false)]
    [HowinInspectorTag("器材动画")]   
    [HowinInspectorLabel("动画曲线")]
    public AnimationCurve fitCurve;
    public GameObject exerciseArea;
    public GameObject finishExerciseBtn;

    public void RefreshExerciseArea()
    {
        exerciseArea.SetActive(false);
    }

    public void CheckBtn()
    {
        finishExerciseBtn.SetActive(false);
    }

    #endregion

    #region 锻炼飞金币

    protected Camera modelCamera;
    protected Camera UIcamera;
    [HowinInspectorLabel("金币偏移")]
    [HowinInspectorBoxStart(false)]
    [HowinInspectorTag("锻炼飞金币")]
    public Vector3 coinFlyoffset;
    public GameObject flyCoin;
    [HowinInspectorLabel("每波生成几个金币")]
    public int waveNum = 2;
    [HowinInspectorLabel("每波之间的间隔")]
    public float waveTime = 2f;
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("每个金币的间隔")]
    public float delay = 0.2f;
    protected Tweener moveTween;
    protected Tweener rotateTween;

    protected void StopMove()
    {
        // DOTween Kill(false) stops each tween without jumping it to its end state.
        moveTween.Kill(false);
        rotateTween.Kill(false);
    }

    #endregion
}
