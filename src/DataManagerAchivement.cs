/*
 * Wraps the achievement table with lazy loading, and with extension methods that turn a config's
 * comma-separated level columns into per-level targets, points and rewards. The current level
 * comes from DataManager.getLevel and is shifted down by one, then capped at the config's highest
 * index. Progress is read through DataManager.getCount and written by RecordAchieve and RecordTime
 * into the entry whose Target matches a type string. GetReward packs the current level's reward
 * ids and counts into a Reward, whose Recieve adds them to the player's counts and shows a tip.
 * Claimed-reward flags live in player prefs and are keyed by level number.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DataManagerAchivement
{
    /// <summary>
    /// Stays null until the first call that needs it, then holds the table rows in their loaded
    /// order.
    /// </summary>
    private static List<UDataAchievementConfig> list = null;
    public static List<UDataAchievementConfig> AchivesList
    {
        get
        {
            Init();
            return list;
        }
    }
    public static int getCount()
    {
        Init();
        return list.Count;
    }
    /// <summary>
    /// Every public accessor that reads list calls this first, so the table is loaded on first use
    /// and then reused.
    /// </summary>
    private static void Init()
    {
        if (list == null)
        {
            list = UDataManager.Find<UDataAchievementConfig>("", "");
        }
    }

    /// <summary>
    /// Returns the highest zero-based level index, not a level count: a TargetNum of "10,50,100"
    /// has three entries and gives 2.
    /// </summary>
    public static int MaxLevel(this UDataAchievementConfig data)
    {
        return data.TargetNum.Split(',').Length - 1;
    }

    /// <summary>
    /// Compares the player's stored progress with the target of the current capped level. For
    /// example, progress 60 against targets "10,50,100" at index 1 (target 50) counts as finished.
    /// </summary>
    public static bool IsFinishByLv(this UDataAchievementConfig data)
    {
        //玩家当前的进度决定完成情况
        int progress = DataManager.getCount(data);
        //当前等级需要数量
        int target = GetTargetNumByLv(data);
        return progress >= target;
    }

    public static Reward GetReward(this UDataAchievementConfig data)
    {
        int[] id = GetRewardIdsBylv(data);
        int[] num = GetRewardNumsByLv(data);
        return new Reward(id, num);
    }

    public static bool RewardIsGotByLv(int level)
    {
        // The stored flag is 1 once claimed and defaults to 0. The key holds only the level
        // number, so each achievement at that level reads the same flag.
        return 1 == UPlayerUtils.GetInt("AchieveRewardGet" + level, 0);
    }

    public static void SetRewardGotByLv(int level)
    {
        UPlayerUtils.Save("AchieveRewardGet" + level, 1);
    }

    /// <summary>
    /// 返回对应的成就key值  -1时异常  理论上应该每次都正常返回
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static int GetIdByType(string type)
    {
        // Scans in table order and returns the id of the first row whose Target equals type. If no
        // row matches, it logs an error and returns -1.
        Init();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Target.Equals(type))
                return list[i].id;
        }
        Debug.LogError("未找到对应成就类型！表配错了？");
        return -1;
    }

    public static void RecordAchieve(int id, int count)
    {
        // A coin id feeds the coin-type achievement. Any other id counts only if it matches a task
        // config id, and then it feeds the toy-type achievement once before returning. Unmatched
        // ids record nothing. Negative counts are recorded as 0.
        if (id == (int)ItemIDCustom.Coin)
        {
            //金币
            DataManager.addCount(GetIdByType("金币"), count > 0 ? count : 0);
        }
        else
        {
            //玩具
            UDataTaskConfig[] toys = DataManagerTask.Tasks;
            for (int i = 0; i < toys.Length; i++)
            {
                if (id == toys[i].id)
                {
                    DataManager.addCount(GetIdByType("玩具"), count > 0 ? count : 0);
                    return;
                }
            }
        }
    }

    public static void RecordTime(int minute)
    {
        // The minute value is added as given, without clamping at zero as RecordAchieve does.
        DataManager.addCount(GetIdByType("时间"), minute);
    }

    public static UDataAchievementConfig GetDataById(int id)
    {
        Init();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id) { return list[i]; }
        }
        return null;
    }

    public static int GetLevel(this UDataAchievementConfig data)
    {
        // Shifts the stored level down by one to get a zero-based index into the comma-separated
        // columns, so a stored level of 1 reads the first entry.
        return DataManager.getLevel(data) - 1;
    }

    public static int GetProgress(this UDataAchievementConfig data)
    {
        return DataManager.getCount(data);
    }

    public static int GetRewardIdByLv(this UDataAchievementConfig data)
    {
        // Uses the first item of the level. Its id is the text before the first '_', so
        // "100_50/7001_2" gives 100.
        int lv = data.GetLevel() < data.MaxLevel() ? data.GetLevel() : data.MaxLevel();
        return int.Parse(data.Award.Split(',')[lv].Split('_')[0]);
    }
    /// <summary>
    /// 多个奖励物品的数量
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static int[] GetRewardNumsByLv(this UDataAchievementConfig data)
    {
        // Award separates levels with ',', items within a level with '/', and an id from its count
        // with '_'. For "100_50/7001_2,100_80" at index 0 this returns [50, 2].
        int lv = data.GetLevel() < data.MaxLevel() ? data.GetLevel() : data.MaxLevel();
        string[] rewards = data.Award.Split(',')[lv].Split('/');
        int[] nums = new int[rewards.Length];
        for (int i = 0; i < rewards.Length; i++)
        {
            nums[i] = int.Parse(rewards[i].Split('_')[1]);
        }
        return nums;
    }

    public static int[] GetRewardIdsBylv(this UDataAchievementConfig data)
    {
        // Walks the same item list as GetRewardNumsByLv, so both arrays line up by index. The same
        // example gives [100, 7001].
        int lv = data.GetLevel() < data.MaxLevel() ? data.GetLevel() : data.MaxLevel();
        string[] rewards = data.Award.Split(',')[lv].Split('/');
        int[] ids = new int[rewards.Length];
        for (int i = 0; i < rewards.Length; i++)
        {
            ids[i] = int.Parse(rewards[i].Split('_')[0]);
        }
        return ids;
    }

    /// <summary>
    /// 单纯获取第一个物品的数量，用于金币显示
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static int GetRewardNumByLv(this UDataAchievementConfig data)
    {
        int lv = data.GetLevel() < data.MaxLevel() ? data.GetLevel() : data.MaxLevel();
        return int.Parse(data.Award.Split(',')[lv].Split('/')[0].Split('_')[1]);
    }

    public static int GetTargetNumByLv(this UDataAchievementConfig data)
    {
        int lv = data.GetLevel() < data.MaxLevel() ? data.GetLevel() : data.MaxLevel();
        return int.Parse(data.TargetNum.Split(',')[lv]);
    }

    public static string GetTargetDesc(this UDataAchievementConfig data)
    {
        int lv = data.GetLevel() < data.MaxLevel() ? data.GetLevel() : data.MaxLevel();
        // Passes the capped index to the overload that takes a level, and formats the result into
        // the name string as its first placeholder.
        return string.Format(data.name, data.GetTargetNumByLv(lv));
    }

    public static int GetAchivPointByLv(this UDataAchievementConfig data)
    {
        int lv = data.GetLevel() < data.MaxLevel() ? data.GetLevel() : data.MaxLevel();
        return int.Parse(data.Point.Split(',')[lv]);
    }

    /// <summary>
    /// These overloads use the given zero-based index as it is, with no capping, so an index past
    /// the last entry makes the array access throw.
    /// </summary>
    public static int GetRewardIdByLv(this UDataAchievementConfig data, int level)
    {
        return int.Parse(data.Award.Split(',')[level].Split('_')[0]);
    }
    public static int GetRewardNumByLv(this UDataAchievementConfig data, int level)
    {
        return int.Parse(data.Award.Split(',')[level].Split('/')[0].Split('_')[1]);
    }
    public static int GetTargetNumByLv(this UDataAchievementConfig data, int level)
    {
        return int.Parse(data.TargetNum.Split(',')[level]);
    }
    public static string GetTargetDesc(this UDataAchievementConfig data, int level)
    {
        return string.Format(data.name, data.GetTargetNumByLv(level));
    }
    public static int GetAchivPointByLv(this UDataAchievementConfig data, int level)
    {
        return int.Parse(data.Point.Split(',')[level]);
    }
}

/// <summary>
/// Holds parallel arrays indexed together: id[i], name[i] and num[i] describe one reward item.
/// </summary>
public class Reward
{
    public int[] id;
    public string[] name;
    public int[] num;

    public Reward(int id, int num)
    {
        this.id = new int[] { id };
        this.num = new int[] { num };
        // Looks up the display name in the item table. An id missing from that table makes
        // getDataByID return null, and reading .name then throws.
        this.name = new string[] { DataManagerItem.getDataByID(id).name };
    }


    public Reward(int[] id, string[] name, int[] num)
    {
        this.id = id;
        this.name = name;
        this.num = num;
    }

    public Reward(int[] id, int[] num)
    {
        this.id = id;
        this.num = num;
        // Names are resolved per id, so name has id's length and num is expected to be at least
        // that long.
        name = new string[id.Length];
        for (int i = 0; i < id.Length; i++)
        {
            name[i] = DataManagerItem.getDataByID(id[i]).name;
        }

    }

    /// <summary>
    /// Adds each count to the player's holdings under its item id, then shows one tip listing every
    /// item with its count and name.
    /// </summary>
    public void Recieve()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < id.Length; i++)
        {
            DataManager.addCount(id[i], num[i]);
            sb.Append(num[i] + " " + name[i] + "s ");
        }

        USingletonMono<UPanelManager>.Instance.ShowTips("Congradulations! You get " + sb + "!");
    }
}
