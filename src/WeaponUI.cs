/*
 * Drives a singleton weapon panel for one role's equipment. It shows the name, grade icon, stat
 * sliders, fight value and 3D model, and turns on the buy, upgrade or evolution buttons that fit
 * the ownership state. On enable it takes the role from RoleUI and resolves that role's current
 * equipment into curWeaponData. It then runs Refesh and subscribes to DataManager so coin and
 * diamond counts follow data changes; disable unsubscribes. The next and previous buttons move
 * curWeaponData and curRoleId together and write the role back to RoleUI. Every purchase goes
 * through DataManager.dealPay and refreshes only when the callback confirms.
 */
using Data;
using DG.Tweening;
using JalbeRix;
using Howin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponUI : UPanelBase<WeaponUI>
{
    /// <summary>
    /// Panel name passed to UPanelManager.OpenPanel; nameof makes it "WeaponUI".
    /// </summary>
    static string c_name = nameof(WeaponUI);
    [HowinInspectorLabel("UI进场动画时间")]
    public float UIInAnimDelayTime;
    [HowinInspectorLabel("UI出场动画时间")]
    public float UIOutAnimDelayTime;

    public Text coinCountText;
    public Text dimonCountText;
    public Text weaponNameText;
    public Text nextWeaponNameText1;
    public Text nextWeaponNameText2;
    public Text fightCountText;

    /// <summary>
    /// RefeshGameState indexes oneKeyUpGradeBtnObj with the same index as this list, so that list
    /// needs at least as many entries.
    /// </summary>
    public List<GameObject> buyBtnObjLst;
    public List<GameObject> oneKeyUpGradeBtnObj;
    public GameObject alreadyMaxlevelbtnObj;
    public GameObject getWeaponShowObj;
    public GameObject notGetWeaponShowObj;
    [HideInInspector]
    public int curWeaponId;
    [HideInInspector]
    public UDataEquip curWeaponData;
    public Image weaponImg1;
    public Image curNotBuyNextWeaponImg;
    public Image weaponImg2;
    public Image curNotBuyGradeImg;
    public Image curNotBuyNextGradeImg;
    public Image curBuyGradeImg;
    public Image weaponImg;
    public Slider lifeSlider;
    public Slider defenseSlider;
    public Slider attackSlider;
    public Animator selfAnim;
    public PayButtonConfig buyBtnPayConfig;
    public PayButtonConfig oneKeyUpGradePayConfig;

    public PayButtonConfig buyBtnPayConfig2;
    public PayButtonConfig oneKeyUpGradePayConfig1;
    public PayButtonConfig buyBtnPayConfig1;
    public PayButtonConfig upGradePayConfig;
    public List<PayButtonConfig> oneKeyEvelutionBtnPayConfigLst;
    public GameObject oneKeyEvelutionBtnObj;
    public PayButtonConfig oneKeyEvelutionBtnPayConfig;
    public List<GameObject> oneKeyEvelutionBtnObjLst;
    public GameObject UpGradeEffectObj;
    [HideInInspector]
    public ModelShow modelShow { get { return ModelShow.Instance; } }
    public GameObject rendererObj;
    /// <summary>
    /// Moves in step with the weapon on next or previous, is written back to
    /// RoleUI.Instance.curRoleId, and is passed to ShowSmallVideo.
    /// </summary>
    int curRoleId;
    public List<DOTweenAnimation> doTweenLst;
    public Image gradeImg;
    public Text fightText;
    public Text fightText1;
    /// <summary>
    /// Holds the last computed value, so a grade that matches no case in GetFightValue returns the
    /// previous result (0 before any match).
    /// </summary>
    int fightValue = 0;
    /// <summary>
    /// Opens the panel by name first, so Instance is used only after OpenPanel. It then starts the
    /// in animation on it and sets its local z to -2000.
    /// </summary>
    public static void Show(UDataRole roleData = null)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null, true);
        Instance.StartCoroutine(Instance.PlayUIIn());
        Instance.transform.setLocalZ(-2000);
    }

    public override void _Awake()
    {
        base._Awake();
        Init();
    }

    void Start()
    {
        // Tweens are restarted here once and again on every enable.
        RefeshDoTween();
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        // Without a RoleUI instance nothing is set up: curWeaponData keeps its old value and no
        // data listener is added.
        if(RoleUI.Instance == null)
            return;
        
        curRoleId = RoleUI.Instance.curRoleId;
        specialBackFunction = OnCloseBtnClick;
        // If the role has no current equipment, its first equipment is used, which needs a
        // non-empty list. The result is then resolved again through
        // DataManagerEquip.getEquipCurrent.
        curWeaponData = DataManagerRole.getEquipCurrent(DataManagerRole.getDataByID(RoleUI.Instance.curRoleId));
        if (curWeaponData == null)
            curWeaponData = DataManagerRole.getEquips(DataManagerRole.getDataByID(RoleUI.Instance.curRoleId))[0];
        curWeaponData = DataManagerEquip.getEquipCurrent(curWeaponData);
        curWeaponId = curWeaponData.id;
        PlayWeaponSound();
        Refesh();
        // Paired with removeListener in _OnDisable, so each enable adds exactly one subscription.
        DataManager.addListener(listener);
        RefeshDoTween();
    }

    public override void _OnDisable()
    {
        base._OnDisable();
        DataManager.removeListener(listener);
    }

    /// <summary>
    /// The changed id is ignored; any data change refreshes only the coin and diamond texts.
    /// </summary>
    void listener(int id)
    {
        RefeshStoreItem();
    }

    #region Refesh
    void RefeshStoreItem()
    {
        dimonCountText.text = DataManager.getCount((int)ItemIDCustom.Diamond).ToString();
        coinCountText.text = DataManager.getCount((int)ItemIDCustom.Coin).ToString();
    }

    public void Init()
    {
    }

    /// <summary>
    /// Every step reads curWeaponData, so callers set it (and curWeaponId) before calling.
    /// </summary>
    public void Refesh()
    {
        RefeshStoreItem();

        RefeshPayConfig();

        RefeshGameState();

        RefesInfo();

        RefeshModel();
        ShowSmallVedio();
        RefeshFight();
    }

    public void RefeshDoTween()
    {
        for(int i = 0; i < doTweenLst.Count; i++)
        {
            doTweenLst[i].DORestart(true);
        }
    }

    /// <summary>
    /// Writes Weapon_Id 1 for an unowned first-evolution weapon and 2 otherwise, using the same
    /// condition as PlayWeaponSound. It then shows the video for curRoleId on rendererObj.
    /// </summary>
    public void ShowSmallVedio()
    {
        if (DataManager.isGet(curWeaponData) == false && curWeaponData.evolution == 1)
        {
            UGameDataManager.setVal(GameData.Weapon_Id, 1);
        }
        else
        {
            UGameDataManager.setVal(GameData.Weapon_Id, 2);
        }
        LTUIInterface.instance.mInf.ShowSmallVideo(rendererObj, curRoleId);
    }

    public void RefeshModel()
    {
        // An owned weapon at evolution 1 shows the model of the next id, e.g. id 4001 shows 4002.
        // Every other case shows its own id.
        if (curWeaponData.evolution == 1 && DataManager.isGet(curWeaponData))
        {
            modelShow.ShowModel(curWeaponData.id + 1, "equipment", true);
        }
        else
            modelShow.ShowModel(curWeaponData.id, "equipment", true);
    }

    public void RefesInfo()
    {
        ImageUtil.SetSprite(gradeImg, curWeaponData.pinji);
        weaponNameText.text = curWeaponData.name;
        // At evolution 1 the next evolution, fetched by index curWeaponData.evolution, supplies
        // the preview name and icon.
        if (curWeaponData.evolution == 1)
        {
            nextWeaponNameText1.text = DataManagerEquip.getEquipByIndex(curWeaponData, curWeaponData.evolution).name;
            ImageUtil.SetSprite(weaponImg1, curWeaponData.icon);
            ImageUtil.SetSprite(curNotBuyNextWeaponImg, DataManagerEquip.getEquipByIndex(curWeaponData, curWeaponData.evolution).icon);
        }
        else
        {
            nextWeaponNameText2.text = curWeaponData.name;
            ImageUtil.SetSprite(weaponImg2, curWeaponData.icon);
        }
        // Runs after both branches, so nextWeaponNameText2 always ends up with the current name.
        nextWeaponNameText2.text = curWeaponData.name;
        ImageUtil.SetSprite(weaponImg, curWeaponData.icon);
        // Life and defence are current level over max level, e.g. hp 100, hpInc 10, level 2, max 5
        // gives 120/150 = 0.8. Attack divides by attackMax instead.
        SetSlider(lifeSlider, curWeaponData.hp + DataManager.getLevel(curWeaponData) * curWeaponData.hpInc, curWeaponData.hp + DataManager.getLevelMax(curWeaponData) * curWeaponData.hpInc);
        SetSlider(attackSlider, curWeaponData.attack + DataManager.getLevel(curWeaponData) * curWeaponData.attackInc, curWeaponData.attackMax);
        SetSlider(defenseSlider, curWeaponData.defence + DataManager.getLevel(curWeaponData) * curWeaponData.defenceInc, curWeaponData.defence + DataManager.getLevelMax(curWeaponData) * curWeaponData.defenceInc);
    }

    /// <summary>
    /// Float division, so a maxNum of 0 gives infinity or NaN rather than an exception.
    /// </summary>
    public void SetSlider(Slider slider, float curNum, float maxNum)
    {
        slider.value = curNum / maxNum;
    }

    /// <summary>
    /// Chooses among three states. Unowned shows buy buttons. Owned below max level shows one-key
    /// upgrade and, below evolution 2, the single evolution button. Owned at max level shows the
    /// evolution button list below evolution 2, else the max-level marker.
    /// </summary>
    public void RefeshGameState()
    {
        if (DataManager.isGet(curWeaponData))
        {
            if (DataManager.isMaxLevel(curWeaponData) == false)
            {
                for (int i = 0; i < buyBtnObjLst.Count; i++)
                {
                    buyBtnObjLst[i].SetActive(false);
                    oneKeyUpGradeBtnObj[i].SetActive(true);
                }
                for (int i = 0; i < oneKeyEvelutionBtnObjLst.Count; i++)
                {
                    oneKeyEvelutionBtnObjLst[i].SetActive(false);
                }
                if (curWeaponData.evolution == 2)
                    oneKeyEvelutionBtnObj.SetActive(false);
                else
                    oneKeyEvelutionBtnObj.SetActive(true);
                alreadyMaxlevelbtnObj.SetActive(false);
            }
            else
            {

                for (int i = 0; i < buyBtnObjLst.Count; i++)
                {
                    buyBtnObjLst[i].SetActive(false);
                    oneKeyUpGradeBtnObj[i].SetActive(false);
                    oneKeyEvelutionBtnObj.SetActive(false);
                }
                // At max level, evolution 2 has nothing further to buy, so only the max-level
                // marker shows.
                if (curWeaponData.evolution == 2)
                {
                    for (int i = 0; i < oneKeyEvelutionBtnObjLst.Count; i++)
                    {
                        oneKeyEvelutionBtnObjLst[i].SetActive(false);
                    }
                    alreadyMaxlevelbtnObj.SetActive(true);
                }
                else
                {
                    for (int i = 0; i < oneKeyEvelutionBtnObjLst.Count; i++)
                    {
                        oneKeyEvelutionBtnObjLst[i].SetActive(true);
                    }
                    alreadyMaxlevelbtnObj.SetActive(false);
                }
            }
            getWeaponShowObj.SetActive(true);
            notGetWeaponShowObj.SetActive(false);
        }
        else
        {
            for (int i = 0; i < buyBtnObjLst.Count; i++)
            {
                buyBtnObjLst[i].SetActive(true);
                oneKeyUpGradeBtnObj[i].SetActive(false);
            }
            for (int i = 0; i < oneKeyEvelutionBtnObjLst.Count; i++)
            {
                oneKeyEvelutionBtnObjLst[i].SetActive(false);
            }
            oneKeyEvelutionBtnObj.SetActive(false);
            getWeaponShowObj.SetActive(false);
            notGetWeaponShowObj.SetActive(true);
            alreadyMaxlevelbtnObj.SetActive(false);
        }
    }

    /// <summary>
    /// Each config gets the pay item for its reason, an availability check, a label and a button
    /// type. The checks read the curWeaponData field when evaluated, so they follow later weapon
    /// changes.
    /// </summary>
    public void RefeshPayConfig()
    {
        buyBtnPayConfig.init(
            DataManager.getPayItem(curWeaponData, UDealPayReason.买武器),
            () => DataManager.isGet(curWeaponData) == false,
            "购 买", null, TypeButtonPay.Buy);
        oneKeyUpGradePayConfig.init
            (DataManager.getPayItem(curWeaponData, UDealPayReason.武器一键满级),
             () => DataManager.isMaxLevel(curWeaponData) == false,
             "一键满级", null, TypeButtonPay.OneKeyMaxLevel);
        buyBtnPayConfig2.init(
            DataManager.getPayItem(curWeaponData, UDealPayReason.买武器),
            () => DataManager.isGet(curWeaponData) == false,
            "购 买", null, TypeButtonPay.Buy);
        oneKeyUpGradePayConfig1.init
            (DataManager.getPayItem(curWeaponData, UDealPayReason.武器一键满级),
             () => DataManager.isMaxLevel(curWeaponData) == false,
             "一键满级", null, TypeButtonPay.OneKeyMaxLevel);
        buyBtnPayConfig1.init(
            DataManager.getPayItem(curWeaponData, UDealPayReason.买武器),
            () => DataManager.isGet(curWeaponData) == false,
            "购 买", null, TypeButtonPay.Buy);
        upGradePayConfig.init(
            DataManager.getPayItem(curWeaponData, UDealPayReason.武器升级),
            () => DataManager.isMaxLevel(curWeaponData) == false,
            "升 级", null, TypeButtonPay.Upgrade);
        // The next entry in the weapon's chain; when there is none, the evolution configs are not
        // re-initialised and keep their earlier setup.
        UDataEquip _nextWeaponData = DataManagerEquip.getEquipByIndex(curWeaponData, DataManagerEquip.getEquipIndex(curWeaponData) + 1);
        if (_nextWeaponData != null)
        {
            oneKeyEvelutionBtnPayConfig.init
                (DataManager.getPayItem(_nextWeaponData, UDealPayReason.买武器),
                 () => DataManager.isGet(_nextWeaponData) == false,
                 "一键进化", null, TypeButtonPay.Buy);
            for (int i = 0; i < oneKeyEvelutionBtnPayConfigLst.Count; i++)
            {
                oneKeyEvelutionBtnPayConfigLst[i].init
                    (DataManager.getPayItem(_nextWeaponData, UDealPayReason.买武器),
                     () => DataManager.isGet(_nextWeaponData) == false,
                     "一键进化", null, TypeButtonPay.Buy);
            }
        }
    }

    #endregion

    #region OnClick
    public void OnClickStoreBtn()
    {
        ShopUI.Show();
    }

    /// <summary>
    /// Starts the out animation and reopens RoleUI but does not hide this panel; OnClose clears the
    /// model and hides it.
    /// </summary>
    public void OnCloseBtnClick()
    {
        modelShow.MoveRight();
        StartCoroutine(PlayUIOut());
        RoleUI.Show(false, 2);
    }

    public void OnClose()
    {
        modelShow.ClearModel("equipment");
        HidePanelSelf(false);
    }

    IEnumerator PlayUIIn()
    {
        // Waits one frame before setting the animator trigger.
        yield return null;
        selfAnim.SetTrigger("WeaponUIIn");
    }

    IEnumerator PlayUIOut()
    {
        yield return null;
        selfAnim.SetTrigger("WeaponUIOut");
    }

    /// <summary>
    /// Walks forward through equipment, moving curRoleId by one with each step. Past the last entry
    /// it wraps to the equipment at getIDStart and the first role id.
    /// </summary>
    public void OnNextWeaponBtnClick()
    {
        curWeaponData = DataManagerEquip.getEquipNext(curWeaponData);
        if (curWeaponData == null)
        {
            curWeaponData = DataManagerEquip.getEquipCurrent(DataManagerEquip.getDataByID(DataManagerEquip.getIDStart()));
            curRoleId = DataManagerRole.getIDStart();
        }
        else
        {
            curWeaponData = DataManagerEquip.getEquipCurrent(curWeaponData);
            curRoleId++;
        }
        RoleUI.Instance.curRoleId = curRoleId;
        curWeaponId = curWeaponData.id;

        RefeshDoTween();
        PlayWeaponSound();
        Refesh();
    }

    public void OnPreWeaponBtnClick()
    {
        curWeaponData = DataManagerEquip.getEquipPre(curWeaponData);
        if (curWeaponData == null)
        {
            // Going back past the first entry wraps to equipment 4013 and role getIDStart() + 5.
            curWeaponData = DataManagerEquip.getEquipCurrent(DataManagerEquip.getDataByID(4013));
            curRoleId = DataManagerRole.getIDStart() + 5;
        }
        else
        {
            curWeaponData = DataManagerEquip.getEquipCurrent(curWeaponData);
            curRoleId--;
        }
        RoleUI.Instance.curRoleId = curRoleId;
        curWeaponId = curWeaponData.id;

        RefeshDoTween();
        PlayWeaponSound();
        Refesh();
    }

    /// <summary>
    /// Integer index (id - start) / 3 * 2, plus 1 unless the weapon is unowned at evolution 1. E.g.
    /// start 4001, id 4007 gives 4, or 5 when owned.
    /// </summary>
    public void PlayWeaponSound()
    {
        if (DataManager.isGet(curWeaponData) == false && curWeaponData.evolution == 1)
        {
            MusicManager.instance.PlayEquipmentSelect((curWeaponId - DataManagerEquip.getIDStart()) / 3 * 2, 0);
        }
        else
        {
            MusicManager.instance.PlayEquipmentSelect((curWeaponId - DataManagerEquip.getIDStart()) / 3 * 2 + 1, 0);
        }
    }

    public void OnCurBuyBtnClick()
    {
        // The callback does nothing on false; on true it announces the weapon, plays the effect
        // and sound, and refreshes.
        DataManager.dealPay(curWeaponData, UDealPayReason.买武器, (isConfrim)=> {
            if (isConfrim)
            {
                USingletonMono<UPanelManager>.Instance.ShowTips("Congratulations you get " + curWeaponData.name);
                modelShow.PlayUpgradeEffect("equipment");
                MusicManager.instance.PlayEquipmentUpgrade(4001);
                Refesh();
            }
        }, PagesId.武器);
    }

    public void OnUpGradeBtnClick()
    {
        DataManager.dealPay(curWeaponData, UDealPayReason.武器升级, (isConfrim)=> {
            if (isConfrim)
            {
                USingletonMono<UPanelManager>.Instance.ShowTips("升级成功");
                modelShow.PlayUpgradeEffect("equipment");
                // Besides the model effect, this also restarts UpGradeEffectObj.
                PlayUpGradeEffect();
                MusicManager.instance.PlayEquipmentUpgrade(4001);
                Refesh();
            }
        }, PagesId.武器);
    }

    public void OnOneKeyUpGradeBtnClick()
    {
        DataManager.dealPay(curWeaponData, UDealPayReason.武器一键满级, (isConfrim)=> {
            if (isConfrim)
            {
                USingletonMono<UPanelManager>.Instance.ShowTips("一键满级成功");
                MusicManager.instance.PlayEquipmentUpgrade(4001);
                modelShow.PlayUpgradeEffect("equipment");
                Refesh();
            }
        }, PagesId.武器);
    }

    /// <summary>
    /// Buys the next entry in the chain and, once confirmed, switches the panel to it without
    /// changing curRoleId. At the end of the chain the click does nothing.
    /// </summary>
    public void OneKeyEvelutionBtnClick()
    {
        UDataEquip _nextWeaponData = DataManagerEquip.getEquipByIndex(curWeaponData, DataManagerEquip.getEquipIndex(curWeaponData) + 1);
        if (_nextWeaponData != null)
        {
            DataManager.dealPay(_nextWeaponData, UDealPayReason.买武器, (IsConfirm) => 
            {
                if (IsConfirm)
                {
                    curWeaponData = _nextWeaponData;
                    curWeaponId = curWeaponData.id;
                    PlayUpGradeEffect();
                    MusicManager.instance.PlayEquipmentUpgrade(4001);
                    modelShow.PlayUpgradeEffect("equipment");
                    Refesh();
                }
            }, PagesId.武器);
        }
    }
    #endregion

    /// <summary>
    /// Turning the object off and then on triggers its disable and enable again, so an effect
    /// already showing starts over.
    /// </summary>
    public void PlayUpGradeEffect()
    {
        UpGradeEffectObj.SetActive(false);
        UpGradeEffectObj.SetActive(true);
    }

    public void RefeshFight()
    {
        // GetFightValue runs once per text; both calls give the same value.
        fightText.text = GetFightValue().ToString();
        fightText1.text = GetFightValue().ToString();
    }

    /// <summary>
    /// pinji must contain "_" with the grade after it, or index 1 throws. Example: grade "A",
    /// evolution 1, level 2 gives (700 + 300) * FightValue = 1000 * FightValue.
    /// </summary>
    int GetFightValue()
    {
        // The base is 500 for C, 600 for B, 700 for A, 800 for S and 1000 for SSS. It gains 100
        // per evolution plus level and is scaled by DataController.instance.FightValue.
        switch (curWeaponData.pinji.Split('_')[1])
        {
            case "A":
                fightValue = (700 + 100 * (curWeaponData.evolution + DataManager.getLevel(curWeaponData))) * DataController.instance.FightValue;
                break;
            case "B":
                fightValue = (600 + 100 * (curWeaponData.evolution + DataManager.getLevel(curWeaponData))) * DataController.instance.FightValue;
                break;
            case "C":
                fightValue = (500 + 100 * (curWeaponData.evolution + DataManager.getLevel(curWeaponData))) * DataController.instance.FightValue;
                break;
            case "S":
                fightValue = (800 + 100 * (curWeaponData.evolution + DataManager.getLevel(curWeaponData))) * DataController.instance.FightValue;
                break;
            case "SSS":
                fightValue = (1000 + 100 * (curWeaponData.evolution + DataManager.getLevel(curWeaponData))) * DataController.instance.FightValue;
                break;
            // Other grades leave fightValue unchanged.
            default:
                break;
        }
        return fightValue;
    }
}
