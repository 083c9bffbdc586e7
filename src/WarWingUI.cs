/*
 * Drives the wing-detail panel: it loads the wing config list once, picks the wing tied to the
 * role currently selected in RoleUI, and fills the model preview, names, level texts, stat
 * sliders, buttons and fight value from it. Refesh is the single full redraw; the purchase and
 * upgrade callbacks redraw only the parts their payment can change. Next and previous move the
 * wing id and the RoleUI role id together and wrap at either end. A DataManager listener is
 * registered on enable and removed on disable so currency counts follow balance changes while the
 * panel is visible.
 */
using DG.Tweening;
using Howin.PushSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WarWingUI : UPanelBase<WarWingUI>
{

    /// <summary>
    /// Panel key used both to open and to hide this panel through UPanelManager.
    /// </summary>
    public static string c_name = "WarWingUI";
    [HowinInspectorLabel("UI进场动画延时")]
    public float UIInDelayTime = 0f;
    [HowinInspectorLabel("UI出场动画延时")]
    public float UIOutDelayTime = 0f;

    public UDataRole roleData;
    public Image roleGradeImg;
    public Slider lifeSlider;
    public Slider defenseSlider;
    public Slider attackSlider;
    public Text diomonNumText;
    public Text coinNumText;
    public Image warWingImg;
    public Text warWingSkillText1;
    public Text warWingSkillText2;
    public Text warWingNameText;
    public Text warWingNameText1;
    public Text warWingRoleNameText;

    public AttrLevelShowItem lifeAttrLevelItem;
    public AttrLevelShowItem AttackAttrLevelItem;
    public AttrLevelShowItem DefenseAttrLevelItem;
    public Text attackLevelText;
    public Text lifeLevelText;
    public Text defenseLevelText;

    private ModelShow modelShow;
    private UDataWingsConfig warWingData;
    [HideInInspector]
    public int curWarWingId;

    public GameObject notGetWarWingShowObj;
    public GameObject getWarWingShowObj;

    public GameObject OneKeyUpGradeBtnObj;
    public GameObject BuyBtnObj;
    public GameObject UpGradeBtnObj;
    public GameObject AlreadyMaxLevelBtnObj;
    public Animator selfAnim;

    public PayButtonConfig buyButtonPayConfig;
    public PayButtonConfig OneKeyGradeButtonPayConcig;
    public PayButtonConfig upGradeButtonPayConfig;

    public UIModelHelper wingModel;
    public List<GameObject> wingObjLst;
    public Transform wingObjParent;

    public GameObject bigBuyBtn;


    public Text fightText;

    /// <summary>
    /// Instance is read right after OpenPanel, so opening the panel must make the instance
    /// available before the Z offset is applied.
    /// </summary>
    public static void Show()
    {
        UPanelManager.Instance.OpenPanel(c_name);
        Instance.transform.setLocalZ(-2000);

    }
    List<UDataWingsConfig> wingsList = new List<UDataWingsConfig>();
    int warWingStart = 0;
    int warWingEnd = 0;

    /// <summary>
    /// Runs its body only while the cache is empty, so the list is loaded once and reused on later
    /// enables. The first and last entries set the wrap bounds, so the list order must follow the
    /// ids and at least one entry must exist.
    /// </summary>
    void InitData()
    {
        if (wingsList.Count > 0) return;
        wingsList = UDataManager.Find<UDataWingsConfig>();
        warWingStart = wingsList[0].id;
        warWingEnd = wingsList[wingsList.Count - 1].id;
    }
    /// <summary>
    /// Order matters: InitData sets the wrap bounds that the navigation handlers use, and Init then
    /// loads the wing before the entry animation starts. The back key is routed to OnCloseBtnClick
    /// so it gets the same exit animation as the close button.
    /// </summary>
    public override void _OnEnable()
    {
        base._OnEnable();
        InitData();
        specialBackFunction = OnCloseBtnClick;
        Init();
        StartCoroutine(PlayUIInAnim());
        DataManager.addListener(listener);
    }


    public override void _OnDisable()
    {
        base._OnDisable();
        DataManager.removeListener(listener);
    }

    /// <summary>
    /// The id argument is ignored; any data change simply redraws both currency counts.
    /// </summary>
    private void listener(int id)
    {
        RefeshStoreItem();
    }
    #region 增加商店
    private void RefeshStoreItem()
    {
        diomonNumText.text = DataManager.getCount((int)GOODS_STATUS.NUM_TYPE_RMB).ToString();
        coinNumText.text = DataManager.getCount((int)GOODS_STATUS.NUM_TYPE_COIN).ToString();
    }
    #endregion

    #region 初始化
    /// <summary>
    /// The wing is derived from the role selected in RoleUI rather than kept from the last visit,
    /// so reopening follows the current role.
    /// </summary>
    public void Init()
    {
        roleData = DataManagerRole.getDataByID(RoleUI.Instance.curRoleId);
        warWingData = DataManagerRole.getWing(roleData);
        curWarWingId = warWingData.id;
        modelShow = ModelShow.Instance;
        Refesh();
        MusicManager.instance.PlayWingSelect(curWarWingId - DataManagerWing.getIDStart());
    }
    #endregion

    #region 刷新显示
    private void Refesh()
    {
        RefeshStoreItem();
        RefeshModel();
        RefeshShowInfo();
        RefeshBtnState();
        RefeshWingState();
        RefeshAddNumInfo();
        InithAttrLevelItem();
        RefeshFight();
        RefeshBigBuyBtn();
    }
    /// <summary>
    /// An owned wing always hides the big buy button; for an unowned wing it is shown only when the
    /// push setting returns exactly 1.
    /// </summary>
    public void RefeshBigBuyBtn()
    {
        if (DataManager.isGet(warWingData))
            bigBuyBtn.SetActive(false);
        else
        {
            //决定要不要打开礼包
            if (PushControl.Instance.GetPackageBigButtonValue() == 1)
                bigBuyBtn.SetActive(true);
            else
                bigBuyBtn.SetActive(false);
        }
    }
    /// <summary>
    /// The prefab list is indexed by wing id minus 9001, so id 9003 picks entry 2 and the list must
    /// cover every id from warWingStart to warWingEnd. Old children are removed first so that only
    /// one preview copy sits under the parent.
    /// </summary>
    private void RefeshModel()
    {
        modelShow.ShowModel(warWingData.id, "Wing", false, true, false, false);
        GameObject wingObj = GameObject.Instantiate(wingObjLst[curWarWingId - 9001]);
        wingObjParent.UIDeleteAllChild();
        wingObj.transform.SetParent(wingObjParent, false);
        wingObj.transform.localPosition = Vector3.zero;
        // Assumes the prefab's first child has its own first child; the Animator there is switched
        // off and particles are hidden, so the preview stays still.
        if (wingObj.transform.GetChild(0).GetChild(0).GetComponent<Animator>() != null)
        {
            wingObj.transform.GetChild(0).GetChild(0).GetComponent<Animator>().enabled = false;
        }
        SetModelLayer(wingObj);
        ParticleSystem[] particles = wingObj.transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Layer 5 is Unity's built-in UI layer; the recursion gives every descendant the same layer.
    /// </summary>
    public void SetModelLayer(GameObject obj)
    {
        int count = obj.transform.childCount;
        obj.layer = 5;
        for (int i = 0; i < count; i++)
        {
            obj.transform.GetChild(i).gameObject.layer = 5;
            SetModelLayer(obj.transform.GetChild(i).gameObject);
        }
    }

    private void InithAttrLevelItem()
    {
        lifeAttrLevelItem.Init(warWingData);
        DefenseAttrLevelItem.Init(warWingData);
        AttackAttrLevelItem.Init(warWingData);
    }
    public void RefeshAttrLevelItem()
    {
        lifeAttrLevelItem.RefeshAttrLevel();
        DefenseAttrLevelItem.RefeshAttrLevel();
        AttackAttrLevelItem.RefeshAttrLevel();
    }
    /// <summary>
    /// Ownership here is tested by a count above zero, whereas the button and big-buy logic use
    /// isGet.
    /// </summary>
    private void RefeshWingState()
    {
        if (DataManager.getCount(warWingData) > 0)
        {
            getWarWingShowObj.SetActive(true);
            notGetWarWingShowObj.SetActive(false);
        }
        else
        {
            getWarWingShowObj.SetActive(false);
            notGetWarWingShowObj.SetActive(true);
        }
    }
    private void RefeshAddNumInfo()
    {
       
    }

    /// <summary>
    /// Exactly one of three states is shown: unowned shows Buy, owned below max shows Upgrade and
    /// One-key, owned at max shows only the max-level marker.
    /// </summary>
    private void RefeshBtnState()
    {
        if (DataManager.isGet(warWingData))
        {
            if (DataManager.isMaxLevel(warWingData))
            {
                OneKeyUpGradeBtnObj.SetActive(false);
                BuyBtnObj.SetActive(false);
                UpGradeBtnObj.SetActive(false);
                AlreadyMaxLevelBtnObj.SetActive(true);
            }
            else
            {
                OneKeyUpGradeBtnObj.SetActive(true);
                BuyBtnObj.SetActive(false);
                UpGradeBtnObj.SetActive(true);
                AlreadyMaxLevelBtnObj.SetActive(false);
            }
        }
        else
        {
            OneKeyUpGradeBtnObj.SetActive(false);
            BuyBtnObj.SetActive(true);
            UpGradeBtnObj.SetActive(false);
            AlreadyMaxLevelBtnObj.SetActive(false);
        }

        // The enable predicates read the warWingData field when they are evaluated, so they stay
        // correct after a purchase or level change without a new init.
        upGradeButtonPayConfig.init(DataManager.getPayItem(warWingData, UDealPayReason.LEVEL_UP, 1),
            delegate { return !DataManager.isMaxLevel(warWingData); }, "升 级", null, TypeButtonPay.Upgrade);
        OneKeyGradeButtonPayConcig.init(DataManager.getPayItem(warWingData, UDealPayReason.LEVEL_UP_MAX, 1),
            delegate { return !DataManager.isMaxLevel(warWingData); }, "一键满级", null, TypeButtonPay.OneKeyMaxLevel);
        buyButtonPayConfig.init(DataManager.getPayItem(warWingData, UDealPayReason.NEW, 1),
             delegate { return !DataManager.isGet(warWingData); }, "购 买", null, TypeButtonPay.Buy);

    }

    private void RefeshShowInfo()
    {
        warWingNameText.text = warWingData.name;
        warWingNameText1.text = warWingData.name;
        // The description array must hold at least three entries: role name, then two skill lines.
        string[] descriptions = DataManagerWing.getDescription(warWingData);
        warWingRoleNameText.text = descriptions[0];
        warWingSkillText1.text = descriptions[1];
        warWingSkillText2.text = descriptions[2];
        Debug.LogError(DataManagerWing.getProperty(warWingData, DataManagerWing.TypeProperty.AttackLevel) + "" + DataManagerWing.getProperty(warWingData, DataManagerWing.TypeProperty.DefenseLevel) + DataManagerWing.getProperty(warWingData, DataManagerWing.TypeProperty.HPLevel));
        attackLevelText.text = "等级." + DataManagerWing.getProperty(warWingData, DataManagerWing.TypeProperty.AttackLevel);
        defenseLevelText.text = "等级." + DataManagerWing.getProperty(warWingData, DataManagerWing.TypeProperty.DefenseLevel);
        lifeLevelText.text = "等级." + DataManagerWing.getProperty(warWingData, DataManagerWing.TypeProperty.HPLevel);

        ImageUtil.SetSprite(roleGradeImg, warWingData.Pinji);
        SetSlider(lifeSlider, DataManagerWing.getHP(warWingData), warWingData.HpMax);
        SetSlider(defenseSlider, DataManagerWing.getDefense(warWingData), warWingData.deftendMax);
        SetSlider(attackSlider, DataManagerWing.getAttack(warWingData), warWingData.attackMax);

    }



    /// <summary>
    /// Stored value is the current-to-maximum ratio, e.g. 30 of 120 gives 0.25; a zero maximum
    /// gives a non-finite result from float division.
    /// </summary>
    public void SetSlider(Slider slider, float curNum, float maxNum)
    {
        slider.value = curNum / maxNum;
    }
    public void SetImgFill(Image img, float curCount, int maxCount)
    {
        img.fillAmount = curCount / maxCount;
    }
    #endregion

    #region 商店
    public void OnClickStoreBtn()
    {
        ShopUI.Show();
    }
    #endregion

    #region ui动画
    /// <summary>
    /// Waits one frame so the trigger is set after the panel has finished enabling.
    /// </summary>
    IEnumerator PlayUIInAnim()
    {

        yield return null;
        selfAnim.SetTrigger("WarWingMoveIn");
        StopCoroutine(PlayUIInAnim());
    }

    IEnumerator PlayUIOutAnim()
    {

        yield return null;
        selfAnim.SetTrigger("WarWingMoveOut");
        StopCoroutine(PlayUIOutAnim());
    }

    public void OnClose()
    {
        modelShow.ClearModel("Wing");
        UPanelManager.Instance.HidePanel(c_name);
    }
    #endregion 

    /// <summary>
    /// Moves the model back, reopens RoleUI and starts the exit animation; the model is cleared and
    /// the panel hidden only in OnClose.
    /// </summary>
    public void OnCloseBtnClick()
    {
        modelShow.MoveLeft();
        RoleUI.Show(false, 2);
        StartCoroutine(PlayUIOutAnim());


    }

    /// <summary>
    /// Role id steps in line with the wing id, which relies on roles and wings being ordered
    /// one-to-one. Past warWingEnd both wrap back to their start ids.
    /// </summary>
    public void OnNextWingClick()
    {
        if (curWarWingId >= warWingEnd)
        {
            curWarWingId = warWingStart;
            RoleUI.Instance.curRoleId = DataManagerRole.getIDStart();
        }
        else
        {
            curWarWingId++;
            RoleUI.Instance.curRoleId += 1;
        }
        // Requires a config row for every id between the bounds; a gap makes the [0] index fail.
        warWingData = UDataManager.Find<UDataWingsConfig>("id", curWarWingId.ToString())[0];
        modelShow.ClearModel("Wing");
        Refesh();
        MusicManager.instance.PlayWingSelect(curWarWingId - DataManagerWing.getIDStart());

    }

    public void OnPreWingClick()
    {
        if (curWarWingId <= warWingStart)
        {
            curWarWingId = warWingEnd;
            // Wraps to the last role id, e.g. a start of 1 and a count of 5 gives 5.
            RoleUI.Instance.curRoleId = DataManagerRole.getIDStart() + DataManagerRole.getCount() - 1;
        }
        else
        {
            curWarWingId--;
            RoleUI.Instance.curRoleId -= 1;
        }
        warWingData = UDataManager.Find<UDataWingsConfig>("id", curWarWingId.ToString())[0];
        modelShow.ClearModel("Wing");
        Refesh();
        MusicManager.instance.PlayWingSelect(curWarWingId - DataManagerWing.getIDStart());
    }

    #region 按钮
    public void OnStoreBtnClick()
    {

    }

    /// <summary>
    /// After a confirmed purchase only the ownership view and buttons change; names and stats are
    /// left as they are.
    /// </summary>
    public void OnBuyBtnClick()
    {
        DataManager.dealPay(warWingData,
            UDealPayReason.NEW,
            delegate (bool IsConfirm)
            {
                if (IsConfirm)
                {
                    modelShow.PlayUpgradeEffect("Wing");

                    RefeshWingState();
                    RefeshBtnState();
                    UPanelManager.Instance.ShowTips(warWingData.name + "购买成功！");
                    MusicManager.instance.PlayUpWing();
                }
            }, PagesId.翅膀);
    }

    /// <summary>
    /// One level up changes levels, stats and fight value, so those are redrawn along with the
    /// buttons, but the model and currency are not.
    /// </summary>
    public void OnUpGradeBtnClick()
    {
        DataManager.dealPay(warWingData, UDealPayReason.LEVEL_UP,
        delegate (bool IsConfirm)
        {
            if (IsConfirm)
            {
                RefeshBtnState();
                RefeshAttrLevelItem();
                RefeshShowInfo();
                RefeshFight();
                modelShow.PlayUpgradeEffect("Wing");
                UPanelManager.Instance.ShowTips("恭喜你升级成功！");                
                MusicManager.instance.PlayUpWing();
            }
        }, PagesId.翅膀);


    }

    /// <summary>
    /// One-key max level can change every part of the view, so the full Refesh runs.
    /// </summary>
    public void OnOnekeyUpGradeBtnClick()
    {
        DataManager.dealPay(warWingData, UDealPayReason.LEVEL_UP_MAX,
        delegate (bool isConfirm)
        {
            if (isConfirm)
            {
                modelShow.PlayUpgradeEffect("Wing");
                UPanelManager.Instance.ShowTips("满级成功，全属性提升！");
                Refesh();
                MusicManager.instance.PlayUpWing();
            }
        }, PagesId.翅膀
        );
    }
    #endregion 

    /// <summary>
    /// Kept as a field, so a grade not matched in GetFightValue returns the last computed value.
    /// </summary>
    int fightValue = 0;
    public void RefeshFight()
    {
        fightText.text = GetFightValue().ToString();
    }

    int GetFightValue()
    {
        // Grade is the token after the first underscore in Pinji. For grade S at level 3 the value
        // is (800 + 300) times DataController's FightValue; A, B, C and SSS use bases of 700, 600,
        // 500 and 1000.
        switch (warWingData.Pinji.Split('_')[1])
        {
            case "A":
                fightValue = (700 + 100 * DataManager.getLevel(warWingData)) * DataController.instance.FightValue;
                break;
            case "B":
                fightValue = (600 + 100 * DataManager.getLevel(warWingData)) * DataController.instance.FightValue;
                break;
            case "C":
                fightValue = (500 + 100 * DataManager.getLevel(warWingData)) * DataController.instance.FightValue;
                break;
            case "S":
                fightValue = (800 + 100 * DataManager.getLevel(warWingData)) * DataController.instance.FightValue;
                break;
            case "SSS":
                fightValue = (1000 + 100 * DataManager.getLevel(warWingData)) * DataController.instance.FightValue;
                break;
            default:
                break;
        }
        return fightValue;

    }

}
