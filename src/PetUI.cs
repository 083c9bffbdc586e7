/*
 * Runs a pet panel that pages through pet config entries and shows the selected entry's name,
 * level, skills, stat bars, fight value, model and particle effect, with buttons to buy, level up,
 * max out, evolve or deploy it. The selection is held in petData and curPetId, and every handler
 * ends in Refesh, which redraws each part from petData. Ids are grouped in threes from
 * DataManagerPetConfig.getIDStart(): (id - start) / 3 gives the group index for sounds and effect
 * lists, and (id - start) % 3 the place in the group. Payments change state only when dealPay's
 * callback reports confirmation.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Howin;
using LocalRank;
using UnityEngine;
using UnityEngine.UI;

public class PetUI : UPanelBase<PetUI>
{
    
    /// <summary>
    /// Panel name handed to UPanelManager.OpenPanel by Show.
    /// </summary>
    public static string c_name = "PetUI";
    
    [HowinInspectorLabel("UI进场动画延时")]
    public float UIInDelayTime = 0;
    [HowinInspectorLabel("UI出场动画延时")]
    public float UIOutDelayTime = 0;

    public Text petNameText;
    public Text fightNumText;

    public Text skillNameText1;
    public Text skillDescText1;
    public Image skillImg1;
    public Text skillNameText2;
    public Text skillDescText2;
    public Image skillImg2;

    public GameObject[] BuyBtnObjArr;
    public GameObject[] OnKeyUpGradeBtnObjArr;
    public GameObject alreayMaxLevelBtnObj;

    public Slider lifeSlider;
    public Slider defenseSlider;
    public Slider attackSlider;

    public Text dimonNumText;
    public Text coinNumText;

    public Image petImg;
    public Image petImg1;
    public Text petCurLevelNumText;
    public Text petNextLevelNunText;
    public GameObject fightBtnObj;

    public GameObject notGetShowObj;
    public GameObject getShowObj;

    /// <summary>
    /// Every handler that replaces petData sets this to petData.id, and the group index for sounds
    /// and effects is derived from it.
    /// </summary>
    [HideInInspector]
    public int curPetId; 
    [HideInInspector]
    public UDataPetConfig petData;

    public GameObject bigBuyBtn;

    public Animator selfAnim;

    public PayButtonConfig buyBtnPayConfig;
    public PayButtonConfig oneKeyUpGradePayConfig;
    public PayButtonConfig upGradeBtnPayConfig;

    public PayButtonConfig buyBtnPayConfig1;
    public PayButtonConfig oneKeyUpGradePayConfig1;
    public PayButtonConfig oneKeyEvelutionPayConfig1;

    public System.Collections.Generic.List<GameObject> oneKeyEvelutionObjLst;
    public System.Collections.Generic.List<PayButtonConfig> oneKeyEvelutionPayConfigLst;

    public GameObject upGradeBtnObj;

    /// <summary>
    /// Indexed by the group index (id - start) / 3, together with petEffectDelayTimeLst and
    /// etEffectDestoryTimeLst, so all three lists need an entry for each group.
    /// </summary>
    [HowinInspectorLabel("宠物粒子特效")]
    public System.Collections.Generic.List<GameObject> petEffectLst;
    [HowinInspectorLabel("宠物粒子特效播放延时")]
    public System.Collections.Generic.List<float> petEffectDelayTimeLst;
    [HowinInspectorLabel("宠物粒子特效父物体")]
    public Transform petEffectTransParent;
    [HowinInspectorLabel("宠物特效销毁时间")]
    public System.Collections.Generic.List<float> etEffectDestoryTimeLst;

    [HowinInspectorLabel("宠物单词升级特效")]
    public GameObject petUpGradeEffectObj;
    [HowinInspectorLabel("宠物单次升级特效父物体")]
    public Transform upGradeEffectParent;

    public GameObject rendererObj;
    public GameObject oneKeyEvelutionBtnObj;
    public PayButtonConfig oneKeyEvelutionBtnPayConfig;

    public Image petGradeImg;

    /// <summary>
    /// When false, PushPet returns at once and the start pet stays selected on open.
    /// </summary>
    public bool isNeedPush = true;

    public System.Collections.Generic.List<DOTweenAnimation> doTweenLst;
    public Text fightText;

    /// <summary>
    /// Kept between calls, because GetFightValue only assigns it for the five known grades.
    /// </summary>
    private int fightValue = 0;

    private ModelShow modelShow { get { return ModelShow.Instance; } }

    /// <summary>
    /// Opens the panel by name and, when asked, starts the move-in trigger coroutine on the
    /// instance.
    /// </summary>
    public static void Show(bool isNeedAnim = true)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        if (isNeedAnim)
        {
            Instance.StartCoroutine(Instance.PlayUIInAnim());
        }
        Instance.transform.setLocalZ(-1000);
    }

    private void Start()
    {
        RefeshDoTween();
    }

    /// <summary>
    /// Restarts each listed tween from its beginning, including its delay, so a pet switch or
    /// reopen replays them.
    /// </summary>
    public void RefeshDoTween()
    {
        for(int i=0;i<doTweenLst.Count; i++)
        {
            doTweenLst[i].DORestart(true);
        }
    }

    /// <summary>
    /// Wires the back action to the close handler, selects the pet and registers the data listener;
    /// the listener is removed again in _OnDisable, so the two calls must stay paired.
    /// </summary>
    public override void _OnEnable()
    {
        base._OnEnable();
        specialBackFunction = OnCloseBtnClick;
        Init();
        transform.setLocalZ(-500);
        DataManager.addListener(listener);
        RefeshDoTween();
        PlayPetSound();
    }

    public void PlayPetSound()
    {
        // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1 and each
        // sound has even odds; the argument is the group index, e.g. start 1000 and id 1007 give
        // 2.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            MusicManager.instance.PlaySelectPet((curPetId - DataManagerPetConfig.getIDStart()) / 3);
        }
        else
        {
            MusicManager.instance.PlayPetSkill((curPetId - DataManagerPetConfig.getIDStart()) / 3);
        }
    }

    public override void _OnDisable()
    {
        base._OnDisable();
        DataManager.removeListener(listener);
    }

    /// <summary>
    /// The id is ignored, so each notification redraws both currency counts.
    /// </summary>
    void listener(int id)
    {
        RefeshStoreItem();
    }

    void RefeshStoreItem()
    {
        dimonNumText.text = DataManager.getCount((int)ItemIDCustom.Diamond).ToString();
        coinNumText.text = DataManager.getCount((int)ItemIDCustom.Coin).ToString();
    }

    void Init()
    {
        // PushPet may replace curPetId, so it must run before the config is looked up;
        // getPetCurrent then maps that entry to the one it returns as current.
        curPetId = DataManagerPetConfig.getIDStart();
        PushPet();
        petData = DataManagerPetConfig.getDataByID(curPetId);
        petData = DataManagerPetConfig.getPetCurrent(petData);
        Refesh();
    }

    /// <summary>
    /// Both flags reach only RefeshPetModel: purchases pass (true, false) to reshow the model
    /// without the particle effect, and level-ups pass (false, false) to leave both untouched.
    /// </summary>
    private void Refesh(bool isNeedRefeshModel = true,bool isEffect = true)
    {
        RefeshStoreItem();
        RefeshPetModel(isNeedRefeshModel,isEffect);
        RefeshPetInfo();
        RefeshBtnState();
        RefeshGetState();
        RefeshPetAttr();
        RefeshPayConfig();
        RefeshSmallVideo();
        RefeshFight();
        RefeshBigBuyBtn();
    }

    public void RefeshBigBuyBtn()
    {
        // Owned pets never show the large buy button; for unowned ones it is shown only when
        // PushControl returns 1.
        if (DataManager.isGet(petData))
        {
            bigBuyBtn.SetActive(false);
        }
        else
        {
            if(PushControl.Instance.GetPackageBigButtonValue() == 1)
            {
                bigBuyBtn.SetActive(true);
            }
            else
            {
                bigBuyBtn.SetActive(false);
            }
        }
    }

    void RefeshSmallVideo()
    {
        LTUIInterface.instance.mInf.ShowSmallVideo(rendererObj, petData.id);
    }

    public void RefeshPetModel(bool isNeedRefeshModel = true,bool isEffect = true)
    {
        if (isNeedRefeshModel)
        {
            // Evolution 1 that is owned shows the model with the next id instead of its own, and
            // returns before PlayEffect, so no particle effect plays for that case; the earlier
            // pet's effects, shown or pending, are cleared as PlayEffect would.
            if (petData.evolution == 1 && DataManager.isGet(petData))
            {
                modelShow.ShowModel(petData.id + 1, "pet", true);
                if (isEffect)
                {
                    StopAllCoroutines();
                    HidePetEffectt();
                }
                return;
            }
            else
            {
                modelShow.ShowModel(petData.id, "pet", true);
            }
        }
        // Also reached when the model isn't reshown, so an effect can replay over the model
        // already on screen.
        if (isEffect)
        {
            PlayEffect(petData.id);
        }
    }

    public void RefeshPetInfo()
    {
        petNameText.text = petData.name;
        petCurLevelNumText.text = DataManager.getLevel(petData).ToString();
        petNextLevelNunText.text = (DataManager.getLevel(petData) + 1).ToString();
        petGradeImg.SetSprite(petData.Pinji);
        // At max level with evolution 2 the next-level text repeats the current level, e.g. 10 and
        // 10 rather than 10 and 11.
        if (DataManager.isMaxLevel(petData) && petData.evolution == 2)
        {
            petNextLevelNunText.text = DataManager.getLevel(petData).ToString();
        }

        // Each describe string is split on commas into sprite name, skill name and description;
        // fewer than three parts throws, and text after a third comma isn't shown.
        string[] skillInfoArr = GetSkillInfo(petData.describe1);
        skillImg1.SetSprite(skillInfoArr[0]);
        skillNameText1.text = skillInfoArr[1];
        skillDescText1.text = skillInfoArr[2];

        skillInfoArr = GetSkillInfo(petData.describe2);
        skillImg2.SetSprite(skillInfoArr[0]);
        skillNameText2.text = skillInfoArr[1];
        skillDescText2.text = skillInfoArr[2];

        petImg.SetSprite(petData.icon);
        petImg1.SetSprite(petData.icon);
    }

    public void RefeshBtnState()
    {
        // Four states: not owned shows the buy set; owned below max shows the level-up set plus
        // one-key evolution unless at evolution 2; owned at max shows the evolution objects, or at
        // evolution 2 the max-level marker instead.
        if (DataManager.isGet(petData))
        {
            if (DataManager.isMaxLevel(petData))
            {
                if (petData.evolution == 2)
                {
                    HideAndShowBtn();

                    for(int i = 0;i< oneKeyEvelutionObjLst.Count; i++)
                    {
                        oneKeyEvelutionObjLst[i].SetActive(false);
                    }
                    upGradeBtnObj.SetActive(false);
                    alreayMaxLevelBtnObj.SetActive(true);
                }
                else
                {
                    HideAndShowBtn();

                    for (int i = 0; i < oneKeyEvelutionObjLst.Count; i++)
                    {
                        oneKeyEvelutionObjLst[i].SetActive(true);
                    }
                    upGradeBtnObj.SetActive(false);
                    alreayMaxLevelBtnObj.SetActive(false);
                }

                oneKeyEvelutionBtnObj.SetActive(false);
            }
            else
            {
                HideAndShowBtn(OnKeyUpGradeBtnObjArr);

                fightBtnObj.SetActive(true);
                alreayMaxLevelBtnObj.SetActive(false);

                for (int i = 0; i < oneKeyEvelutionObjLst.Count; i++)
                {
                    oneKeyEvelutionObjLst[i].SetActive(false);
                }
                if(petData.evolution == 2)
                {
                    oneKeyEvelutionBtnObj.SetActive(false);
                }
                else
                {
                    oneKeyEvelutionBtnObj.SetActive(true);
                }

            }

            // Overrides the fight button state set above: it is hidden whenever this entry is
            // already the current pet.
            if (DataManager.getDataCurrent(UDataType.PET, petData.id) == petData.id)
            {
                fightBtnObj.SetActive(false);
            }
            else
            {
                fightBtnObj.SetActive(true);
            }
        }
        else
        {
            HideAndShowBtn(BuyBtnObjArr);
            fightBtnObj.SetActive(false);
            oneKeyEvelutionBtnObj.SetActive(false);
            for (int i = 0; i < oneKeyEvelutionObjLst.Count; i++)
            {
                oneKeyEvelutionObjLst[i].SetActive(false);
            }
            alreayMaxLevelBtnObj.SetActive(false);
        }

        
    }

    public void RefeshPayConfig()
    {
         // Each predicate lambda reads the petData field when it runs, not when init is called, so
         // after a pet switch it tests the newly selected entry.
         buyBtnPayConfig.init(DataManager.getPayItem(petData, UDealPayReason.BUY, 1), () => !DataManager.isGet(petData), "购 买", null, TypeButtonPay.ONLY_COUNT);
         oneKeyUpGradePayConfig.init(DataManager.getPayItem(petData, UDealPayReason.ONKEY_UPLEVEL, 1), () => !DataManager.isMaxLevel(petData), "一键满级", null, TypeButtonPay.GROWING_COST);
         buyBtnPayConfig1.init(DataManager.getPayItem(petData, UDealPayReason.BUY, 1), () => !DataManager.isGet(petData), "购 买", null, TypeButtonPay.ONLY_COUNT);
         oneKeyUpGradePayConfig1.init(DataManager.getPayItem(petData, UDealPayReason.ONKEY_UPLEVEL, 1), () => !DataManager.isMaxLevel(petData), "一键满级", null, TypeButtonPay.GROWING_COST);
         upGradeBtnPayConfig.init(DataManager.getPayItem(petData, UDealPayReason.UPLEVEL, 1), () => !DataManager.isMaxLevel(petData), "升 级", null, TypeButtonPay.GROWING_VIDEO);

         // The evolution configs are re-initialised only when a next evolution exists; otherwise
         // they keep what they were last given. _nextPetData is a local, so those lambdas stay
         // bound to this call's entry.
         UDataPetConfig _nextPetData = DataManagerPetConfig.getPetByEvolution(petData,petData.evolution + 1);
         if (_nextPetData!=null)
         {
             oneKeyEvelutionBtnPayConfig.init(DataManager.getPayItem(_nextPetData, UDealPayReason.BUY, 1), () => !DataManager.isGet(_nextPetData), "一键进化", null, TypeButtonPay.ONLY_COUNT);
             oneKeyEvelutionPayConfig1.init(DataManager.getPayItem(_nextPetData, UDealPayReason.BUY, 1), () => !DataManager.isGet(_nextPetData), "一键进化", null, TypeButtonPay.ONLY_COUNT);
             for(int i = 0; i < oneKeyEvelutionPayConfigLst.Count; i++)
             {
                 oneKeyEvelutionPayConfigLst[i].init(DataManager.getPayItem(_nextPetData, UDealPayReason.BUY, 1), () => !DataManager.isGet(_nextPetData), "一键进化", null, TypeButtonPay.ONLY_COUNT);
             }
         }
    }

    /// <summary>
    /// Hides both button sets first, so passing either set ends with only that one shown; null
    /// leaves both hidden.
    /// </summary>
    void HideAndShowBtn(GameObject[] btnArr = null)
    {
        for (int i = 0; i < BuyBtnObjArr.Length; i++)
        {
            BuyBtnObjArr[i].SetActive(false);
        }
        for (int i = 0; i < OnKeyUpGradeBtnObjArr.Length; i++)
        {
            OnKeyUpGradeBtnObjArr[i].SetActive(false);
        }

        if (btnArr != null)
        {
            for (int i = 0; i < btnArr.Length; i++)
            {
                btnArr[i].SetActive(true);
            }
        }
    }

    public string[] GetSkillInfo(string skillStr)
    {
        return skillStr.Split(',');
    }

    /// <summary>
    /// 刷新是否已经获得
    /// </summary>
    void RefeshGetState()
    {
        // An entry counts as obtained here when its count is above zero.
        if (DataManager.getCount(petData) > 0)
        {
            notGetShowObj.SetActive(false);
            getShowObj.SetActive(true);
        }
        else
        {
            notGetShowObj.SetActive(true);
            getShowObj.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新宠物属性
    /// </summary>
    public void RefeshPetAttr()
    {
        // Each bar is base plus per-level increase over the configured maximum, e.g. base 20,
        // increase 5, level 4 and max 80 give 40 / 80 = 0.5.
        SetSlider(lifeSlider, petData.crit + petData.critInc * DataManager.getLevel(petData), petData.critMax);
        SetSlider(attackSlider, petData.attack + petData.attackInc * DataManager.getLevel(petData), petData.attackMax);
        SetSlider(defenseSlider, petData.defence + petData.defenceInc * DataManager.getLevel(petData), petData.defenceMax);
    }

    public void SetSlider(Slider slider, float curNum,float maxNum)
    {
        slider.value = curNum / maxNum;
    }

    /// <summary>
    /// maxCount is promoted to float, so 3 of 4 gives 0.75 rather than 0.
    /// </summary>
    public void SetImgFill(Image img, float curCount, int maxCount){    // 利用照片fill值，刷新进度
        img.fillAmount = curCount / maxCount;
    }

    public void OnClickStoreBtn()
    {
        ShopUI.Show();
    }

    /// <summary>
    /// Starts the move-out trigger and clears particle effects but leaves the panel open; Close is
    /// what clears the pet model and hides the panel.
    /// </summary>
    public void OnCloseBtnClick()
    {
        RoleUI.Show(false);
        HidePetEffectt();
        StartCoroutine(PlayUIOutAnim());
        modelShow.MoveRight();
    }


    public void Close()
    {
        modelShow.ClearModel("pet");
        HidePanelSelf(false);
    }

    IEnumerator PlayUIInAnim()
    {
        // The trigger is set one frame after the coroutine starts, not during the call that
        // started it.
        yield return null;
        selfAnim.SetTrigger("PetUIMoveIn");
    }

    IEnumerator PlayUIOutAnim()
    {
        yield return null;
        selfAnim.SetTrigger("PetUIMoveOut");
    }

    public void OnNextPetClick()
    {
        // When getPetNext returns null, selection wraps to the start entry, mapped through
        // getPetCurrent as in Init.
        petData = DataManagerPetConfig.getPetNext(petData);
        if (petData == null)
        {
            petData = DataManagerPetConfig.getPetCurrent(DataManagerPetConfig.getDataByID(DataManagerPetConfig.getIDStart()));
        }
        curPetId = petData.id;
        RefeshDoTween();
        Refesh();
        PlayPetSound();
    }

    public void OnPrePetClick()
    {
        print("OnPrePetClick");
        petData = DataManagerPetConfig.getPetPre(petData);
        if(petData == null)
        {
            // With no previous entry, the id 12 above the start id is looked up and mapped through
            // getPetCurrent.
            petData = DataManagerPetConfig.getPetCurrent(DataManagerPetConfig.getDataByID(DataManagerPetConfig.getIDStart() + 12));
        }
        curPetId = petData.id;
        RefeshDoTween();
        Refesh();
        PlayPetSound();
    }

    public void OnBuyPetBtnClick()
    {
        // On confirmation the bought pet becomes current in both DataManager and UGameDataManager,
        // and the panel is redrawn without replaying the particle effect.
        DataManager.dealPay(petData, UDealPayReason.BUY, (IsConfirm) => 
        {
            if (IsConfirm)
            {
                DataManager.setDataCurrent(UDataType.PET, petData.id);
                UGameDataManager.setVal(GameData.Pet_Id, petData.id);
                Refesh(true,false);
                modelShow.PlayUpgradeEffect("pet");
                // Stores the purchase time as a culture-formatted DateTime string under the pet's
                // name followed by ProduceTime.
                UPlayerUtils.Save(petData.name+"ProduceTime", System.DateTime.Now.ToString());
                
                USingletonMono<UPanelManager>.Instance.ShowTips(petData.name + "购买成功！");

                MusicManager.instance.PlayUpgradePet(curPetId - DataManagerPetConfig.getIDStart());
            }
        }, PagesId.宠物);
    }

    public void UpGradeBtnClick()
    {
        // Guarded so no payment starts at max level; the redraw keeps the model and particle
        // effect and plays the single-level effect instead.
        if (!DataManager.isMaxLevel(petData))
        {
            DataManager.dealPay(petData, UDealPayReason.UPLEVEL, (IsConfirm) =>
            {
                if (IsConfirm)
                {
                    USingletonMono<UPanelManager>.Instance.ShowTips("恭喜你宠物成功升级");
                    modelShow.PlayUpgradeEffect("pet");
                    PlayUpGradeEffect();
                    Refesh(false, false);
                    MusicManager.instance.PlayUpgradePet(curPetId - DataManagerPetConfig.getIDStart());
                }
            }, PagesId.宠物);
        }
    }

    /// <summary>
    /// 一键满级
    /// </summary>
    public void OnOnKeyUpGradeBtnClick()
    {
        // No max-level check here; at max level RefeshBtnState hides the one-key buttons.
        DataManager.dealPay(petData, UDealPayReason.ONKEY_UPLEVEL, (IsConfirm) =>
        {
            if (IsConfirm)
            {
                USingletonMono<UPanelManager>.Instance.ShowTips("恭喜你宠物成功升级");
                modelShow.PlayUpgradeEffect("pet");
                Refesh(false, false);

                MusicManager.instance.PlayUpgradePet(curPetId - DataManagerPetConfig.getIDStart());
            }
        }, PagesId.宠物);
    }

    public void OnOneKeyEvelutionBtnClick()
    {
        // Pays for the next evolution's entry as a purchase; on confirmation the panel switches to
        // that entry, makes it current and does a full redraw, replaying model and effect.
        UDataPetConfig _nextPetData = DataManagerPetConfig.getPetByEvolution(petData, petData.evolution + 1);
        if ( _nextPetData != null)
        {
            DataManager.dealPay(_nextPetData, UDealPayReason.BUY, (IsConfirm) =>
            {
                if (IsConfirm)
                {
                    petData = _nextPetData;
                    curPetId = petData.id;
                    modelShow.PlayUpgradeEffect("pet");
                    DataManager.setDataCurrent(UDataType.PET, petData.id);
                    UGameDataManager.setVal(GameData.Pet_Id, petData.id);
                    USingletonMono<UPanelManager>.Instance.ShowTips("进化成功，全属性升级！");
                    MusicManager.instance.PlayUpgradePet(curPetId - DataManagerPetConfig.getIDStart());
                    Refesh();
                }
            }, PagesId.宠物);

        }
    }

    /// <summary>
    /// Hides the model view panel and this panel without playing the move-out trigger.
    /// </summary>
    public void ShowPetFarmUI()
    {
        modelShow.HidePanelSelf(false);

        HidePanelSelf(false);
    }

    public void OnClickFight()
    {
        // Records the selection in both stores, as purchase and evolution do, and hides the button
        // that RefeshBtnState hides for the current pet.
        DataManager.setDataCurrent(UDataType.PET, petData.id);
        UGameDataManager.setVal(GameData.Pet_Id, petData.id);
        fightBtnObj.SetActive(false);
        USingletonMono<UPanelManager>.Instance.ShowTips("出战成功");
    }

    public void PlayEffect(int itemId, bool isNeedToPlay = true)
    {
        // With isNeedToPlay false, earlier effects are left in place.
        if (!isNeedToPlay)
        {
            return;
        }
        // StopAllCoroutines cancels pending delayed spawns and destroy timers, and also any
        // move-in or move-out trigger coroutine still waiting on this component.
        StopAllCoroutines();
        petEffectTransParent.UIDeleteAllChild();
        // Group index, e.g. start 1000 and id 1004 give 4 / 3 = 1, so the second entry of each of
        // the three effect lists is used.
        int index = (itemId - DataManagerPetConfig.getIDStart()) / 3;
        StartCoroutine(DelayPlayEfffect(petEffectLst[index], petEffectDelayTimeLst[index], petEffectTransParent, etEffectDestoryTimeLst[index]));
    }

    IEnumerator DelayPlayEfffect(GameObject obj,float delayTime,Transform parent,float hideTime)
    {
        // After the delay a copy of the prefab is placed at the parent's origin with
        // worldPositionStays false, then destroyed hideTime seconds later.
        yield return new WaitForSeconds(delayTime);
        GameObject effectObj = Instantiate(obj);
        effectObj.transform.SetParent(parent, false);
        effectObj.transform.localPosition = Vector3.zero;
        StartCoroutine(HideEffect(hideTime, effectObj));
        StopCoroutine(DelayPlayEfffect(obj, delayTime, parent, hideTime));
    }

    IEnumerator HideEffect(float hideTime, GameObject obj)
    {
        yield return new WaitForSeconds(hideTime);
        Destroy(obj);
    }

    /// <summary>
    /// 如果切换宠物则关闭之前所有的粒子特效
    /// </summary>
    public void HidePetEffectt()
    {
        petEffectTransParent.UIDeleteAllChild();
    }

    public void PlayUpGradeEffect()
    {
        // Turning it off first makes activation happen again even when it is already active, so
        // components that start on enable run afresh.
        petUpGradeEffectObj.SetActive(false);
        petUpGradeEffectObj.SetActive(true);
    }

    /// <summary>
    /// 刷新战力
    /// </summary>
    public void RefeshFight()
    {
        fightText.text = GetFightValue().ToString();
    }
    
    private int GetFightValue()
    {
        // Pinji must contain an underscore; the part after the first one picks a base from 500 (C)
        // to 1000 (SSS), plus 100 per level, times DataController's FightValue, e.g. B at level 3
        // with factor 2 gives (600 + 300) * 2 = 1800.
        string[] strArray = petData.Pinji.Split('_');
        switch (strArray[1])
        {
            case "A":
                fightValue = (700 + 100 * DataManager.getLevel(petData)) * DataController.instance.FightValue;
                break;

            case "B":
                fightValue = (600 + 100 * DataManager.getLevel(petData)) * DataController.instance.FightValue;
                break;

            case "C":
                fightValue = (500 + 100 * DataManager.getLevel(petData)) * DataController.instance.FightValue;
                break;

            case "S":
                fightValue = (800 + 100 * DataManager.getLevel(petData)) * DataController.instance.FightValue;
                break;
            case "SSS":
                fightValue = (1000 + 100 * DataManager.getLevel(petData)) * DataController.instance.FightValue;
                break;
        }
        // A grade other than the five listed returns the value left from the previous call, or 0
        // the first time.
        return fightValue;
    }

    public void PushPet()
    {
        if (!isNeedPush)
            return;
        // Moves the selection only once both the start entry and the entry getPetCurrent maps it
        // to are owned; otherwise the start pet stays selected.
        if (DataManager.isGet(DataManagerPetConfig.getDataByID(curPetId)) && DataManager.isGet(DataManagerPetConfig.getPetCurrent(DataManagerPetConfig.getDataByID(curPetId))))
        {

        }
        else
        {
            return;
        }
        // Picks at random among unowned first-place entries ((id - start) % 3 == 0), and only if
        // none remain, among unowned second-place ones; if both lists are empty, curPetId stays at
        // the start id.
        List<UDataPetConfig> unownedFirstStages = DataManagerPetConfig.getDataByCondition(delegate(UDataPetConfig _petData) {
            if((_petData.id- DataManagerPetConfig.getIDStart()) % 3 == 0)
            {
                if (!DataManager.isGet(_petData))
                {
                    return true;
                }
            }
            return false; 
        });
        if(unownedFirstStages.Count > 0)
        {
            // Random.Range(int, int) excludes its maximum, so with 3 candidates the index is 0, 1
            // or 2.
            curPetId = unownedFirstStages[UnityEngine.Random.Range(0, unownedFirstStages.Count)].id;
            
        }
        else
        {
            List<UDataPetConfig> unownedSecondStages = DataManagerPetConfig.getDataByCondition(delegate (UDataPetConfig _petData) {
                if ((_petData.id - DataManagerPetConfig.getIDStart()) % 3 == 1)
                {
                    if (!DataManager.isGet(_petData))
                    {
                        return true;
                    }
                }
                return false;
            });
            if(unownedSecondStages.Count > 0)
            {
                curPetId = unownedSecondStages[UnityEngine.Random.Range(0, unownedSecondStages.Count)].id;
            }
        }
    }
}
