/*
 * Shows one mount config at a time on a panel: its level, stats, experience sliders, skill, grade,
 * model and the buy, feed, max-level and fight buttons. It keeps the selection in two fields,
 * curMountId and curMountData, which must be kept in sync. Every place that changes the ID reloads
 * the config before calling Refesh, which re-renders each section from that config. Navigation
 * treats mount IDs as consecutive from DataManagerMount.getIDStart(). A data listener registered
 * while the panel is enabled keeps the diamond and coin counts current. Buy and feed go through
 * DataManager.dealPay and re-render only after a confirmed payment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Data;

public class DriverUI : UPanelBase<DriverUI>
{
    public Image DriverGradeImg;
    public List<Text> curLevelTextLst;
    public Text driverNameText;
    public Text AttckNumText;
    public Text LifeNumText;
    public Text DefenseAttckNumText;
    public Image skillImg1;
    public Image skillImg2;
    public Text skillNameText1;
    public Text skillNameText2;
    public Text skillDescText1;
    public Text skillDescText2;

    public GameObject notGetDriverShowObj;
    public GameObject getDriverShowObj;
    public GameObject buyBtnObj;
    public GameObject OneKeyFeedBtnObj;
    public GameObject AlreadyMaxLevelBtn;

    public Text dimonCountText;
    public Text coinCountText;
    [HideInInspector]
    public int curMountId;
    [HideInInspector]
    public UDataMountConfig curMountData;

    /// <summary>
    /// Only its Count is read, to find the last ID when wrapping; the predicate in Init returns
    /// true, so it holds every mount config.
    /// </summary>
    public List<UDataMountConfig> mountCfgLst = new List<UDataMountConfig> ();

    public static string c_name = "DriverUI";

    public Animator selfAnim;
    [Howin.HowinInspectorLabel ("UI进场动画时间")]
    public float UIInAnimDelayTime = 0f;
    [Howin.HowinInspectorLabel ("UI出场动画时间")]
    public float UIOutAnimDelayTime = 0f;

    public Slider lifeSlider;

    public Slider defenseSlider;
    public Slider attackSlider;

    public List<DriverFeedItem> driverFeedItemLst;

    public PayButtonConfig buyBtnPayConfig;
    public PayButtonConfig oneKeyUpGradePayConfig;
    private ModelShow modelShow {
        get {
            return ModelShow.Instance;
        }
    }

    /// <summary>
    /// Instance is used after OpenPanel, so the panel is expected to exist once it has been opened;
    /// its local Z is then pushed to -2000.
    /// </summary>
    public static void Show ()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel (c_name);
        Instance.transform.setLocalZ (-2000);
    }

    public override void _OnEnable ()
    {
        base._OnEnable ();
        // Routes the panel's back action through OnCloseBtnClick, so leaving this way also moves
        // the model and plays the out animation.
        specialBackFunction = OnCloseBtnClick;
        // PushDriver may replace this starting ID with a random unowned one, so curMountData is
        // looked up only after it has run.
        curMountId = DataManagerMount.getIDStart ();
        PushDriver();
        curMountData = DataManagerMount.getDataByID (curMountId);
        Init ();
        // Paired with removeListener in _OnDisable, so each enable adds exactly one registration.
        DataManager.addListener (listener);
        MusicManager.instance.PlayDriverSelect(curMountId - DataManagerMount.getIDStart());
    }

    public override void _OnDisable ()
    {
        base._OnDisable ();
        DataManager.removeListener (listener);
    }

    /// <summary>
    /// The id argument is ignored; any data change re-renders only the two currency texts.
    /// </summary>
    void listener (int id)
    {
        RefeshStoreItem ();
    }

    void RefeshStoreItem ()
    {
        dimonCountText.text = DataManager.getCount ((int)ItemIDCustom.Diamond).ToString ();
        coinCountText.text = DataManager.getCount ((int)ItemIDCustom.Coin).ToString ();
    }

    void Init ()
    {
        mountCfgLst = DataManagerMount.getDataByCondition ((props) => true);
        Refesh ();
        // Started after Refesh, which calls StopAllCoroutines, so the in-animation coroutine is
        // not cancelled by this first refresh.
        StartCoroutine (PlayUIInAnim ());
    }

    void RefeshModel ()
    {
        // Shown under the "Driver" tag, which OnClose clears.
        modelShow.ShowModel(curMountData.id, "Driver", false, true, false, false);


        // Cancels a rotation still waiting from a previously shown mount, and any other pending
        // coroutine on this panel, so quick switching never plays a stale rotation.
        StopAllCoroutines ();
        // delayDotweenAnimTime needs one entry per mount; with a start of 1001 and ID 1002, it
        // waits delayDotweenAnimTime[1] seconds.
        StartCoroutine (PlayDriverRotate(delayDotweenAnimTime[curMountId - DataManagerMount.getIDStart()]));
    }

    IEnumerator PlayDriverRotate (float time)
    {
        // A zero delay stops the other coroutines, this one too, so it plays the rotation at once
        // instead of after a yield it would never come back from.
        if (time == 0)
        {
             StopAllCoroutines ();
             modelShow.PlayDriverDotween();
             yield break;
        }
        yield return new WaitForSeconds (time);
        modelShow.PlayDriverDotween();
    }
    public void Refesh ()
    {
        RefeshStoreItem ();
        RefeshInfo ();
        RefeshGetState ();
        RefeshModel ();
        RefeshDriverFeedItem ();
        RefeshBtnState ();
        RefeshSkillInfo ();
        RefeshFight();
        RefeshBigBuyBtn();
    }

    /// <summary>
    /// The large buy button appears only for a mount that is not owned and only when the
    /// PushControl value is exactly 1.
    /// </summary>
    public void RefeshBigBuyBtn()
    {
        if (DataManager.isGet(curMountData))
        {
            bigBuyBtn.SetActive(false);
        }
        else
        {
            if (PushControl.Instance.GetPackageBigButtonValue() == 1)
            {
                bigBuyBtn.SetActive(true);
            }
            else
            {
                bigBuyBtn.SetActive(false);
            }
        }
    }

    public GameObject bigBuyBtn;

    private  string[] skillTemp;

    public void RefeshSkillInfo ()
    {
        // describe1 must hold at least three comma-separated fields: sprite name, skill name and
        // description. Only the first skill slot is filled here.
        skillTemp = curMountData.describe1.Split (',');
        ImageUtil.SetSprite (skillImg1, skillTemp[0]);
        skillNameText1.text = skillTemp[1];
        skillDescText1.text = skillTemp[2];
    }

    public void RefeshDriverFeedItem ()
    {
        for (int i = 0; i < driverFeedItemLst.Count; i++) {
            driverFeedItemLst[i].Init (curMountData);
        }
    }

    public void RefeshInfo ()
    {
        RefeshLevel ();
        driverNameText.text = curMountData.name;
        ImageUtil.SetSprite (DriverGradeImg, curMountData.Pinji);
        // Shown stat = level × increment + base; attack level 3 with attackInc 10 and attack 50
        // shows 80. The next two lines apply the same rule to defense and HP.
        AttckNumText.text =  (DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountAttackLevel)*curMountData.attackInc+curMountData.attack).ToString();
        DefenseAttckNumText.text = (DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountDefenseLevel)*curMountData.deftendInc+curMountData.deftend).ToString();
        LifeNumText.text = (DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountHPLevel)*curMountData.hpInc+curMountData.hp).ToString();
        // Fill = current progress / EXP needed; progress 30 of hpEXP 120 gives 0.25.
        SetSlider (lifeSlider, DataManagerMount.getProperty (curMountData,DataManagerMount.TypeProperty.MountHPProgress),curMountData.hpEXP);
        SetSlider (defenseSlider, DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountDefenseProgress),curMountData.defEXP);
        SetSlider (attackSlider, DataManagerMount.getProperty (curMountData,DataManagerMount.TypeProperty.MountAttackProgress),curMountData.atkEXP);
        // At or above the level cap the slider is forced full, whatever the leftover progress is.
        if(DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountHPLevel)>=DataManager.getLevelMax(curMountData))
        {
            lifeSlider.value = 1f;
        }
        if(DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountDefenseLevel)>=DataManager.getLevelMax(curMountData))
        {
            defenseSlider.value = 1f;
        }
        if(DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountAttackLevel)>=DataManager.getLevelMax(curMountData))
        {
            attackSlider.value = 1f;
        }
    }

    public void SetSlider (Slider slider, float curNum, float maxNum)
    {
        // Unity's Slider clamps value to its min and max, so a ratio above 1 shows as full on a
        // default 0–1 slider.
        slider.value = curNum / (maxNum);
    }

    void RefeshLevel ()
    {
        // Index 0 is HP, 1 defense and 2 attack, so the list needs at least three entries.
        curLevelTextLst[0].text = DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountHPLevel).ToString ();
        curLevelTextLst[1].text = DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountDefenseLevel).ToString ();
        curLevelTextLst[2].text = DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountAttackLevel).ToString();
    }

    public void RefeshBtnState ()
    {
        // Owned: either feed or max-level is shown, plus fight unless this mount is already
        // current. Not owned: only buy.
        if (DataManager.isGet (curMountData))
        {

            if (IsMountMaxLevel (curMountData))
            {
                buyBtnObj.SetActive (false);
                OneKeyFeedBtnObj.SetActive (false);
                AlreadyMaxLevelBtn.SetActive(true);
            }
            else
            {
                buyBtnObj.SetActive (false);
                OneKeyFeedBtnObj.SetActive (true);
                AlreadyMaxLevelBtn.SetActive(false);
            }
            if (DataManager.getDataCurrent (UDataType.MOUNT, curMountData.id) == curMountData.id)
            {
                fightBtnOBj.SetActive (false);
            }
            else
            {
                fightBtnOBj.SetActive (true);
            }
        }
        else
        {
            buyBtnObj.SetActive (true);
            OneKeyFeedBtnObj.SetActive (false);
            AlreadyMaxLevelBtn.SetActive(false);
            fightBtnOBj.SetActive (false);
        }
        // Each feed item updates its own button after the panel's own buttons are set.
        for (int i = 0; i < driverFeedItemLst.Count; i++)
        {
            driverFeedItemLst[i].RefeshBtnState();
        }

        // The condition lambdas read curMountData when they are invoked, so they reflect ownership
        // and level at that moment, not at the time init ran.
        buyBtnPayConfig.init (DataManager.getPayItem (curMountData, UDealPayReason.buy), () => !DataManager.isGet (curMountData), "购 买",null,TypeButtonPay.support,0);
        oneKeyUpGradePayConfig.init (DataManager.getPayItem (curMountData, UDealPayReason.upGrade), () => !DataManager.isMaxLevel (curMountData), "一键喂养",null,TypeButtonPay.Upgrade,0);
    }

    public void RefeshGetState ()
    {
        // Ownership here is judged by item count above zero, while the button logic uses
        // DataManager.isGet.
        if (DataManager.getCount (curMountData) > 0)
        {
            notGetDriverShowObj.SetActive (false);
            getDriverShowObj.SetActive (true);
        }
        else
        {
            notGetDriverShowObj.SetActive (true);
            getDriverShowObj.SetActive (false);
        }
    }

    public void OnClickStoreBtn ()
    {
        ShopUI.Show (null);
    }

    /// <summary>
    /// Wraps around; with a start of 1 and five configs the IDs run 1–5, and Next from 5 goes back
    /// to 1.
    /// </summary>
    public void OnClickNextMount ()
    {

        if (curMountId >= DataManagerMount.getIDStart () + mountCfgLst.Count - 1)
        {
            curMountId = DataManagerMount.getIDStart ();
        }
        else
        {
            curMountId += 1;
        }
        curMountData = DataManagerMount.getDataByID (curMountId);
        Refesh ();
        MusicManager.instance.PlayDriverSelect(curMountId - DataManagerMount.getIDStart());
    }

    /// <summary>
    /// Mirror of OnClickNextMount: Previous from the first ID jumps to getIDStart() + Count - 1.
    /// </summary>
    public void OnClickPreMount ()
    {
        if (curMountId <= DataManagerMount.getIDStart ())
        {
            curMountId = DataManagerMount.getIDStart () + mountCfgLst.Count - 1;
        }
        else
        {
            curMountId -= 1;
        }
        curMountData = DataManagerMount.getDataByID (curMountId);
        Refesh ();
        MusicManager.instance.PlayDriverSelect(curMountId - DataManagerMount.getIDStart());
    }

    public void OnClickBuyBtn ()
    {
        // The callback does nothing unless the payment is confirmed; on success the mount is made
        // current, its ID is saved as Driver_Id, and the whole panel is refreshed.
        DataManager.dealPay (curMountData, UDealPayReason.buy, (isConfirm) =>
        {
            if (isConfirm)
            {
                modelShow.PlayUpgradeEffect("Driver");
                DataManager.setDataCurrent (UDataType.MOUNT, curMountData.id);
                UGameDataManager.setVal(GameData.Driver_Id,curMountData.id);
                Refesh ();
                USingletonMono<UPanelManager>.Instance.ShowTips (curMountData.name + "购买成功！");
                MusicManager.instance.PlayUpgradeRider(0);
            }
        }, PagesId.坐骑);
    }

    public void OnClickOneKeyFeedBtn ()
    {
        // After a confirmed feed only the stats and buttons are re-rendered; the fight value, feed
        // item Init and model are not refreshed here.
        DataManager.dealPay (curMountData, UDealPayReason.upGrade, (isConfirm) =>
        {
            if (isConfirm)
            {
                modelShow.PlayUpgradeEffect("Driver");
                RefeshInfo ();
                RefeshBtnState ();
                USingletonMono<UPanelManager>.Instance.ShowTips ("喂养成功，全属性升级！");
                MusicManager.instance.PlayUpgradeRider(0);
            }
        }, PagesId.坐骑);
    }

    public GameObject fightBtnOBj;

    public void OnFightBtnClick ()
    {
        // Hides the button directly instead of running Refesh, and sets the same current-mount
        // pair that a purchase sets.
        fightBtnOBj.SetActive (false);
        DataManager.setDataCurrent (UDataType.MOUNT, curMountData.id);
         UGameDataManager.setVal(GameData.Driver_Id,curMountData.id);
        USingletonMono<UPanelManager>.Instance.ShowTips ("出战成功！");
    }

    public List<float> delayDotweenAnimTime = new List<float> ();
    IEnumerator PlayUIInAnim ()
    {
        // Waits one frame before firing the animator trigger.
        yield return null;
        selfAnim.SetTrigger ("MountUIIn");
    }

    IEnumerator PlayUIOutAnim ()
    {
        yield return null;
        selfAnim.SetTrigger ("MountUIOut");
    }

    /// <summary>
    /// Only starts the exit; clearing the "Driver" model and hiding the panel happen separately in
    /// OnClose.
    /// </summary>
    public void OnCloseBtnClick ()
    {
         modelShow.MoveLeft();
        RoleUI.Show(false,2);
        StartCoroutine (PlayUIOutAnim ());
    }

    public void OnClose ()
    {
        modelShow.ClearModel ("Driver");
        HidePanelSelf ();
    }

    /// <summary>
    /// True only when all three levels equal exactly 20; this check does not use
    /// DataManager.getLevelMax, which RefeshInfo uses.
    /// </summary>
    public bool IsMountMaxLevel (UDataMountConfig dataMount)
    {
        if (DataManagerMount.getProperty(dataMount, DataManagerMount.TypeProperty.MountAttackLevel) == 20 && DataManagerMount.getProperty(dataMount, DataManagerMount.TypeProperty.MountDefenseLevel) == 20 && DataManagerMount.getProperty(dataMount, DataManagerMount.TypeProperty.MountHPLevel) == 20)
        {
            return true;
        }
        return false;
    }
    public Text fightText;
    /// <summary>
    /// Kept between calls, so a grade that matches no case returns the value from the previous
    /// call.
    /// </summary>
    int fightValue = 0;
    public void RefeshFight()
    {
        fightText.text = GetFightValue().ToString();
    }

    private int GetFightValue()
    {
        // Pinji needs an underscore; the part after the first one is the grade. For "x_S" at level
        // 2 with FightValue 3: (800 + 200) × 3 = 3000.
        var grade = curMountData.Pinji.Split('_')[1];
        switch (grade)
        {
            case "A":
                fightValue = (700 + (100 * DataManager.getLevel(curMountData))) * DataController.instance.FightValue;
                break;
            case "B":
                fightValue = (600 + (100 * DataManager.getLevel(curMountData))) * DataController.instance.FightValue;
                break;
            case "C":
                fightValue = (500 + (100 * DataManager.getLevel(curMountData))) * DataController.instance.FightValue;
                break;
            case "S":
                fightValue = (800 + (100 * DataManager.getLevel(curMountData))) * DataController.instance.FightValue;
                break;
            case "SSS":
                fightValue = (1000 + (100 * DataManager.getLevel(curMountData))) * DataController.instance.FightValue;
                break;
            default:
                break;
        }
        return fightValue;
    }

    public bool isNeedPush = true;

    /// <summary>
    /// Only when enabled and the starting mount is already owned, it swaps to a random unowned
    /// mount. If every mount is owned, the list is empty and the ID stays as it was.
    /// </summary>
    public void PushDriver()
    {
        if (!isNeedPush)
        {
            return;
        }
        if (!DataManager.isGet(DataManagerMount.getDataByID(curMountId)))
        {
            return;
        }
        var list = DataManagerMount.getDataByCondition(mountData =>
            {
                if (DataManager.isGet(mountData))
                {
                    return false;
                }
                return true;
            });
        if (list.Count > 0)
        {
            // Unity's int Random.Range excludes its upper bound, so every index from 0 to Count-1
            // can be picked.
            curMountId  = list[Random.Range(0,list.Count)].id;
        }


    }
  
}
