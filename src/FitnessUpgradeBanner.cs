/*
 * Drives one upgrade banner's display: which level icons are lit, which level sprites it shows,
 * and whether a price, a free price or the max-level marker is visible. Each RefreshPrice overload
 * toggles maxObj against priceObj, so the price and the marker are not both shown.
 */
using UnityEngine;
using Howin;
using UnityEngine.UI;

public class FitnessUpgradeBanner : MonoBehaviour
{
    public ItemPriceObj priceObj;
    public GameObject maxObj;
    public Image[] levelIcons;
    public GameObject[] levelObj;
    public Material levelMat;
    public Material unlevelMat;

    /// <summary>
    /// Icons below curLevel get levelMat and their levelObj shown, and the rest are dimmed and
    /// hidden. levelObj must be at least as long as levelIcons. With curLevel 2 and four icons,
    /// indices 0 and 1 are lit and 2 and 3 are dimmed.
    /// </summary>
    public void RefreshLevelObj(int curLevel)
    {
        for (int i = 0; i < levelIcons.Length; i++)
        {
            if (i < curLevel)
            {
                levelIcons[i].material = levelMat;
                levelObj[i].SetActive(true);
            }
            else
            {
                levelIcons[i].material = unlevelMat;
                levelObj[i].SetActive(false);
            }
        }
    }

    public void InitLevelImage(int pageId, int bannerIndex)
    {
        for (int i = 0; i < levelIcons.Length; i++)
        {
            // Example: pageId 2, bannerIndex 1 and i 0 give the sprite name scene1_b1.
            ImageUtil.SetSprite((levelIcons[i]), "scene" + (pageId - 1) + "_"+ (char)('a'+bannerIndex) + (i+1));
        }
    }

    public void RefreshPrice(UDataItem item, int count)
    {
        // A zero count is checked before a null item, so it shows the free price rather than the
        // max marker.
        if (count == 0)
        {
            priceObj.Refresh(-1, 0, true);
            maxObj.SetActive(false);
            return;
        }
        if (item == null)
        {
            priceObj.gameObject.SetActive(false);
            maxObj.SetActive(true);
            return;
        }

        maxObj.SetActive(false);
        priceObj.Refresh(item.id, count);
    }

    public void RefreshPrice(UDataFitnessConfig item)
    {
        var payItem = DataManager.getPayItem(item);
        if (DataManager.isMaxLevel(item))
        {
            maxObj.SetActive(true);
            priceObj.gameObject.SetActive(false);
        }
        else
        {
            maxObj.SetActive(false);
            priceObj.Refresh(payItem);
        }
    } 
    public void RefreshPrice(UDataFitnessConfig item,bool isFree)
    {
        var payItem = DataManager.getPayItem(item);
        // Max level is checked before isFree, so a maxed item never shows as free.
        if (DataManager.isMaxLevel(item))
        {
            maxObj.SetActive(true);
            priceObj.gameObject.SetActive(false);
        }
        else if (isFree)
        {
            priceObj.Refresh(-1, 0, true);
            maxObj.SetActive(false);
        }
        else
        {
            maxObj.SetActive(false);
            priceObj.Refresh(payItem);
        }
    }
}
