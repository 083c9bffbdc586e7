/*
 * Shows role, pet, weapon, wing, driver and fitness models through per-tag UIModelHelper slots,
 * picked by a string tag in GetUIModelHelper. ShowModel is the main entry. Fitness items marked as
 * decorations skip the helper and instead set up a scene decoration from decoraInfos by type and
 * level, with its shader, texture and a scale per type kept in decoraScaleDic. All other items are
 * initialized in their helper. The role's controller is cached in roleAnim by Start, ShowModel and
 * the enter and exit animations, and roleEnterTweener holds the one move tween that StopRoleEnter
 * kills before a new one starts. _Awake publishes the panel through the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using LTUnityComm;

public class ModelShow : UPanelBase<ModelShow>
{
    public const string c_name = "ModelShow";
    public Shader greyShader;
    public Shader elastiShader;
    public Material decoraMat;
    public SpriteRenderer bgSprite;

    public Transform middlePosTrans;
    public Transform leftPosTrans;
    public Transform rightPosTrans;
    public Animator selfAnim;
    public UIModelHelper roleUIModel;
    public UIModelHelper fitnessUIModel;
    public UIModelHelper weaponUIModel;
    public UIModelHelper petUIModel;
    public UIModelHelper driverUIModel;
    public UIModelHelper warWingUIModel;
    public DOTweenAnimation driverDotween;

    private Dictionary<int, GameObject> efffectDic = new Dictionary<int, GameObject>();

    /// <summary>
    /// Width and height ratios of each decoration type's current level texture to its VertTween
    /// mesh, keyed by type and replaced on every display of that type.
    /// </summary>
    public Dictionary<int, Vector3> decoraScaleDic = new Dictionary<int, Vector3>();

    [HowinInspectorLabel("左移时间")]
    public float leftTime = 1f;

    [HowinInspectorLabel("右移时间")]
    public float rightTime = 1f;

    [Header("选人界面角色位置")]
    public PosInfo roleSelectPos;

    [Header("学习场景角色位置")]
    public PosInfo roleScenePos;

    [HideInInspector]
    public UIPlayerModelController roleAnim;
    public Dictionary<int, List<GameObject>> decorationDic;
    public ModelTypeInfo[] decoraInfos;
    public GameObject ADBox;
    private UIModelHelper uiModel;
    private VertTween vertTween;
    private Texture tex;
    public Tweener roleEnterTweener;
    private bool isMove = false;

    private Tweener modelTween;
    [HowinInspectorLabel("物品动画时间")]
    public float showTime = 1.5f;
    private DOTweenAnimation[] tweenArray;

    public AnimationCurve Xcurve;
    public AnimationCurve Ycurve;
    public AnimationCurve Zcurve;

    public static ModelShow Instance { get; private set; }
    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
    }

    private UDataFitnessConfig curFitConfig;

    public void ShowModel(int itemId, string tag, bool isForced = false, bool playEvent = true, bool playAnim = false, bool isGrey = false)
    {
        uiModel = GetUIModelHelper(tag);
        if (tag == "fitness")
        {
            UDataFitnessConfig config = DataManagerFitness.GetDataById(itemId);
            if (config.isDeco)
            {
                ShowDecorationModel(config.type, DataManager.getLevel(config), config.name, playAnim, isGrey);
            }
            else
            {
                uiModel.Init(itemId, tag, isForced);
            }
        }
        else
        {
            uiModel.Init(itemId, tag, isForced);
            if (tag == "role")
            {
                // Read after Init and cached in roleAnim, which the enter, exit and SetRoleActive
                // calls use.
                roleAnim = GetModelController(tag);
                roleAnim.playEvent = playEvent;
            }
        }
    }

    private void ShowGreyModel(int type, int level, string name, bool playAnim)
    {
        ShowDecorationModel(type, level, name, playAnim, true);

    }
    private void ShowDecorationModel(int type, int level, string name, bool playAnim, bool isGrey)
    {

        ADBox.SetActive(DataManager.getCount(120) > 0); //开启装饰同时是否开启广告，判断是否能看广告
        for (var i = 0; i < decoraInfos.Length; i++)
        {
            if (decoraInfos[i].type == type)
            {
                decoraInfos[i].Init();
                if (decoraInfos[i].pos[level - 1].magnitude != 0f)
                {
                    decoraInfos[i].parent.localPosition = decoraInfos[i].pos[level - 1];
                }
                else
                {
                    decoraInfos[i].parent.localPosition = decoraInfos[i].originPos;
                }
                vertTween = decoraInfos[i].gameObj.GetComponent<VertTween>();
                // Entries without a VertTween are only logged; their position has still been set
                // above.
                if (vertTween)
                {
                    // The shader is chosen on vertTween.mat every call, so each display overwrites
                    // whatever grey or elastic choice the previous one made.
                    if (isGrey)
                    {
                        vertTween.mat.shader = greyShader;
                    }
                    else
                    {

                        vertTween.mat.shader = elastiShader;
                    }
                    vertTween.gameObject.SetActive(true);



                    tex = decoraInfos[i].levelTex[level - 1];
                    // A missing texture for this level hides the decoration object again, yet
                    // playAnim still starts the tween on it below.
                    if (tex)
                    {
                        vertTween.SetTexture(decoraInfos[i].levelTex[level - 1], decoraInfos[i].levelTex[level - 1].width, decoraInfos[i].levelTex[level - 1].height);

                        // Remove before Add keeps one entry per type, since Dictionary.Add throws
                        // on an existing key.
                        if (decoraScaleDic.ContainsKey(type))
                        {
                            decoraScaleDic.Remove(type);
                        }
                        // Texture width over meshW and height over meshH, with z left at 0: a 512
                        // by 256 texture on a 256 by 128 mesh stores (2, 2, 0).
                        Vector3 scale = new Vector3(decoraInfos[i].levelTex[level - 1].width / vertTween.meshW, decoraInfos[i].levelTex[level - 1].height / vertTween.meshH);
                        decoraScaleDic.Add(type, scale);
                    }
                    else
                    {
                        vertTween.gameObject.SetActive(false);
                    }
                    if (playAnim)
                    {
                        vertTween.PlayTween(0);
                    }
                }
                else
                {
                    Debug.LogError("type" + type + "没有挂载vertTween");
                }
            }
        }
    }

    /// <summary>
    /// 获取装饰类型的obj 
    /// </summary>
    /// <param name="type">Type.</param>
    public GameObject GetDecorationObj(int type)
    {
        // Returns the first entry with this type, unlike ShowDecorationModel which handles all
        // matches; logs an error and returns null when none matches.
        for (var i = 0; i < decoraInfos.Length; i++)
        {
            if (decoraInfos[i].type == type)
            {
                return decoraInfos[i].gameObj;
            }
        }
        Debug.LogError("装饰物不足type " + type);
        return null;
    }

    public void SetRoleModelPos(PosInfo posInfo)
    {
        // posInfo.size scales all three axes equally, so a size of 0.8 gives (0.8, 0.8, 0.8).
        roleUIModel.transform.localEulerAngles = posInfo.rotate;
        roleUIModel.transform.localScale = Vector3.one * posInfo.size;
        roleUIModel.transform.localPosition = posInfo.pos;

    }

    public void RoleEnterAnim(bool fromRight = false, CallBack_Void callBack = null)
    {
        // Requires RoleUI.Instance to be set. A running exit tween is killed before the role snaps
        // back to the helper's rolePos and the slide starts; callBack runs as soon as PlaySlide
        // returns.
        RoleUI.Instance.loveArea.SetActive(false);
        roleAnim = GetModelController("role");
        roleAnim.playEvent = true;
        roleAnim.OnlyShowRole();
        StopRoleEnter();
        roleAnim.transform.localPosition = roleUIModel.rolePos.pos;
        roleAnim.transform.localEulerAngles = Vector3.zero;
        roleAnim.PlaySlide(fromRight);
        if (callBack != null)
        {
            callBack();
        }
    }
    public void RoleMoveOutAnim()
    {
        // Moves the role to local x 1200 over one second while it idles. The tween is kept in
        // roleEnterTweener so a later RoleEnterAnim or StopRoleEnter can kill it. playEvent is
        // turned off here and back on by RoleEnterAnim.
        StopRoleEnter();
        roleAnim = GetModelController("role");
        if (RoleUI.Instance)
        {
            RoleUI.Instance.loveArea.SetActive(false);
        }
        roleAnim.playEvent = false;
        roleAnim.OnlyShowRole();
        roleAnim.transform.localEulerAngles = Vector3.zero;
        roleEnterTweener = roleAnim.transform.DOLocalMove(new Vector3(1200, 0, 0), 1);
        roleAnim.PlayIdle();
    }

    public void StopRoleEnter()
    {
        // Kill with false stops the move in place rather than completing it, so the role stays
        // wherever it had got to.
        roleEnterTweener.Kill(false);
    }

    public void HideADBox()
    {
        ADBox.SetActive(false);
    }
    public void SetRoleActive(bool active)
    {
        // Uses the cached roleAnim, so Start or an earlier show of the role must have set it.
        roleAnim.gameObject.SetActive(active);
    }

    public void ShowModelWithAnim(int itemid, string tag)
    {

        // Decoration types 6, 11, 16 and 17 appear without their VertTween animation, other
        // decoration types play it. For a plain fitness model, the existing object is destroyed
        // first when modelLevel is above 1 or RoleUI reports isTom. ShowModel then forces a fresh
        // init, and the model grows from zero back to its original scale.
        curFitConfig = DataManagerFitness.GetDataById(itemid);
        if (curFitConfig.isDeco)
        {
            if (curFitConfig.type == 6 || curFitConfig.type == 11 || curFitConfig.type == 17 || curFitConfig.type == 16)
            {
                ShowModel(itemid, tag, false, true, false);
            }
            else
            {
                ShowModel(itemid, tag, false, true, true);
            }
        }
        else
        {
            if(curFitConfig.modelLevel>1||RoleUI.Instance.isTom)
            {
                Object.Destroy(fitnessUIModel.GetFitnessObject(itemid));
            }
            ShowModel(itemid, tag, true, true);
            Transform modelObj = fitnessUIModel.GetFitnessObject(itemid).transform;
            Vector3 originScale = modelObj.localScale;
            modelObj.localScale = Vector3.zero;
            // Each axis gets its own tween and curve over showTime so the model can grow unevenly;
            // modelTween ends up holding only the Z tween.
            modelTween = modelObj.DOScaleX(originScale.x, showTime).SetEase(Xcurve);
            modelTween = modelObj.DOScaleY(originScale.y, showTime).SetEase(Ycurve);
            modelTween = modelObj.DOScaleZ(originScale.z, showTime).SetEase(Zcurve);
        }

    }
    public override void _Awake()
    {
        base._Awake();
        Instance = this;
        // Hands OnClose to the base panel as specialBackFunction, which forwards to RoleUI's close
        // handler.
        specialBackFunction = OnClose;
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        // Effects are set up again on each enable for the role, pet, weapon, wing and driver
        // helpers; the fitness and pet-with-role helpers are left out.
        InitEffect();
    }

    private void Start()
    {
        roleAnim = GetModelController("role");
    }

    private void OnClose()
    {
        RoleUI.Instance.OnClickClose();
    }


    /// <summary>
    /// 获取动画控制器
    /// </summary>
    /// <param name="tag"></param>
    /// <returns></returns>
    public Animator GetModelAnimator(string tag)
    {
        var model = GetUIModelHelper(tag);
        return model.GetModelAnimator();
    }

    public UIPlayerModelController GetModelController(string tag)
    {
        var model = GetUIModelHelper(tag);
        return model.GetModelController();
    }
    public void InitEffect()
    {
        roleUIModel.InitEffect();
        petUIModel.InitEffect();
        weaponUIModel.InitEffect();
        warWingUIModel.InitEffect();
        driverUIModel.InitEffect();
    }

    public void PlayDriverDotween()
    {
        driverDotween.DORestart(true);
    }

    private UIModelHelper GetUIModelHelper(string tag)
    {
        // Tags are case-sensitive and mixed in style, with "Wing" and "Driver" capitalized; any
        // other tag returns null. Looking up the Driver helper also turns it to 190 degrees about
        // Y and pauses driverDotween, so every lookup resets its pose until PlayDriverDotween
        // restarts the tween.
        switch (tag)
        {
            case "role":
                return roleUIModel;
            case "pet":
                return petUIModel;
            case "equipment":
                return weaponUIModel;
            case "Wing":
                return warWingUIModel;
            case "Driver":
                driverUIModel.gameObject.transform.localRotation=Quaternion.Euler(0,190,0);
                driverDotween.DOPause();
                return driverUIModel;
            case "fitness":
                return fitnessUIModel;
        }
        return null;
    }


    /// <summary>
    /// 升级粒子特效初始化
    /// </summary>
    public void InitUpGradeEffect()
    {


    }

    public void PlayUpgradeEffect(string tag)
    {
        GetUIModelHelper(tag).PlayUpGradeEffect();

    }

    private string GetModelPath(ModelType type, string name)
    {
        switch (type)
        {
            case ModelType.Pet:
                return "Pets/Model/" + name;
            case ModelType.Role:
                return "Players/Model/" + name;
            case ModelType.Weapon:
                return "Gun/" + name;
            case ModelType.WarWing:
                return "Gun/" + name;
            case ModelType.Driver:
                return "Gun/" + name;
            default:
                return null;
        }
    }

    public void MoveLeft()
    {
        // MoveLeft adds 900 to local x over leftTime, and MoveRight subtracts 900 over rightTime.
        // The target comes from the position at call time, so a call during a running move lands
        // 900 from wherever the panel is then.
        transform.DOLocalMoveX(transform.localPosition.x + 900, leftTime);
    }


    public void MoveRight()
    {
        transform.DOLocalMoveX(transform.localPosition.x - 900, rightTime);
    }


    public void ClearAllModel()
    {
        GameHelper.DeleteAllChild(middlePosTrans);
        GameHelper.DeleteAllChild(leftPosTrans);
        GameHelper.DeleteAllChild(rightPosTrans);
    }

    public void ClearModel(string modelType)
    {
        // Removes the helper's children; for the fitness tag it also hides every decoration object
        // in decoraInfos.
        Transform trans = GetUIModelHelper(modelType).transform;
        GameHelper.DeleteAllChild(trans);
        if (modelType.Equals("fitness"))
        {
            HideAllDecora();
        }
    }

    public void HideAllDecora()
    {
        for (var i = 0; i < decoraInfos.Length; i++)
        {
            if (decoraInfos[i].gameObj)
            {
                decoraInfos[i].gameObj.SetActive(false);
            }
        }
    }

    public void ClearFitnessModelByName(string modelName)
    {
        // Transform.Find with a plain name searches direct children only, so modelName must match
        // a child's name exactly.
        Destroy(fitnessUIModel.transform.Find(modelName).gameObject);
    }


    public void ShowUpgradeEffect(int itemID)
    {
        // Shrinks the current fitness model to zero over 0.7 seconds. The completion callback
        // removes it by the item's name, forces a new model in, and grows that model from zero to
        // the scale it was created with over another 0.7 seconds.
        fitnessUIModel.m_model.transform.DOScale(Vector3.zero, 0.7f).OnComplete(() =>
        {
            ClearFitnessModelByName(DataManager.getDataByID(itemID).name);
            ShowModel(itemID, "fitness", true, true, false);
            Vector3 newScale = fitnessUIModel.m_model.transform.localScale;
            fitnessUIModel.m_model.transform.localScale = Vector3.zero;
            fitnessUIModel.m_model.transform.DOScale(newScale, 0.7f);
        });
    }

    public void SetBG(string bgName)
    {
        // A null or empty name hides the background; a non-empty name only sets the sprite and
        // does not reactivate an object hidden earlier.
        if (string.IsNullOrEmpty(bgName))
        {
            bgSprite.gameObject.SetActive(false);
        }
        else
        {
            bgSprite.SetSpriteCustom(bgName);
        }
    }
    /// <summary>
    /// 在研究刷新所有模型
    /// </summary>
    /// <param name="pageId"></param>
    /// <param name="isGrey">Is grey.</param>
    public void RefreshShowProp(int pageId, bool isGrey = false)
    {
        // Works through the static Instance. It clears the fitness models, then shows every config
        // whose sceneIndex equals pageId, without forcing or animation. In grey mode the ad box is
        // hidden afterwards, overriding what each decoration set.
        Instance.ClearModel("fitness");
        List<UDataFitnessConfig> configList = DataManagerFitness.FitnessList;
        for (var i = 0; i < configList.Count; i++)
        {
            if (configList[i].sceneIndex == pageId)
            {
                Instance.ShowModel(configList[i].id, "fitness", false, true, false, isGrey);
            }
        }
        if (isGrey)
        {
            Instance.HideADBox();
        }
    }

    public UIModelHelper petWithRoleModelHelper;
    /// <summary>
    /// 在主界面同时展示宠物和人物
    /// </summary>
    public void ShowPetWithRole()
    {
        // A current pet ID below getIDStart() counts as no pet and hides the helper; otherwise the
        // helper is shown and the pet initialized in it.
        int petID = DataManager.getDataCurrent(UDataType.PET);
        if (petID < DataManagerPetConfig.getIDStart())
        {
            petWithRoleModelHelper.gameObject.SetActive(false);
        }
        else
        {
            petWithRoleModelHelper.gameObject.SetActive(true);
            petWithRoleModelHelper.Init(petID, "pet");

        }
    }
}
