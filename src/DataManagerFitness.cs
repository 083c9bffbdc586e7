/*
 * Lazily loads three tables: fitness configs, per-level HP/training data and bonus data. Unlock
 * state for a config is a positive DataManager count under its id. Config ids are assumed to start
 * at 201 and run consecutively in table order. A role's training level is a player-prefs int keyed
 * "<roleId>hp" that starts at 1, and that level selects the fitLevel row that supplies experience,
 * cost and time. AddFitnessExp stores leftover experience per role and raises the role's
 * DataManager level whenever the stored experience reaches the current level's needExp. Page
 * helpers map page ids 2 and 3 to fixed lists of fitness types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data;


public static class DataManagerFitness
{
    #region 锻身修改部分
    #region 变量
    private static List<UDataFitnessConfig> fitnessList;
    private static List<UDataFitLevelConfig> fitLevelList;
    private static List<UDataBonusConfig> bonusLevelList;
    /// <summary>
    /// Per-config level cap that isAllObjectUnlockTommy uses when it judges a whole page.
    /// </summary>
    private static int fitnessMaxLevel = 6;
    #endregion

    #region 公共属性
    public static List<UDataFitnessConfig> FitnessList
    {
        get
        {
            Init();
            return fitnessList;
        }
    }

    public static List<UDataFitLevelConfig> FitLevelList
    {
        get
        {
            Init();
            return fitLevelList;
        }
    }

    public static List<UDataBonusConfig> BonusLevelList
    {
        get
        {
            Init();
            return bonusLevelList;
        }
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// Each list is loaded separately the first time it is still null, so one list being filled
    /// does not stop the others from loading.
    /// </summary>
    private static void Init()
    {
        if (fitnessList == null)
        {
            fitnessList = UDataManager.Find<UDataFitnessConfig>("", "");
        }
        if (fitLevelList == null)
        {
            fitLevelList = UDataManager.Find<UDataFitLevelConfig>("", "");
        }
        if (bonusLevelList == null)
        {
            bonusLevelList = UDataManager.Find<UDataBonusConfig>("", "");
        }
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// 总锻身个数
    /// </summary>
    /// <returns></returns>
    public static int GetCount()
    {
        Init();
        return fitnessList.Count;
    }
    /// <summary>
    /// 根据Id来获取对应锻身信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static UDataFitnessConfig GetDataById(int id)
    {
        Init();
        for (int i = 0; i < fitnessList.Count; i++)
        {
            if (fitnessList[i].id == id)
            {
                return fitnessList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// tommy 是否已经满级
    /// </summary>
    /// <returns></returns>
    public static bool isRoleHPMaxLevel()
    {
        // Uses role 301.
        Init();
        // Reads role 301's "hp" level, which defaults to 1. With five fitLevel rows, the role is
        // at max from level 5 on.
        return GetFitnessLevel(301) >= fitLevelList.Count;
    }

    public static UDataFitnessConfig GetUnLockItem()
    {
        Init();
        for (int i = 0; i < fitnessList.Count; i++)
        {
            // A count of zero or less means locked. The first locked config in table order is
            // returned, or null when every config is unlocked.
            if (DataManager.getCount(fitnessList[i].id) <= 0)
            {
                return fitnessList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 根据锻身表数值和初始锻身ID配置获取锻身解锁的个数
    /// </summary>
    /// <returns></returns>
    public static int GetUnlockCount()
    {
        if (GetUnLockItem() == null)  //如果没有找到说明全部解锁了
        {
            return fitnessList.Count;
        }
        // Relies on ids starting at 201 in unlock order. If the first locked id is 204, this
        // returns 3.
        return GetUnLockItem().id - 201;
    }

    /// <summary>
    /// Unlocked configs whose sceneIndex is pageId.
    /// </summary>
    public static int GetUnlockCount(int pageId)
    {
        Init();
        int result = 0;
        for (int i = 0; i < fitnessList.Count; i++)
        {
            if (DataManager.getCount(fitnessList[i].id) > 0)
            {
                // Looks the config up again by its own id, which returns the first row with that
                // id.
                if (GetDataById(fitnessList[i].id).sceneIndex == pageId)
                {
                    result++;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 判断某个页面是否全部解锁
    /// </summary>
    /// <returns></returns>
    public static bool isAllObjectUnlockTommy(int pageId)
    {
        Init();
        int totalLevel = 0;
        int objectCount = 0;
        for (int i = 0; i < fitnessList.Count; i++)
        {
            //如果页面Id相同
            if (fitnessList[i].sceneIndex == pageId)
            {
                totalLevel += DataManager.getLevel(fitnessList[i]);
                objectCount++;
            }
        }
        // Passes when the summed levels of the page's configs reach six times their number. Four
        // configs need a total of 24. A page with no configs gives 0 >= 0 and passes.
        return totalLevel >= objectCount * fitnessMaxLevel;
    }

    public static List<UDataFitnessConfig> GetTypeFitnessObj(int type)
    {
        Init();
        List<UDataFitnessConfig> result = new List<UDataFitnessConfig>();
        for (int i = 0; i < fitnessList.Count; i++)
        {
            // Keeps table order, which GetTypeLastConfig relies on when it scans backwards.
            if (fitnessList[i].type == type)
            {
                result.Add(fitnessList[i]);
            }
        }
        return result;
    }
  

    public static UDataFitnessConfig GetFitnessObj(int type, int level)
    {
        Init();
        for (int i = 0; i < fitnessList.Count; i++)
        {
            // Returns the first row that matches both type and modelLevel, or null if none does.
            if (fitnessList[i].type == type && fitnessList[i].modelLevel == level)
                return fitnessList[i];
        }
        return null;
    }

    public static UDataFitnessConfig GetUnlockNewConfig(int type)
    {
        return null;
    }

    /// <summary>
    /// 获取该页面包含的锻身类型type
    /// </summary>
    /// <param name="pageId"></param>
    /// <returns></returns>
    public static int[] GetTypePage(int pageId)
    {
        // Only pages 2 and 3 have type arrays. Any other page id gets null.
        switch (pageId)
        {
            case 2:
                return page2FitType;
            case 3:
                return page3FitType;
        }
        return null;
    }

    public static List<int> pageType2 = new List<int> { 0, 1, 2, 6, 7, 8, 9, 10 };
    public static List<int> pageType3 = new List<int> { 3, 4, 5, 11 };
    public static List<int> GetPageType(int pageId)
    {
        // Any page id other than 2, including unknown ones, gets the page-3 list.
        if (pageId == 2)
        {
            return pageType2;
        }
        else
        {
            return pageType3;
        }
    }

    public static int[] page2FitType = new int[] { 0, 1, 2 };
    public static int[] page3FitType = new int[] { 3, 4 };
    /// <summary>
    /// 以设备为参考标准的锻身动作分组
    /// </summary>
    /// <param name="pageId"></param>
    /// <returns></returns>
    public static List<int[]> GetFitGrounp(int pageId)
    {
        return null;
    }

    public static UDataFitnessConfig GetTypeLastConfig(int type)
    {
        List<UDataFitnessConfig> list = GetTypeFitnessObj(type);
        // Scanning from the end yields the latest unlocked config of that type in table order, or
        // null if none of that type is unlocked.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (DataManager.getCount(list[i].id) > 0)
                return list[i];
        }
        return null;
    }

    public static bool IsUnlock(int id)
    {
        return DataManager.getCount(id)>0;
    }

    public static UDataFitLevelConfig GetHPDataByLvel(int level)
    {
        Init();
        for (int i = 0; i < fitLevelList.Count; i++)
        {
            // fitLevel rows are matched on id, so the level number must equal a row id. A miss
            // logs an error and returns null, and the callers that read a field from the result
            // then throw.
            if (fitLevelList[i].id == level)
            {
                return fitLevelList[i];
            }
        }
        Debug.LogError("未找到LV." + level + "的HP数据");
        return null;
    }

    public static UDataBonusConfig GetBonusDataByLvel(int level)
    {
        Init();
        for (int i = 0; i < bonusLevelList.Count; i++)
        {
            if (bonusLevelList[i].id == level)
            {
                return bonusLevelList[i];
            }
        }
        Debug.LogError("未找到LV." + level + "的bonus数据");
        return null;
    }
    public static UDataFitLevelConfig GetMaxFitLevelData()
    {
        Init();

        // Takes the last row as the top level. An empty table makes the index -1 and throws.
        return fitLevelList[fitLevelList.Count - 1];
    }
    public static UDataItem GetUpgradeCost(this UDataFitnessConfig data, int curLevel, out int costCount)
    {
        // levelCost is indexed from 1 and holds comma-separated "itemId_count" pairs. For
        // "100_50,100_120", curLevel 2 gives 120 of item 100.
        string[] costParts = data.levelCost.Split(',')[curLevel - 1].Split('_');
        costCount = int.Parse(costParts[1]);
        return DataManagerItem.getDataByID(int.Parse(costParts[0]));
    }

    public static UDataItem GetUpgradeCost(this UDataFitLevelConfig data, int curLevel, out int costCount)
    {
        // upgradeCost holds a single "itemId_count" pair. An empty id part means no cost, so the
        // count is 0 and the item is null.
        string[] costParts = data.upgradeCost.Split('_');
        if (costParts[0].Equals(""))
        {
            costCount = 0;
            return null;
        }
        costCount = int.Parse(costParts[1]);
        return DataManagerItem.getDataByID(int.Parse(costParts[0]));
    }


    public static string GetLevelModel(this UDataFitnessConfig data, int curLevel)
    {
        string model = data.levelModel.Split(',')[curLevel - 1];
        // A literal "null" entry in the level model column is reported as "none".
        if (model.Equals("null"))
        {
            return "none";
        }
        return model;
    }

    public static string GetLevelIcon(this UDataFitnessConfig data, int curLevel)
    {
        return data.icon.Split(',')[curLevel - 1];
    }

    public static string GetCurModelByID(int id)
    {
        Init();
        // Uses the config's DataManager level as the 1-based index into levelModel.
        return GetLevelModel(GetDataById(id), DataManager.getLevel(id));
    }


    public static int GetUpgradeNeedExp(int level)
    {
        return GetHPDataByLvel(level).needExp;
    }

    public static int GetTotalAddExpCurLevel(int id)
    {
        int fitExp = GetHPDataByLvel(GetFitnessLevel(id)).fitExp;
        int total = 0;
        // Adds expAdd for ids 201 up to 201 + unlockCount - 1. With 3 unlocked, that is configs
        // 201, 202 and 203, plus the fitExp of the role's current "hp" level.
        for (int i = 0; i < GetUnlockCount(); i++)
        {
            total += GetDataById(i + 201).expAdd;
        }
        return fitExp + total;
    }

    public static int GetUpgraeTime(int level)
    {
        return GetHPDataByLvel(level).fitTime;
    }

    public static int GetFitnessLevel(int roleId)
    {
        // Defaults to 1 when the key is absent, so a role with no saved data is at level 1.
        return UPlayerUtils.GetInt(roleId + "hp", 1);
    }

    public static void AddFitnessLevel(int roleId)
    {
        UPlayerUtils.Save(roleId + "hp", GetFitnessLevel(roleId) + 1);
    }

    public static int GetFitCost(int id)
    {
        return GetHPDataByLvel(GetFitnessLevel(id)).fitCost;
    }

    /// <summary>
    /// Carries leftover experience across several level-ups, each against its own level's threshold.
    /// </summary>
    public static void AddFitnessExp(int exp, int id = 301)
    {
        // The role's level here is its DataManager level, not the "hp" prefs level. Each loop pass
        // subtracts the current threshold and rereads it after the level-up. Example: stored 30
        // plus 100 gives 130; a level-1 need of 80 leaves 50, and a level-2 need of 120 ends the
        // loop, saving 50.
        int lvexp = UPlayerUtils.GetInt("FitnessExp" + id, 0);
        lvexp = lvexp + exp;
        UDataItem role = DataManagerItem.getDataByID(id);
        int need = GetUpgradeNeedExp(DataManager.getLevel(role));
        while (lvexp >= need)
        {
            lvexp -= need;
            DataManager.addLevel(role, 1);
            need = GetUpgradeNeedExp(DataManager.getLevel(role));
        }
        // The tip reports the experience gained, not the number of levels gained, and is shown
        // before the leftover is saved.
        USingletonMono<UPanelManager>.Instance.ShowTips("训练完成，经验加" + exp);
        UPlayerUtils.Save("FitnessExp" + id, lvexp);
    }

    public static int CurFitnessExp(int id)
    {
        return UPlayerUtils.GetInt("FitnessExp" + id, 0);
    }

    public static void AddCurLevelExp(int id)
    {
        AddFitnessExp(GetTotalAddExpCurLevel(id), id);
    }

    public static bool IsFitMaxlevel(int id)
    {
        Init();
        // Same rule as isRoleHPMaxLevel, but for any role id.
        return GetFitnessLevel(id) >= fitLevelList.Count;
    }
    #endregion
    #endregion
}
