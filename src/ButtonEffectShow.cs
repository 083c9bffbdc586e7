/*
 * Runs the badges on one menu button: FreeAdPot marks a free ad and potObj marks an affordable
 * upgrade. RefreshRolePot and RefreshFitPot first call InitData, which caches the coin and diamond
 * counts and the stored minimum upgrade costs. They then show the free-ad badge, which hides
 * potObj, or light potObj when either currency meets its minimum. RefeshLotteryPot decides the
 * free-ad badge from stored lottery flags alone. IsAllBuy fills the list for the button's tag with
 * items not yet owned, and GetLstCount reads that list afterwards, so IsAllBuy must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using MissionSystem;
using System.Collections.Generic;


/// <summary>
/// Drives the free-ad badge and the affordable-upgrade badge on one menu button, and reports
/// whether the items behind its tag are all owned.
/// </summary>
public class ButtonEffectShow : MonoBehaviour
{
    /// <summary>
    /// Shown or hidden only through RefeshFreeADPot, or hidden by HideRolePot.
    /// </summary>
    public GameObject FreeAdPot;
    public Image btnImg;
    public GameObject potObj;
    /// <summary>
    /// Selects which item catalogue IsAllBuy and GetLstCount inspect.
    /// </summary>
    public ItemIDCustom tag;
    [HideInInspector]
    public List<UDataMountConfig> mountLst = new List<UDataMountConfig>();
    [HideInInspector]
    public List<UDataPetConfig> petLst = new List<UDataPetConfig>();
    [HideInInspector]
    public List<UDataWingsConfig> wingLst = new List<UDataWingsConfig>();
    [HideInInspector]
    public bool isCurTag;
    /// <summary>
    /// Caches refreshed by the role and fitness refresh methods; they only hold current values
    /// right after InitData.
    /// </summary>
    private bool isFitnessFreeAd;
    private bool isFreeADPot;
    private bool isPot;
    private bool isRoleFreeAd;
    private int coinNum;
    private int diamondNum;
    [HideInInspector]
    public bool isSuperScript;
    /// <summary>
    /// Minimum upgrade costs, F for the fitness screen and R for the role screen; each is -1 when
    /// no value was stored.
    /// </summary>
    private int minFCoinCost;
    private int minFDiamondCost;
    private int minRCoinCost;
    private int minRDiamondCost;


    /// <summary>
    /// 设置免费广告按钮状态
    /// </summary>
    /// <param name="_isFreeADPot"></param>
    public void RefeshFreeADPot(bool _isFreeADPot)
    {
        isFreeADPot = _isFreeADPot;
        if (isFreeADPot)
        {
            FreeAdPot.SetActive(true);
        }
        else
        {
            FreeAdPot.SetActive(false);
        }
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="_isPot"></param>
    public void RefeshPot(bool _isPot)
    {
        isPot = _isPot;
        if (isPot)
        {
             potObj.SetActive(true);
        }
        else
        {
            potObj.SetActive(false);
        }
    }

    /// <summary>
    /// 玩法界面
    /// </summary>
    public void RefeshLotteryPot()
    {
        // LotteryFreeAdUI is evaluated twice, once for this log and once for the condition.
        Debug.Log("LotteryFreeAdUI:" + LotteryFreeAdUI());
        if (LotteryFreeAdUI() == true)
        {
            RefeshFreeADPot(true);
        }
        else
        {
            RefeshFreeADPot(false);
        }
    }

    /// <summary>
    /// 隐藏小红点
    /// </summary>
    public void HideRolePot()
    {
        potObj.SetActive(false);
        FreeAdPot.SetActive(false);
    }

    /// <summary>
    /// 人物界面一键升级状态刷新
    /// </summary>
    public void RefreshRolePot()
    {
        // Must run before the comparisons below, or they would use currency counts and minima from
        // an earlier refresh.
        InitData();
        isRoleFreeAd = FreeAdRoleUI();
        if (isRoleFreeAd)
        {
            // A free ad takes precedence, so the upgrade badge stays hidden even when the player
            // could afford an upgrade.
            RefeshFreeADPot(true);
            RefeshPot(false);
        }
        else
        {
            RefeshFreeADPot(false);
            // A stored minimum cost of -1 means none was saved, so that currency never lights the
            // badge; e.g. 500 coins against a minimum of 300 lights it.
            if ((coinNum >= minRCoinCost && minRCoinCost != -1) ||
                (diamondNum >= minRDiamondCost && minRDiamondCost != -1))
            {
                RefeshPot(true);
            }
            else
            {
                RefeshPot(false);
            }
        }
    }


    /// <summary>
    /// 造型界面一键升级状态刷新
    /// </summary>
    public void RefreshFitPot(CallBack_Void_B callBack = null)
    {
        InitData();
        isFitnessFreeAd = FreeAdFitnessUI();
        if (isFitnessFreeAd)
        {
            RefeshFreeADPot(true);
            RefeshPot(false);
        }
        else
        {
            RefeshFreeADPot(false);
            // Uses the same rule as the role screen with the fitness minima; e.g. 20 diamonds
            // against a minimum of 25, with no coin minimum stored (-1), lights neither and passes
            // false to callBack.
            if ((coinNum >= minFCoinCost && minFCoinCost != -1) ||
                (diamondNum >= minFDiamondCost && minFDiamondCost != -1))
            {
                RefeshPot(true);
                // callBack receives whether the upgrade badge was lit; it is never called when the
                // free-ad branch is taken.
                if (callBack != null)
                {
                    callBack(true);
                }
               
            }
            else
            {
                RefeshPot(false);
                if (callBack != null)
                {
                    callBack(false);
                }
            }
        }
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    private void InitData()
    {
        coinNum = DataManager.GetCoinCount();
        diamondNum = DataManager.GetDiamondCount();
        // A key that was never stored reads as -1, which the refresh methods treat as no minimum.
        minFCoinCost = UPlayerUtils.GetInt("FITMINCOSTC", -1);
        minFDiamondCost = UPlayerUtils.GetInt("FITMINCOSTD", -1);
        minRCoinCost = UPlayerUtils.GetInt("ROLEUPMINCOSTC", -1);
        minRDiamondCost = UPlayerUtils.GetInt("ROLEUPMINCOSTD", -1);
    }

    /// <summary>
    /// 角色界面是否有免费广告
    /// </summary>
    /// <returns></returns>
    private bool FreeAdRoleUI()
    {
        // Asks RandomAD about indices 0, 1 and 2 of the 人物 page and stops at the first that
        // reports true.
        for (int i = 0; i <3;i++) {
            if (RandomAD.JudgeIndex(i, PagesId.人物))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 玩法界面是否有免费广告
    /// </summary>
    /// <returns></returns>
    private bool LotteryFreeAdUI()
    {
        // Either lottery flag stored as 1 shows the badge; otherwise it also shows while
        // isFirstShowLotteryUI is still 0, which is also the default when the key is absent.
        if ((UPlayerUtils.GetInt("isFreeADCoinLottery", 0) == 1) || UPlayerUtils.GetInt("isFreeADDiamondLottery", 0) == 1)
        {
            return true;
        }
        else if (UPlayerUtils.GetInt("isFirstShowLotteryUI", 0) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 造型界面是否有免费广告
    /// </summary>
    /// <returns></returns>
    private bool FreeAdFitnessUI()
    {
        // Same scan as FreeAdRoleUI, but for the 建造详情 page.
        for (int i = 0; i <3;i++) {
            if (RandomAD.JudgeIndex(i, PagesId.建造详情))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 是否全部购买
    /// </summary>
    /// <returns></returns>
    public bool IsAllBuy()
    {

        switch (tag)
        {
            case ItemIDCustom.Wing:
                // The predicate keeps only items DataManager.isGet reports as not owned, so an
                // empty list means every wing is owned.
                wingLst = DataManagerWing.getDataByCondition(_wingData =>
                {
                    if (DataManager.isGet(_wingData))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                });
                if (wingLst.Count > 0)
                {//未完全购买
                    return false;
                }
                else
                {//完全购买时
                    return true;
                }
            case ItemIDCustom.Mount://坐骑
                mountLst = DataManagerMount.getDataByCondition(_mountData =>
                {
                    if (DataManager.isGet(_mountData))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                });
                if (mountLst.Count > 0)
                    return false;
                else
                    return true;
            // Pets are checked as five entries: the first ID, then four more each 3 above the
            // last, e.g. start 10 gives 10, 13, 16, 19, 22.
            case ItemIDCustom.Pet:
                UDataPetConfig petData = DataManagerPetConfig.getDataByID(
                    DataManagerPetConfig.getIDStart());
                // Cleared because entries are appended below; the wing and mount branches replace
                // their lists instead.
                petLst.Clear();
                if (!DataManager.isGet(petData))
                {
                    petLst.Add(petData);
                }
                for (int i = 0; i < 4; i++)
                {
                    // Each step adds 3 to the ID of the entry just fetched, not to the start ID.
                    petData = DataManagerPetConfig.getDataByID(petData.id + 3);
                    if (!DataManager.isGet(petData))
                    {
                        petLst.Add(petData);
                    }
                }
                if (petLst.Count > 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
        }
        // Reached for any tag other than Wing, Mount and Pet, so those tags never count as fully
        // bought.
        return false;
    }

    /// <summary>
    /// Valid only after IsAllBuy has filled the lists; returns 1 for tags without a list.
    /// </summary>
    public int GetLstCount()
    {
        switch (tag)
        {
            case ItemIDCustom.Wing:
                return wingLst.Count;
            case ItemIDCustom.Mount://坐骑
                return mountLst.Count;
            case ItemIDCustom.Pet:
                return petLst.Count;
        }
        return 1;
    }
}
