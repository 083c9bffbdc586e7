/*
 * Finds skill rows in a table that is loaded once and cached, and reads per-level numbers out of
 * comma-separated strings on a row. Methods that touch the cached list call init first. The
 * per-level readers only parse the row they are given, so they work on rows returned by
 * getDataByID or getDataByCondition.
 */
using System.Collections.Generic;
using System.Globalization;
using UTools;

public static class DataManagerSkill {
    private static List<UDataSkill> list = null;

    public static int getCount() {
        init();
        return list.Count;
    }

    /// <summary>
    /// Loads the skill table once.
    /// </summary>
    private static void init() {
        if (list == null) {
            list = UDataManager.Find<UDataSkill>();
        }
    }

    public static UDataSkill getDataByID(int id) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].id == id) {
                return list[i];
            }
        }
        // Returns null for an unknown id. Passing that null to a per-level reader throws when it
        // reads the field.
        return null;
    }

    /// <summary>
    /// Each per-level field is comma-separated with one value per level, read 1-based:
    /// "1.5,1.2,1.0" at level 2 gives 1.2. A level outside that range throws.
    /// </summary>
    public static float GetCDTimeByLevel(this UDataSkill skill,int level)
    {
        // The table writes decimals with a point, whatever the device's culture.
        return float.Parse( skill.cd.Split(',')[level - 1], CultureInfo.InvariantCulture);
    }

    public static float GetDurationByLevel(this UDataSkill skill, int level)
    {
        return float.Parse(skill.durationStr.Split(',')[level - 1], CultureInfo.InvariantCulture);
    }

    public static int GetSkillCountByLevel(this UDataSkill skill, int level)
    {
        // Counts are whole numbers, so an entry such as "2.5" makes int.Parse throw.
        return int.Parse(skill.countStr.Split(',')[level - 1]);
    }

    public static float GetDistanceByLevel(this UDataSkill skill, int level)
    {
        return float.Parse(skill.distanceStr.Split(',')[level - 1], CultureInfo.InvariantCulture);
    }

    public static float GetHurtByLevel(this UDataSkill skill, int level)
    {
        return float.Parse(skill.hurtStr.Split(',')[level - 1], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Builds a new list in table order, which is empty when nothing matches.
    /// </summary>
    public static List<UDataSkill> getDataByCondition(System.Func<UDataSkill,bool> iter)
    {
        init();
        List<UDataSkill> alist = new List<UDataSkill>();
        for (int i = 0; i < list.Count; i++)
        {
            if (iter(list[i]))
            {
                alist.Add(list[i]);
            }
        }
        return alist;
    }
    public static int getIDStart() {
        init();
        // Throws when the skill table is empty.
        return list[0].id;
    }
}
