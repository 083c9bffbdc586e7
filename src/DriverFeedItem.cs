/*
 * Runs one feed row that raises a single mount stat, chosen by addType, from a food item. Init
 * must run first: it stores the mount config, resolves the food item for the stat, fills the icon
 * and texts, and sets the button state. A click goes through IsCanFeed, which checks the level and
 * the food count, then uses feedCount items, adds the stat's EXP to its progress, and refreshes
 * DriverUI and the button. UpLevel is a separate step that turns progress into a level once it
 * reaches the stat's EXP threshold, resets the progress to zero and raises the stat value on the
 * config object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One feed row on the mount screen for a single stat (life, attack or defense).
/// </summary>
public class DriverFeedItem : MonoBehaviour
{
    /// <summary>
    /// Every switch handles only Life, Attack and Defense; any other value makes the row do
    /// nothing, and IsMaxLevel returns false for it.
    /// </summary>
    public AddAttrType addType;
    public Image feedImg;
    public Text feedCountText;
    public Text addExpCountText;
    /// <summary>
    /// Assigned only by Init; every other method reads it, so none may run before Init.
    /// </summary>
    private UDataMountConfig curMountData;
    private UDataItem feedItem;
    /// <summary>
    /// Number of food items one feed consumes, set by RefeshFeed from the stat's FoodInc field.
    /// </summary>
    private int feedCount;
    public Button feedBtn;
    public Text feedBtnText;
    public GameObject effectObj;
    public Text alreadyMaxLevelTextObj;

    /// <summary>
    /// Inits the specified current mount data.
    /// </summary>
    /// <param name="_curMountData">The current mount data.</param>
    public void Init(UDataMountConfig _curMountData)
    {
        curMountData = _curMountData;
        // Must come before RefeshFeed, which reads feedItem.icon.
        InitFeedItem();
        RefeshFeed();
        RefeshBtnState();
    }
    /// <summary>
    /// Refeshes the feed.
    /// </summary>
    private void RefeshFeed()
    {
        switch (addType)
        {
            case AddAttrType.Life:
                RefeshLifeFeed();
                break;
            case AddAttrType.Attack:
                RefeshAttackFeed();
                break;
            case AddAttrType.Defense:
                RefeshDefenseFeed();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Inits the feed item.
    /// </summary>
    private void InitFeedItem()
    {
        switch (addType)
        {
            case AddAttrType.Attack:
                // Each stat has its own food ID on the mount config: atkFood, defFood or hpFood.
                feedItem = DataManagerItem.getDataByID(curMountData.atkFood);
                break;
            case AddAttrType.Defense:
                feedItem = DataManagerItem.getDataByID(curMountData.defFood);
                break;
            case AddAttrType.Life:
                feedItem = DataManagerItem.getDataByID(curMountData.hpFood);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Refeshes the life feed.
    /// </summary>
    private void RefeshLifeFeed()
    {
        // The row shows the EXP one feed adds and the number of food items it costs.
        addExpCountText.text = curMountData.hpEXPInc.ToString();
        feedCountText.text = curMountData.hpFoodInc.ToString();
        ImageUtil.SetSprite(feedImg, feedItem.icon);
        // feedCount is how many food items one feed uses.
        feedCount = curMountData.hpFoodInc;
    }
    /// <summary>
    /// Refeshes the attack feed.
    /// </summary>
    private void RefeshAttackFeed()
    {
        addExpCountText.text = curMountData.atkEXPInc.ToString();
        feedCountText.text = curMountData.atkFoodInc.ToString();
        ImageUtil.SetSprite(feedImg, feedItem.icon);
        feedCount = curMountData.atkFoodInc;
    }
    /// <summary>
    /// Refeshes the defense feed.
    /// </summary>
    private void RefeshDefenseFeed()
    {
        addExpCountText.text = curMountData.defEXPInc.ToString();
        feedCountText.text = curMountData.defFoodInc.ToString();
        ImageUtil.SetSprite(feedImg, feedItem.icon);
        feedCount = curMountData.defFoodInc;
    }

    /// <summary>
    /// Called when [click feed button].
    /// </summary>
    public void OnClickFeedBtn()
    {
        if (IsCanFeed())
        {
            // The food is used before progress is added; e.g. with atkFoodInc 5 and 12 items
            // owned, IsCanFeed passes, 7 remain, and attack progress grows by atkEXPInc.
            DataManager.useCount(feedItem,feedCount);
            USingletonMono<UPanelManager>.Instance.ShowTips("喂养成功");
            ShowEffect();
            switch (addType)
            {
                case AddAttrType.Attack:
                    // Only progress changes here; the level rises only when UpLevel is called.
                    DataManagerMount.addProperty(curMountData, DataManagerMount.TypeProperty.MountAttackProgress, curMountData.atkEXPInc);
                    break;
                case AddAttrType.Defense:
                    DataManagerMount.addProperty(curMountData, DataManagerMount.TypeProperty.MountDefenseProgress, curMountData.defEXPInc);
                    break;
                case AddAttrType.Life:
                    DataManagerMount.addProperty(curMountData, DataManagerMount.TypeProperty.MountHPProgress, curMountData.hpEXPInc);
                    break;
                default:
                    break;
            }
            // Assumes the DriverUI panel instance exists, because it is used without a null check.
            UPanelBase<DriverUI>.Instance.RefeshInfo();
            RefeshBtnState();
        }
    }
    /// <summary>
    /// Refeshes the state of the btn.
    /// </summary>
    public void RefeshBtnState()
    {
        switch (addType)
        {
            case AddAttrType.Attack:
                // The button is disabled when the level equals getLevelMax, which is a different
                // test from the one in IsMaxLevel.
                if (DataManagerMount.getProperty(curMountData, DataManagerMount.TypeProperty.MountAttackLevel) == DataManager.getLevelMax(curMountData))
                {
                    feedBtn.enabled = false;
                    SetStateIfMaxLevel(true);
                }
                else
                {
                    feedBtn.enabled = true;
                    SetStateIfMaxLevel(false);
                }
                break;
            case AddAttrType.Defense:
                if (DataManagerMount.getProperty(curMountData, DataManagerMount.TypeProperty.MountDefenseLevel) == DataManager.getLevelMax(curMountData))
                {
                    feedBtn.enabled = false;
                    SetStateIfMaxLevel(true);
                }
                else
                {
                    feedBtn.enabled = true;
                    SetStateIfMaxLevel(false);
                }
                break;
            case AddAttrType.Life:
                if (DataManagerMount.getProperty(curMountData, DataManagerMount.TypeProperty.MountHPLevel) == DataManager.getLevelMax(curMountData))
                {
                    feedBtn.enabled = false;
                    SetStateIfMaxLevel(true);
                }
                else
                {
                    feedBtn.enabled = true;
                    SetStateIfMaxLevel(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets the state if max level.
    /// </summary>
    /// <param name="isMaxLevel">if set to <c>true</c> [is maximum level].</param>
    private void SetStateIfMaxLevel(bool isMaxLevel)
    {
        // At max level the food icon, its count and the button label are hidden, and the max-level
        // label is shown in their place.
        if (isMaxLevel)
        {
            alreadyMaxLevelTextObj.gameObject.SetActive(true);
            feedBtnText.gameObject.SetActive(false);
            feedImg.gameObject.SetActive(false);
            feedCountText.gameObject.SetActive(false);
        }
        else
        {
            alreadyMaxLevelTextObj.gameObject.SetActive(false);
            feedBtnText.gameObject.SetActive(true);
            feedImg.gameObject.SetActive(true);
            feedCountText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 坐骑升级
    /// </summary>
    public void UpLevel()
    {
        // The whole-mount max level check returns before any stat is examined.
        if (DataManager.isMaxLevel(curMountData))
            return;
        switch (addType)
        {
            case AddAttrType.Defense:
                // E.g. defEXP 100 and progress 120 raise the level by 1 and set progress to 0, so
                // the extra 20 is not carried over.
                if (DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountDefenseProgress) >= curMountData.defEXP)
                {
                    DataManagerMount.addProperty(curMountData, DataManagerMount.TypeProperty.MountDefenseLevel, 1);
                    DataManagerMount.setProperty(curMountData, DataManagerMount.TypeProperty.MountDefenseProgress, 0);
                    // The stat value is raised on the config object held by this row.
                    curMountData.deftend = curMountData.deftend + curMountData.deftendInc;
                }
                break;
            case AddAttrType.Attack:
                if (DataManagerMount.getProperty(curMountData,DataManagerMount.TypeProperty.MountAttackProgress) >= curMountData.atkEXP)
                {
                    DataManagerMount.setProperty(curMountData, DataManagerMount.TypeProperty.MountAttackProgress, 0);
                    DataManagerMount.addProperty(curMountData, DataManagerMount.TypeProperty.MountAttackLevel, 1);

                    curMountData.attack = curMountData.attack + curMountData.attackInc;

                }
                break;
            case AddAttrType.Life:
                if (DataManagerMount.getProperty(curMountData, DataManagerMount.TypeProperty.MountHPProgress) >= curMountData.hpEXP)
                {
                    DataManagerMount.setProperty(curMountData, DataManagerMount.TypeProperty.MountHPProgress, 0);
                    DataManagerMount.addProperty(curMountData, DataManagerMount.TypeProperty.MountHPLevel, 1);
                    curMountData.hp = curMountData.hp + curMountData.hpInc;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Determines whether this instance is can feed.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance is can feed; otherwise, <c>false</c>.
    /// </returns>
    public bool IsCanFeed()
    {
        // Checked first, so a mount above max level returns false without opening the lack-food
        // panel.
        if (!IsMaxLevel())
        {
            // The item is looked up again by ID before its count is read.
            if (DataManager.getCount(DataManagerItem.getDataByID(feedItem.id)) < feedCount)
            {
                // A shortage opens the lack-food panel for this item and mount, and returning
                // false makes OnClickFeedBtn do nothing further.
                DriverLackFoodUI.Show(feedItem, curMountData);
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Determines whether this instance is maximum level.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance is maximum level; otherwise, <c>false</c>.
    /// </returns>
    public bool IsMaxLevel()
    {
        switch (addType)
        {
            case AddAttrType.Life:
                // Only a level strictly above getLevelMax counts; e.g. with a max of 10, level 10
                // still returns false.
                if (DataManagerMount.getProperty(curMountData, DataManagerMount.TypeProperty.MountHPLevel) > DataManager.getLevelMax(curMountData))
                {
                    return true;
                }
                return false;
            case AddAttrType.Defense:
                if (DataManagerMount.getProperty(curMountData, DataManagerMount.TypeProperty.MountDefenseLevel) > DataManager.getLevelMax(curMountData))
                {
                    return true;
                }
                return false;
            case AddAttrType.Attack:
                if (DataManagerMount.getProperty(curMountData, DataManagerMount.TypeProperty.MountAttackLevel) > DataManager.getLevelMax(curMountData))
                {
                    return true;
                }
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Deactivating first makes re-enabling restart the effect even if it was still active.
    /// </summary>
    public void ShowEffect()
    {
        effectObj.SetActive(false);
        effectObj.SetActive(true);
    }
}
