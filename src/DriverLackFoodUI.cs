/*
 * Shows a panel for a mount that lacks feed, offering a paid one-key feed or a jump to a level
 * that rewards the feed item. Show stores the feed item and the mount data on the instance and
 * then calls Init, which fills the icon and name and sets the buttons; the other methods rely on
 * those two fields being set. A confirmed feed payment refreshes the DriverUI panel and this
 * panel's buttons, and MoveToLevel closes the mount panels and opens the level found by
 * GetFoodLevelId.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DriverLackFoodUI : UPanelBase<DriverLackFoodUI>
{
    public static string c_name = nameof(DriverLackFoodUI);
    public Image itemImg;
    public Text itemNameText;
    public UDataItem feedItem;
    public PayButtonConfig oneKeyFeedPayBtnConfig;

    private UDataMountConfig curMountData;
    public GameObject oneKeyFeedBtnObj;
    public GameObject alreadymaxLevelBtnObj;
    public GameObject toLevelBtnObj;
    public void RefeshbtnState()
    {
        // At max level, the feed button is swapped for the already-max object; the pay button's
        // lambda keeps it usable while IsMaxLevelMountAll is false for this mount.
        if (DataManager.isMaxLevel(curMountData))
        {
            oneKeyFeedBtnObj.SetActive(false);
            alreadymaxLevelBtnObj.SetActive(true);
        }
        else
        {
            oneKeyFeedBtnObj.SetActive(true);
            alreadymaxLevelBtnObj.SetActive(false);
        }


        oneKeyFeedPayBtnConfig.init(DataManager.getPayItem(curMountData, UDealPayReason.坐骑喂养),() =>
              {
                  return !DataManagerMount.IsMaxLevelMountAll(curMountData);
              }, "一键喂养", null, TypeButtonPay.Repeatable, 0);
    }

    /// <summary>
    /// 显示 _feedItem—喂养物品 mountData—坐骑数据
    /// </summary>
    public static void Show(UDataItem _feedItem, UDataMountConfig mountData)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        UPanelBase<DriverLackFoodUI>.Instance.feedItem = _feedItem;
        UPanelBase<DriverLackFoodUI>.Instance.curMountData = mountData;
        UPanelBase<DriverLackFoodUI>.Instance.Init();
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        // Reapplied on every enable, after the base handler runs.
        UPanelBase<DriverLackFoodUI>.Instance.transform.setLocalZ(-2500f);
    }

    public void Init()
    {
        ImageUtil.SetSprite(itemImg, feedItem.icon);
        itemNameText.text = feedItem.name;
        RefeshbtnState();
    }

    public void OnCloseBtnClick()
    {
        UPanelBase<DriverLackFoodUI>.Instance.HidePanelSelf(false);
    }


    public void OnOneKeyFeedBtnClick()
    {
        DataManager.dealPay(curMountData, UDealPayReason.坐骑喂养, (isConfirm) =>
         {
             if (isConfirm)
             {
                 
					UPanelBase<DriverUI>.Instance.RefeshInfo();
					UPanelBase<DriverUI>.Instance.RefeshBtnState();
					USingletonMono<UPanelManager>.Instance.ShowTips("喂养成功，全属性升级！");
					// Recomputed after paying, so the buttons switch once feeding reaches max
					// level.
					RefeshbtnState();
                }
         }, PagesId.坐骑食物界面);
    }
    public void MoveToLevel()
    {
        UPanelBase<DriverUI>.Instance.HidePanelSelf(false);
        ModelShow.Instance.HidePanelSelf(true);
        RoleUI.Instance.HidePanelSelf(true);

        int curLevelId = GetFoodLevelId();
        // GetFoodLevelId returns a level number, so the config is looked up by level.
        UDataLevelConfig levelData = DataManagerLevel.getDataByLevel(curLevelId);
        LevelBuilderUI.Show(false, -1);
        LevelDetailUI.Show(levelData);
        UPanelBase<DriverLackFoodUI>.Instance.HidePanelSelf(false);
    }

    /// <summary>
    /// 获取当前食物对应关卡
    /// </summary>
    /// <returns></returns>
    public int GetFoodLevelId()
    {
        int levelId = 0;
        List<UDataLevelConfig> LevelLst = DataManagerLevel.getDataByCondition(_levelData=>
          {
              return true;
          });

        // Levels are scanned in list order, and the first whose star rewards contain an item with
        // feedItem's id wins; e.g. if the list holds level 3 and then level 7, both rewarding it,
        // 3 is returned.
        for (int i = 0; i < LevelLst.Count; i++)
        {
            List<UDataItem> rewardLst = DataManagerLevel.getStarReward(LevelLst[i]);

            for (int j = 0; j < rewardLst.Count; j++)
            {
                if (rewardLst[j].id == feedItem.id)
                {
                    levelId = LevelLst[i].level;
                    return levelId;
                }
            }
        }
        // When no level rewards the item, it falls back to the level given by LevelModelInterface.
        levelId = LevelModelInterface.GetGameLevelId();
        return levelId;
    }
    /// <summary>
    /// 测试代码
    /// </summary>
    public void OnClickAddFoodBtn()
    {
        // Adds five of the item, fetched again by feedItem's id, then names the amount in a tip.
        DataManager.addCount(DataManagerItem.getDataByID(feedItem.id), 5);
        USingletonMono<UPanelManager>.Instance.ShowTips("增加" + 5 + "个" + feedItem.name);
    }
}
