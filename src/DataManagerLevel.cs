/*
 * Exposes the level table and the player's level. Table rows are cached on first use and looked up
 * by id, level or predicate, and extension methods parse a level's '#'-separated star thresholds
 * and its rewards. The player's level lives on one item fetched by id and is read and written
 * through DataManager.
 */
using System;
using System.Collections.Generic;
using UTools;

public static class DataManagerLevel {
    private static List<UDataLevelConfig> list = null;
    private static UDataItem _dataLevel;

    public static UDataItem dataLevel {
        get {
            if (_dataLevel == null) {
                // The as-cast yields null when the value is not a UDataItem, and a null result is
                // fetched again on the next access.
                _dataLevel = UDataManager.GetValueById(999) as UDataItem;
            }
            return _dataLevel;
        }
    }

    public static void setLevel(int level) {
        DataManager.setLevel(dataLevel, level);
    }

    public static void setLevelTo(int level) {
        // Writes only when the stored level is at least the new one, so this can lower or keep the
        // level but never raise it.
        if (DataManager.getLevel(dataLevel) < level) return;
        DataManager.setLevel(dataLevel, level);
    }

    public static int getLevel() {
        return DataManager.getLevel(dataLevel);
    }

    public static int getCount() {
        init();
        return list.Count;
    }

    private static void init() {
        if (list == null) {
            list = UDataManager.Find<UDataLevelConfig>();
        }
    }

    public static List<int> getStarCondition(this UDataLevelConfig data) {
        // For example "10#20#30" becomes [10, 20, 30]; a part that is not numeric makes int.Parse
        // throw.
        string[] conditions = data.starsCondition.Split('#');
        List<int> alist = new List<int>();
        for (int i = 0; i < conditions.Length; i++) {
            alist.Add(int.Parse(conditions[i]));
        }
        return alist;
    }

    public static int getNumberGameFinish(this UDataLevelConfig level) {
        return getStarCondition(level)[0];
    }

    public static UDataLevelConfig getDataByID(int id) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].id == id) {
                return list[i];
            }
        }
        return null;
    }

    public static UDataLevelConfig getDataByLevel(int level) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].level == level) {
                return list[i];
            }
        }
        return null;
    }

    public static List<UDataLevelConfig> getDataByCondition(Func<UDataLevelConfig, bool> iter) {
        init();
        List<UDataLevelConfig> alist = new List<UDataLevelConfig>();
        for (int i = 0; i < list.Count; i++) {
            if (iter(list[i])) {
                alist.Add(list[i]);
            }
        }
        return alist;
    }

    public static int getIDStart() {
        init();
        // Throws when the table is empty.
        return list[0].id;
    }

    public static int getResultStarNum(this UDataLevelConfig data, int gradeNum) {
        var thresholds = DataManagerLevel.getStarCondition(data);
        // Needs at least two thresholds, or indexing thresholds[1] throws.
        bool isRising = thresholds[0] <= thresholds[1];
        // Scans from the highest star down and returns the first threshold met, counted from 1.
        // Rising [10, 20, 30] with grade 25 gives 2; falling [60, 45, 30] with grade 40 fails 30,
        // meets 45 and gives 2.
        for (int i = thresholds.Count - 1; i >= 0; i--) {
            if ((isRising && gradeNum >= thresholds[i]) || (!isRising && gradeNum <= thresholds[i])) {
                return i + 1;
            }
        }
        return 0;
    }

    public static List<UDataItem> getStarReward(this UDataLevelConfig data) {
        string[] rewards = data.starsReward.Split('#');
        List<UDataItem> alist = new List<UDataItem>();
        for (int i = 0; i < rewards.Length; i++) {
            UDataItem item = new UDataItem();

            // Each reward is "id_value", so "5_100" becomes an item with id 5 and value 100. The
            // items are new objects, not table rows.
            string[] idAndValue = rewards[i].Split('_');

            item.id = int.Parse(idAndValue[0]);
            item.value = int.Parse(idAndValue[1]);
            alist.Add(item);
        }
        return alist;
    }

    public static float getLimitTime(this UDataLevelConfig data) {
        return 0;
    }
}
