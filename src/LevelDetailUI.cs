/*
 * Shows the detail panel for one level and, beside it, a paid promotion for one of the current
 * role's items (pet, mount, wing, equipment or the role itself). The panel fills in the level's
 * name, target and star-reward icons, and can start that level. On creation, InitPush picks the
 * ids to promote and builds two candidate lists of types: one of items not yet owned and one of
 * owned items not yet at max level. Each time the panel is enabled, RefeshPushItem draws one type
 * from the first non-empty list and stores it in curPushType. The preview render, sounds, fight
 * value and pay-button handlers all branch on that field, so it must be set before any of them
 * run. Once a purchase, upgrade or evolution is confirmed, the panel steps to the next button
 * state, and it rebuilds everything through RefeshPushAgain when an item can rise no further.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using USDKUtils;
using DG.Tweening;
using UnityEngine.Events;
using UTools;

public class LevelDetailUI : UPanelBase<LevelDetailUI>
{
    /// <summary>
    /// Panel name handed to UPanelManager.OpenPanel in Show.
    /// </summary>
    public static string c_name = "LevelDetailUI";
    /// <summary>
    /// Set by Init and read by RefeshLevelInfo for the labels and by OnStartBtnClick for the level
    /// id to store.
    /// </summary>
    private UDataLevelConfig levelData;
    public Text levelNumText;
    public List<GameObject> awardItemObjLst;//奖励
    /// <summary>
    /// Filled in step with rewardItemLst by index, so it must hold at least as many images as the
    /// level has star rewards.
    /// </summary>
    public List<Image> awardItemImgLst;//奖励图片
    //推荐提升
    public Text pushItemNameText;
    public Image pushItemGradeImg;
    /// <summary>
    /// Built by InitPushId from unowned pet and mount picks plus a missing wing or equipment. The
    /// role itself is never added, so the buy path never offers ROLE.
    /// </summary>
    List<UDataType> pushBuyTypeLst = new List<UDataType>();//购买时候推荐的内容
    /// <summary>
    /// Built by RefeshOneKeyUpGradePushItem from every loaded item that is not at max level. It is
    /// only drawn from when the buy list is empty.
    /// </summary>
    List<UDataType> pushOneKeyPushTypeLst = new List<UDataType>();//一键升级推荐的内容
    /// <summary>
    /// Each of the three pay-button configs is re-initialised through init with a pay item, a
    /// predicate for whether the action is still open, and a label.
    /// </summary>
    public PayButtonConfig buyPushPayButtonConfig;
    public PayButtonConfig oneKeyPushPayButtonConfig;
    public GameObject buyBtnObj;
    public GameObject onekeyUpgradeBtnObj;
    public GameObject OnekeyEvelutionBtnObj;
    public GameObject maxLevelBtnObj;
    public PayButtonConfig oneKeyEvelutionBtnPayButtonConfig;
    /// <summary>
    /// The cur...Id fields hold the ids chosen by InitId and InitPushId; -1 marks "none" for pet,
    /// mount, wing and equipment until InitPushId fills the gaps.
    /// </summary>
    private int curPetId;
    private int curRoleId;
    private int curMountId;
    private int curWingId;

    private int curEquipId;
    /// <summary>
    /// Loaded from the ids at the end of InitPushId. RefeshAfterOneKeyUpGrade may later replace
    /// petData and equipData with their next evolution.
    /// </summary>
    private UDataPetConfig petData;
    private UDataMountConfig mountData;
    private UDataEquip equipData;
    private UDataWingsConfig wingData;
    private UDataRole roleData;
    /// <summary>
    /// The type on show. RefeshSmallVideo, PlayEnterSound, PlaylevelSound, GetFightValue and the
    /// three click handlers all switch on it.
    /// </summary>
    UDataType curPushType;
    /// <summary>
    /// The three model helpers are used only by RefeshModel.
    /// </summary>
    public UIModelHelper petModelHelper;
    public UIModelHelper roleModelHelper;
    public UIModelHelper mountModelHelper;
    public GameObject pushInfoObj;
    public Text levelTargetText;
    List<UDataItem> rewardItemLst;//奖励item
    /// <summary>
    /// Static, so the value survives across openings of the panel. It holds the index last drawn
    /// from whichever list RefeshPushItem used, and the next draw rerolls to avoid repeating that
    /// index.
    /// </summary>
    public static int curPushTime = 0;
    //***************
    public GameObject renderObj;
    public Text fightValueText;
    /// <summary>
    /// Refuses to open a level whose number is past the current game level id, unless
    /// LevelBuilderUI has its unlock-all flag set. Otherwise it opens the panel and then hands the
    /// level to Init.
    /// </summary>
    public static void Show(UDataLevelConfig _levelData)
    {
        if (_levelData.level > LevelModelInterface.GetGameLevelId()&&!UPanelBase< LevelBuilderUI>.Instance.isNeedUnLockAllLevel)//未解锁关卡
        {
            USingletonMono<UPanelManager>.Instance.ShowTips("关卡尚未解锁！");
            return;
        }
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.Init(_levelData);
    }

    /// <summary>
    /// Makes the back action close the panel, and computes the promotion candidates once here.
    /// Later openings reuse those lists until RefeshPushAgain rebuilds them.
    /// </summary>
    public override void _Awake()
    {
        base._Awake();
        specialBackFunction = OnCloseBtnClick;
        InitPush();

    }

    /// <summary>
    /// Each enable draws a fresh offer from the lists built in InitPush. The preview and fight
    /// value are refreshed after the draw because both read the new curPushType.
    /// </summary>
    public override void _OnEnable()
    {
        base._OnEnable();
        RefeshPush();
        RefeshSmallVideo();
        RefeshFight();
    }
    /// <summary>
    /// Full rebuild used once an item reaches its last state: it re-picks the ids, rebuilds both
    /// lists, then draws and redraws the offer.
    /// </summary>
    public void RefeshPushAgain()
    {
        InitPush();
        RefeshPush();
        RefeshSmallVideo();
        RefeshFight();
    }
    /// <summary>
    /// Passes role, pet and mount ids to the preview in that order, with -1 in the slots that do
    /// not apply to the type on show.
    /// </summary>
    public void RefeshSmallVideo()
    {
        switch (curPushType)
        {
            case UDataType.PET:
                LTUIInterface.instance.mInf.Show(renderObj, -1, curPetId, -1, curPushType);
                break;
            case UDataType.MOUNT:
                LTUIInterface.instance.mInf.Show(renderObj, -1, -1, curMountId, curPushType);
                break;
            case UDataType.EQUIP:
                // The saved weapon id is swapped for equipData.evolution just for this Show call
                // and restored right after, so the preview shows the promoted weapon without
                // changing the player's saved choice.
                int curWeaponId = UGameDataManager.getVali(GameData.Weapon_Id);
                UGameDataManager.setVal(GameData.Weapon_Id, equipData.evolution);
                LTUIInterface.instance.mInf.Show(renderObj, curRoleId, -1, -1, curPushType);

                UGameDataManager.setVal(GameData.Weapon_Id, curWeaponId);
                break;
            case UDataType.ROLE:
                LTUIInterface.instance.mInf.Show(renderObj, curRoleId, -1, -1, curPushType);
                break;
            case UDataType.WING:
                // Same pattern as the weapon: wing display is forced on only for this preview
                // call, then set back to its saved value.
                bool savedShowWing = DataController.s_isShowWing;
                DataController.s_isShowWing = true;
                LTUIInterface.instance.mInf.Show(renderObj, curRoleId, -1, -1, curPushType);
                DataController.s_isShowWing = savedShowWing;
                break;
            default:
                LTUIInterface.instance.mInf.Show(renderObj, curRoleId, -1, -1, curPushType);
                break;
        }
    }
    /// <summary>
    /// Stores the level and its star rewards, then fills the labels and icons.
    /// </summary>
    void Init(UDataLevelConfig _levelData)
    {
        levelData = _levelData;
        rewardItemLst = DataManagerLevel.getStarReward(levelData);
        RefeshLevelInfo();
    }

    //界面刷新
    public void RefeshLevelInfo()
    {
        levelNumText.text = levelData.name;
        levelTargetText.text = levelData.target;
        // Loops over the rewards, not the image list, so extra images keep whatever sprite they
        // had.
        for (int i = 0; i < rewardItemLst.Count; i++)
        {
            ImageUtil.SetSprite(awardItemImgLst[i], DataManagerItem.getDataByID(rewardItemLst[i].id).icon);
        }
    }

    //开始游戏按钮
    public void OnStartBtnClick()
    {
        GameHelper.isGame = true;
        ModelLevelUIController.ModelLevelImpl = new LevelModelInterface();
        UGameDataManager.setVal(GameData.GameLevel_Id, levelData.level);
        UPlayerUtils.Save("KaiJiaCurStar", 0);
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        // Read after EnterModelLevel, so these capture the pickup and run-score values as they
        // stand once the level has been entered.
        GameData.curGamePickCoin = UGameDataManager.getVali(GameData.PickUp_Id);
        GameData.curGamePickScore = (int)DynamicData.RunScore;
        USingletonMono<UPanelManager>.Instance.HidePanel(LevelBuilderUI.c_name);
        UPlayerUtils.Save("KaiJiaResurrection", 0);
        ULogSender.SendStartGameLog();
        HidePanelSelf();
    }
    //返回按钮点击
    public void OnCloseBtnClick()
    {
        HidePanelSelf();
    }
    //*****************UPNewPop*****************
    //初始化推送的推荐商品
    public void InitPush()
    {

        InitId();
        InitPushId();
        RefeshOneKeyUpGradePushItem();

    }
    /// <summary>
    /// The sound plays after the draw, so it matches the newly chosen type.
    /// </summary>
    public void RefeshPush()
    {
        RefeshPushItem();
        PlayEnterSound();
    }
    /// <summary>
    /// curEquipId is -1 when the role has no current equipment. curWingId is -1 when the role's
    /// wing is not owned. InitPushId turns both of these into buy offers.
    /// </summary>
    void InitId()
    {
        curRoleId = DataManager.getDataCurrent(UDataType.ROLE);
        curPetId = GetPushPetId();
        curMountId = GetPushMountId();
        // Both the equipment and the wing are fetched twice, once for the test and once for the
        // id.
        curEquipId = DataManagerRole.getEquipCurrent(DataManagerRole.getDataByID(curRoleId)) != null ? DataManagerRole.getEquipCurrent(DataManagerRole.getDataByID(curRoleId)).id : -1;
        curWingId = DataManager.isGet(DataManagerRole.getWing(DataManagerRole.getDataByID(curRoleId))) ? DataManagerRole.getWing(DataManagerRole.getDataByID(curRoleId)).id : -1;
    }
    //获取要推荐提升的内容******************
    //获得宠物ID
    int GetPushPetId()
    {
        // Keeps pets whose offset from the first pet id is a multiple of three and that the player
        // does not own. For example, with a start of 1000, only ids 1000, 1003, 1006 and so on
        // qualify.
        List<UDataPetConfig> candidates = DataManagerPetConfig.getDataByCondition((_petData) => {
            if ((_petData.id - DataManagerPetConfig.getIDStart()) % 3 == 0)////都有紫色的宠物
            {
                if (DataManager.isGet(_petData))
                {//购买的宠物不能显示
                    return false;
                }
                return true;
            }
            return false;
        });
        // Returns a uniform random candidate. When none are left it returns -1, which keeps PET
        // out of the buy list because InitPushId requires an id above 0.
        if (candidates.Count > 0)
        {
            return candidates[UnityEngine.Random.Range(0, candidates.Count)].id;
        }
        return -1;
    }
    //坐骑在没买到最高级前一直显示，显示优先级仅次于宠物

    int GetPushMountId()
    {
        // Any mount the player does not own qualifies, whatever its id.
        List<UDataMountConfig> candidates = DataManagerMount.getDataByCondition((_mountData) => {
            if (DataManager.isGet(_mountData))
            {//购买的坐骑不能显示
                return false;
            }
            return true;
        });
        if (candidates.Count > 0)
        {
            return candidates[UnityEngine.Random.Range(0, candidates.Count)].id;
        }
        return -1;
    }
    /// <summary>
    /// Pet and mount go on the buy list only when a candidate was found. Wing and equipment are
    /// offered only when InitId found none, and in that case they are swapped for the role's wing
    /// and its first equipment entry.
    /// </summary>
    void InitPushId()
    {
        pushBuyTypeLst.Clear();
        if (curPetId > 0)
        {
            pushBuyTypeLst.Add(UDataType.PET);
        }
        if (curMountId > 0)
        {
            pushBuyTypeLst.Add(UDataType.MOUNT);
        }
        if (curWingId < 0)
        {
            curWingId = DataManagerRole.getWing(DataManagerRole.getDataByID(curRoleId)).id;
            pushBuyTypeLst.Add(UDataType.WING);
        }
        if (curEquipId < 0)
        {
            curEquipId = DataManagerRole.getEquips(DataManagerRole.getDataByID(curRoleId))[0].id;
            pushBuyTypeLst.Add(UDataType.EQUIP);
        }

        // Loaded even for ids of -1. Later code guards the lists with null checks on these fields.
        roleData = DataManagerRole.getDataByID(curRoleId);
        petData = DataManagerPetConfig.getDataByID(curPetId);
        mountData = DataManagerMount.getDataByID(curMountId);
        equipData = DataManagerEquip.getDataByID(curEquipId);
        wingData = DataManagerWing.getDataByID(curWingId);
    }
    //刷新爆出的推送商品  优先级1没有 2可以一键升级3已满
    void RefeshPushItem()
    {
        if (pushBuyTypeLst.Count > 0)
        {
            int index;
            do
            {
                index = UnityEngine.Random.Range(0, pushBuyTypeLst.Count);
            }
            while (index == curPushTime && pushBuyTypeLst.Count != 1);
            curPushTime = index;
            RefeshBuyPushItem(pushBuyTypeLst[index]);
            // The offer is drawn using the type argument, and curPushType is assigned just after.
            curPushType = pushBuyTypeLst[index];
            RefeshBtnState(buyBtnObj);
        }
        else if (pushOneKeyPushTypeLst.Count > 0)
        {
            int index;
            do
            {
                index = UnityEngine.Random.Range(0, pushOneKeyPushTypeLst.Count);
            }
            while (index == curPushTime && pushOneKeyPushTypeLst.Count != 1);
            curPushTime = index;
            RefeshOneKeyPushItem(pushOneKeyPushTypeLst[index]);
            curPushType = pushOneKeyPushTypeLst[index];
            RefeshBtnState(onekeyUpgradeBtnObj);
        }
        else//全满了
        {
            RefeshAlredyMax();
        }
    }
    /// <summary>
    /// Falls back to showing the role with the max-level button. It sets curPushType first so the
    /// fight value and preview follow the role.
    /// </summary>
    public void RefeshAlredyMax()
    {
        curPushType = UDataType.ROLE;
        ImageUtil.SetSprite(pushItemGradeImg, roleData.icon);
        pushItemNameText.text = roleData.name;
        RefeshFight();
        RefeshSmallVideo();
        RefeshBtnState(maxLevelBtnObj);
    }

    /// <summary>
    /// Clears the list, then adds each loaded item, in the order pet, mount, equipment, wing, role,
    /// whose data exists and is not at max level.
    /// </summary>
    void RefeshOneKeyUpGradePushItem()
    {
        pushOneKeyPushTypeLst.Clear();
        if (petData != null)
        {
            AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(petData), UDataType.PET);
        }
        if (mountData != null)
        {
            AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(mountData), UDataType.MOUNT);
        }
        if (equipData != null)
        {
            AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(equipData), UDataType.EQUIP);
        }
        if (wingData != null)
        {
            AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(wingData), UDataType.WING);

        }
        if (roleData != null)
        {
            AddOneKeyUpGradePushLst(!DataManager.isMaxLevel(roleData), UDataType.ROLE);
        }
    }
    /// <summary>
    /// The Contains check keeps each type in the list at most once.
    /// </summary>
    public void AddOneKeyUpGradePushLst(bool canUpgrade, UDataType dataType)
    {
        if (canUpgrade && !pushOneKeyPushTypeLst.Contains(dataType))
        {
            pushOneKeyPushTypeLst.Add(dataType);
        }
    }
    //刷新一件升级推荐的物品
    void RefeshOneKeyPushItem(UDataType dataType)
    {
        switch (dataType)
        {
            case UDataType.PET:
                ImageUtil.SetSprite(pushItemGradeImg, petData.icon);
                pushItemNameText.text = petData.name;
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(petData, UDealPayReason.UP_GRADE), () => { return !DataManager.isMaxLevel(petData); }, "一键满级");
                break;
            case UDataType.MOUNT:
                ImageUtil.SetSprite(pushItemGradeImg, mountData.ICON);
                pushItemNameText.text = mountData.name;
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(mountData, UDealPayReason.UP_GRADE), () => { return !DataManagerMount.IsMaxLevelMountAll(mountData); }, "一键喂养");
                break;
            case UDataType.EQUIP:
                ImageUtil.SetSprite(pushItemGradeImg, equipData.icon);
                pushItemNameText.text = equipData.name;
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(equipData, UDealPayReason.UP_GRADE), () => { return !DataManager.isMaxLevel(equipData); }, "一键满级");
                break;
            case UDataType.WING:
                ImageUtil.SetSprite(pushItemGradeImg, wingData.icon);
                pushItemNameText.text = wingData.name;
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(wingData, UDealPayReason.UP_GRADE), () => { return !DataManager.isMaxLevel(wingData); }, "一键满级");
                break;
            case UDataType.ROLE:
                ImageUtil.SetSprite(pushItemGradeImg, roleData.icon);
                pushItemNameText.text = roleData.name;
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(roleData, UDealPayReason.UP_GRADE), () => { return !DataManager.isMaxLevel(roleData); }, "一键满级");
                break;
            default:
                break;
        }
    }
    public void RefeshBtnPayConfig()
    {

    }
    //刷新购买推荐的物品
    void RefeshBuyPushItem(UDataType dataType)
    {
        switch (dataType)
        {
            case UDataType.PET:
                ImageUtil.SetSprite(pushItemGradeImg, petData.icon);
                pushItemNameText.text = petData.name;
                buyPushPayButtonConfig.init(DataManager.getPayItem(petData), () => { return !DataManager.isGet(petData); }, "购 买", null, TypeButtonPay.buyPromotion);
                break;
            case UDataType.MOUNT:
                ImageUtil.SetSprite(pushItemGradeImg, mountData.ICON);
                pushItemNameText.text = mountData.name;
                buyPushPayButtonConfig.init(DataManager.getPayItem(mountData), () => { return !DataManager.isGet(mountData); }, "购 买", null, TypeButtonPay.buyPromotion);
                break;
            case UDataType.EQUIP:
                ImageUtil.SetSprite(pushItemGradeImg, equipData.icon);
                pushItemNameText.text = equipData.name;
                buyPushPayButtonConfig.init(DataManager.getPayItem(equipData), () => { return !DataManager.isGet(equipData); }, "购 买", null, TypeButtonPay.buyPromotion);
                break;
            case UDataType.WING:
                ImageUtil.SetSprite(pushItemGradeImg, wingData.icon);
                pushItemNameText.text = wingData.name;
                buyPushPayButtonConfig.init(DataManager.getPayItem(wingData), () => { return !DataManager.isGet(wingData); }, "购 买", null, TypeButtonPay.buyPromotion);
                break;
            default:
                break;
        }
    }
    //*********************************
    //一键中购买按钮的状态
    void RefeshBtnState(GameObject obj)
    {
        buyBtnObj.SetActive(false);
        onekeyUpgradeBtnObj.SetActive(false);
        maxLevelBtnObj.SetActive(false);
        OnekeyEvelutionBtnObj.SetActive(false);
        obj.SetActive(true);
    }
    //购买
    public void OnBuyBtnClick()
    {
        switch (curPushType)
        {
            case UDataType.PET:
                DataManager.dealPay(petData, UDealPayReason.GET, (isConfirm) => {
                    if (isConfirm)
                    {
                        RefeshAfterBuy();
                        USingletonMono<UPanelManager>.Instance.ShowTips(petData.name + "购买成功！");
                        DataManager.setDataCurrent(UDataType.PET, curPetId);
                    }
                }, PagesId.关卡详情);
                break;
            case UDataType.MOUNT:
                DataManager.dealPay(mountData, UDealPayReason.GET, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        RefeshAfterBuy();
                        USingletonMono<UPanelManager>.Instance.ShowTips(mountData.name + "购买成功！");
                        DataManager.setDataCurrent(UDataType.MOUNT, curMountId);
                    }
                }, PagesId.关卡详情);
                break;
            case UDataType.WING:
                DataManager.dealPay(wingData, UDealPayReason.GET, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips(wingData.name + "购买成功！");

                        RefeshAfterBuy();
                    }
                }, PagesId.关卡详情);
                break;
            case UDataType.EQUIP:
                DataManager.dealPay(equipData, UDealPayReason.GET, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips(equipData.name + "购买成功！");

                        RefeshAfterBuy();
                    }
                }, PagesId.关卡详情);
                break;
            default:
                break;
        }
    }

    //一键升级
    public void OnOneKeyUpGradeBtnClick()
    {

        switch (curPushType)
        {
            case UDataType.PET:
                DataManager.dealPay(petData, UDealPayReason.UP_GRADE, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips("一键满级成功，全属性增加！");
                        RefeshAfterOneKeyUpGrade();
                    }
                }, PagesId.关卡详情);
                break;
            case UDataType.MOUNT:
                DataManager.dealPay(mountData, UDealPayReason.UP_GRADE, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips("喂养成功，全属性增加！");
                        RefeshAfterOneKeyUpGrade();
                    }
                }, PagesId.关卡详情);
                break;
            case UDataType.WING:
                DataManager.dealPay(wingData, UDealPayReason.UP_GRADE, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips("一键满级成功，全属性增加！");

                        RefeshAfterOneKeyUpGrade();
                    }
                }, PagesId.关卡详情);
                break;
            case UDataType.EQUIP:
                DataManager.dealPay(equipData, UDealPayReason.UP_GRADE, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips("一键满级成功，全属性增加！");

                        RefeshAfterOneKeyUpGrade();
                    }
                }, PagesId.关卡详情);
                break;
            case UDataType.ROLE:
                DataManager.dealPay(roleData, UDealPayReason.UP_GRADE, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips("一键满级成功，全属性增加！");

                        RefeshAfterOneKeyUpGrade();
                    }
                }, PagesId.关卡详情);
                break;
            default:
                break;
        }
    }
    //一键进化
    public void OnOneKeyEvelutionBtnClick()
    {

        switch (curPushType)
        {
            case UDataType.PET:
                DataManager.dealPay(petData, UDealPayReason.GET, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips("进化成功，全属性升级！");
                        RefeshAfterOneKeyEvelution();
                    }
                }, PagesId.关卡详情);
                break;
            case UDataType.EQUIP:
                DataManager.dealPay(equipData, UDealPayReason.GET, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        USingletonMono<UPanelManager>.Instance.ShowTips("进化成功，全属性升级！");

                        RefeshAfterOneKeyEvelution();
                    }
                }, PagesId.关卡详情);
                break;
            default:
                break;
        }
    }

    //刷新购买后
    public void RefeshAfterBuy()
    {
        PlaylevelSound();
        RefeshBtnState(onekeyUpgradeBtnObj);
        switch (curPushType)
        {
            case UDataType.PET:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(petData, UDealPayReason.UP_GRADE), () => { return !DataManager.isMaxLevel(petData); }, "一键满级");
                break;
            case UDataType.MOUNT:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(mountData, UDealPayReason.UP_GRADE), () => { return !DataManagerMount.IsMaxLevelMountAll(mountData); }, "一键喂养");
                break;
            case UDataType.WING:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(wingData, UDealPayReason.UP_GRADE), () => { return !DataManager.isMaxLevel(wingData); }, "一键满级");
                break;
            case UDataType.EQUIP:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(equipData, UDealPayReason.UP_GRADE), () => { return !DataManager.isMaxLevel(equipData); }, "一键满级");
                break;
            default:
                break;
        }
    }
    //刷新一键升级后
    public void RefeshAfterOneKeyUpGrade()
    {
        PlaylevelSound();
        switch (curPushType)
        {
            case UDataType.PET:
                ImageUtil.SetSprite(pushItemGradeImg, petData.icon);
                pushItemNameText.text = petData.name;
                if (petData.evolution == 2)
                {
                    RefeshBtnState(maxLevelBtnObj);
                    RefeshPushAgain();
                }
                else
                {
                    RefeshBtnState(OnekeyEvelutionBtnObj);
                    // For example, a pet at evolution 1 is replaced by getPetByEvolution(petData,
                    // 2). curPetId follows it, so the preview, sounds and fight value use the new
                    // pet.
                    petData = DataManagerPetConfig.getPetByEvolution(petData, petData.evolution + 1);
                    curPetId = petData.id;
                    oneKeyEvelutionBtnPayButtonConfig.init(DataManager.getPayItem(petData), () => { return !DataManager.isMaxLevel(petData); }, "一键进化");
                }
                break;
            case UDataType.MOUNT:
                ImageUtil.SetSprite(pushItemGradeImg, mountData.ICON);
                pushItemNameText.text = mountData.name;
                // A mount that is not full stays on the upgrade button so it can be fed again.
                if (IsMountMaxLevel(mountData))
                {
                    RefeshBtnState(maxLevelBtnObj);
                    RefeshPushAgain();
                }
                else
                {
                    RefeshBtnState(onekeyUpgradeBtnObj);
                }
                break;
            case UDataType.WING:
                RefeshBtnState(maxLevelBtnObj);
                ImageUtil.SetSprite(pushItemGradeImg, wingData.icon);
                pushItemNameText.text = wingData.name;
                RefeshPushAgain();
                break;
            case UDataType.EQUIP:
                ImageUtil.SetSprite(pushItemGradeImg, equipData.icon);
                pushItemNameText.text = equipData.name;
                if (equipData.evolution == 2)
                {
                    RefeshBtnState(maxLevelBtnObj);
                    RefeshPushAgain();
                }
                else
                {
                    RefeshBtnState(OnekeyEvelutionBtnObj);
                    // curEquipId takes the id from before the step, while equipData moves to the
                    // entry one index further on.
                    curEquipId = equipData.id;
                    equipData = DataManagerEquip.getEquipByIndex(equipData, DataManagerEquip.getEquipIndex(equipData)+1);
                    oneKeyEvelutionBtnPayButtonConfig.init(DataManager.getPayItem(equipData), () => { return !DataManager.isMaxLevel(equipData); }, "一键进化");
                }
                break;
            case UDataType.ROLE:
                RefeshBtnState(maxLevelBtnObj);
                RefeshPushAgain();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After evolving, the evolved item is offered for a one-key upgrade again and the preview is
    /// redrawn to show it.
    /// </summary>
    public void RefeshAfterOneKeyEvelution()
    {
        RefeshBtnState(onekeyUpgradeBtnObj);
        PlaylevelSound();
        switch (curPushType)
        {
            case UDataType.PET:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(petData, UDealPayReason.UP_GRADE), () => { return !DataManager.isMaxLevel(petData); }, "一键满级");
                RefeshSmallVideo();
                break;
            case UDataType.EQUIP:
                oneKeyPushPayButtonConfig.init(DataManager.getPayItem(equipData, UDealPayReason.UP_GRADE), () => { return !DataManager.isMaxLevel(equipData); }, "一键满级");
                RefeshSmallVideo();
                break;
            default:
                break;
        }
    }

    //刷新小模型
    public void RefeshModel()
    {
        switch (curPushType)
        {
            case UDataType.PET:
                if (petModelHelper.getModel() == null)
                {
                    petModelHelper.Init(curPetId, "pet");
                }
                break;
            case UDataType.MOUNT:
                if (mountModelHelper.getModel() == null)
                {
                    mountModelHelper.Init(curMountId, "Driver");
                }
                break;
            case UDataType.WING:
                roleModelHelper.Init(curRoleId, "role");
                // DontRequireReceiver means no error is raised if the model has no ShowWing
                // handler.
                roleModelHelper.getModel().SendMessage("ShowWing", true, SendMessageOptions.DontRequireReceiver);
                break;
            case UDataType.EQUIP:
                roleModelHelper.Init(curRoleId, "role");
                roleModelHelper.RefreshAniamtionDefaultRole(equipData.evolution);
                break;
            default:
                roleModelHelper.Init(curRoleId, "role");
                break;
        }
    }

    /// <summary>
    /// A mount counts as full only when its HP, defense and attack levels all equal 20; any one
    /// below that returns false.
    /// </summary>
    public bool IsMountMaxLevel(UDataMountConfig dataMount)
    {
        if (DataManagerMount.getProperty(dataMount, DataManagerMount.TypeProperty.MountHPLevel) == 20
            && DataManagerMount.getProperty(dataMount, DataManagerMount.TypeProperty.MountDefenseLevel) == 20
            && DataManagerMount.getProperty(dataMount, DataManagerMount.TypeProperty.MountAttackLevel) == 20)
        {
            return true;
        }
        return false;
    }
    #region 声音
    /// <summary>
    /// Each sound index is the item id's offset from that type's first id.
    /// </summary>
    public void PlayEnterSound()
    {
        switch (curPushType)
        {
            case UDataType.ROLE:
                MusicManager.instance.PlayerRoleSound(curRoleId - DataManagerRole.getIDStart());
                break;
            case UDataType.PET:
                // Pet ids come in groups of three, one sound a group. For example, with an offset
                // of 6 it is 2.
                MusicManager.instance.PlaySelectPet((curPetId - DataManagerPetConfig.getIDStart()) / 3);
                break;
            case UDataType.EQUIP:
                // Equipment ids come in groups of three, and each group maps to two sound indices,
                // even for evolution 1 and odd otherwise. For example, an offset of 7 gives 7/3*2
                // = 4, then 4 or 5.
                if (equipData.evolution == 1)
                {
                    MusicManager.instance.PlayEquipmentSelect((curEquipId - DataManagerEquip.getIDStart()) / 3 * 2);
                }
                else
                {
                    MusicManager.instance.PlayEquipmentSelect((curEquipId - DataManagerEquip.getIDStart()) / 3 * 2 + 1);
                }
                break;
            case UDataType.MOUNT:
                // Mounts and wings use their offset as the sound index directly.
                MusicManager.instance.PlayDriverSelect(curMountId - DataManagerMount.getIDStart());
                break;
            case UDataType.WING:
                MusicManager.instance.PlayWingSelect(curWingId - DataManagerWing.getIDStart());
                break;
            default:
                MusicManager.instance.PlayerRoleSound(curRoleId - DataManagerRole.getIDStart());
                break;
        }
    }

    /// <summary>
    /// Plays the upgrade sound for the type on show; the pet sound takes the raw pet id, not an
    /// offset.
    /// </summary>
    public void PlaylevelSound()
    {
        switch (curPushType)
        {
            case UDataType.ROLE:
                MusicManager.instance.PlayUpgradeMenu();
                break;
            case UDataType.PET:
                MusicManager.instance.PlayUpgradePet(curPetId);
                break;
            case UDataType.EQUIP:
                MusicManager.instance.PlayEquipmentUpgrade(4001);
                break;
            case UDataType.MOUNT:
                MusicManager.instance.PlayUpgradeRider(0);
                break;
            case UDataType.WING:
                MusicManager.instance.PlayUpWing();
                break;
            default:
                MusicManager.instance.PlayUpgradeMenu();
                break;
        }
    }
    #endregion
    /// <summary>
    /// Writes the value from GetFightValue, which is 0 for any type without a case.
    /// </summary>
    public void RefeshFight()
    {
        fightValueText.text = GetFightValue().ToString();
    }

    public int GetFightValue()
    {
        switch (curPushType)
        {
            case UDataType.ROLE:
                return GetRoleFightValue();
            case UDataType.PET:
                return GetPetFightValue();
            case UDataType.WING:
                return GetWingFightValue();
            case UDataType.MOUNT:
                return GetMountFightValue();
            case UDataType.EQUIP:
                return GetEquipFightValue();
            default:
                break;
        }
        return 0;
    }
    /// <summary>
    /// The grade is the text after the first '_' in Pinji; a Pinji without '_' makes index 1 throw.
    /// Bases are C 500, B 600, A 700, S 800 and SSS 1000; add 100 per level and multiply by
    /// DataController's FightValue, while any other grade gives 0. For example, grade S at level 3
    /// with FightValue 2 gives (800 + 300) * 2 = 2200.
    /// </summary>
    int GetWingFightValue()
    {
        string grade = wingData.Pinji.Split('_')[1];
        int value = 0;
        switch (grade)
        {
            case "A":
                value = (700 + 100 * DataManager.getLevel(wingData))* DataController.instance.FightValue;
                break;
            case "B":
                value = (600 + 100 * DataManager.getLevel(wingData)) * DataController.instance.FightValue;
                break;
            case "C":
                value = (500 + 100 * DataManager.getLevel(wingData)) * DataController.instance.FightValue;
                break;
            case "S":
                value = (800 + 100 * DataManager.getLevel(wingData)) * DataController.instance.FightValue;
                break;
            case "SSS":
                value = (1000 + 100 * DataManager.getLevel(wingData)) * DataController.instance.FightValue;
                break;
            default:
                break;
        }
        return value;
    }
    /// <summary>
    /// Same formula as the wing. The local roleData hides the field and is re-read from curRoleId.
    /// </summary>
    int GetRoleFightValue()
    {
        UDataRole roleData = DataManagerRole.getDataByID(curRoleId);
        string grade = roleData.Pinji.Split('_')[1];
        int value = 0;
        switch (grade)
        {
            case "A":
                value = (700 + 100 * DataManager.getLevel(roleData)) * DataController.instance.FightValue;
                break;
            case "B":
                value = (600 + 100 * DataManager.getLevel(roleData))* DataController.instance.FightValue;
                break;
            case "C":
                value = (500 + 100 * DataManager.getLevel(roleData)) * DataController.instance.FightValue;
                break;
            case "S":
                value = (800 + 100 * DataManager.getLevel(roleData)) * DataController.instance.FightValue;
                break;
            case "SSS":
                value = (1000 + 100 * DataManager.getLevel(roleData)) * DataController.instance.FightValue;
                break;
            default:
                break;
        }
        return value;
    }
    /// <summary>
    /// Same formula. The local petData hides the field and is re-read from curPetId.
    /// </summary>
    int GetPetFightValue()
    {
        UDataPetConfig petData = DataManagerPetConfig.getDataByID(curPetId);
        int value = 0;
        string grade = petData.Pinji.Split('_')[1];
        switch (grade)
        {
            case "A":
                value = (700 + 100 * DataManager.getLevel(petData))* DataController.instance.FightValue;
                break;
            case "B":
                value = (600 + 100 * DataManager.getLevel(petData))* DataController.instance.FightValue;
                break;
            case "C":
                value = (500 + 100 * DataManager.getLevel(petData)) * DataController.instance.FightValue;
                break;
            case "S":
                value = (800 + 100 * DataManager.getLevel(petData)) * DataController.instance.FightValue;
                break;
            case "SSS":
                value = (1000 + 100 * DataManager.getLevel(petData)) * DataController.instance.FightValue;
                break;
            default:
                break;
        }
        return value;
    }
    /// <summary>
    /// Same formula. The local mountData is re-read from curMountId.
    /// </summary>
    int GetMountFightValue()
    {
        UDataMountConfig mountData = DataManagerMount.getDataByID(curMountId);
        string grade = mountData.Pinji.Split('_')[1];
        int value = 0;
        switch (grade)
        {
            case "A":
                value = (700 + 100 * DataManager.getLevel(mountData))* DataController.instance.FightValue;
                break;
            case "B":
                value = (600 + 100 * DataManager.getLevel(mountData)) * DataController.instance.FightValue;
                break;
            case "C":
                value = (500 + 100 * DataManager.getLevel(mountData)) * DataController.instance.FightValue;
                break;
            case "S":
                value = (800 + 100 * DataManager.getLevel(mountData)) * DataController.instance.FightValue;
                break;
            case "SSS":
                value = (1000 + 100 * DataManager.getLevel(mountData)) * DataController.instance.FightValue;
                break;
            default:
                break;
        }
        return value;
    }
    /// <summary>
    /// Reads curEquipId and the lowercase pinji field, and adds evolution to level before the ×100.
    /// For example, grade A, evolution 1, level 4 and FightValue 3 give (700 + 500) * 3 = 3600.
    /// </summary>
    int GetEquipFightValue()
    {
        UDataEquip equipData = DataManagerEquip.getDataByID(curEquipId);
        string grade = equipData.pinji.Split('_')[1];
        int value = 0;
        switch (grade)
        {
            case "A":
                value = (700 + 100 * (equipData.evolution + DataManager.getLevel(equipData)))* DataController.instance.FightValue;
                break;
            case "B":
                value = (600 + 100 * (equipData.evolution + DataManager.getLevel(equipData))) * DataController.instance.FightValue;
                break;
            case "C":
                value = (500 + 100 * (equipData.evolution + DataManager.getLevel(equipData))) * DataController.instance.FightValue;
                break;
            case "S":
                value = (800 + 100 * (equipData.evolution + DataManager.getLevel(equipData))) * DataController.instance.FightValue;
                break;
            case "SSS":
                value = (1000 + 100 * (equipData.evolution + DataManager.getLevel(equipData))) * DataController.instance.FightValue;
                break;
            default:
                break;
        }
        return value;
    }
}
