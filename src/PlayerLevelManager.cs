/*
 * Keeps the player's level and experience in one lazily created PlayerAttribute. Per-level
 * experience thresholds come from the exps string of a PlayerLevelExpsCfg, split on underscores.
 * ExpUp adds experience and raises the level by at most one per call. ExpProgress and isMaxLevel
 * read the same state. Every write through the Level or Exp setters calls Save.
 */
using Classes;
using Data;
using Common;
using UnityEngine;

public class PlayerLevelManager
{
    private PlayerAttribute mAttribute;

    private static PlayerLevelManager instance;

    private string PlayerLevelExperience = "playerLevelExperienceCfg";
    private PlayerLevelUpEvent mEvent = new PlayerLevelUpEvent(-1);

    private PlayerLevelManager()
    {
        // The field has no initializer, so it is still null here and a new PlayerAttribute is
        // created before LoadCfg fills its thresholds.
        if (mAttribute == null)
        {
            mAttribute = new PlayerAttribute();
            Save();
        }
        LoadCfg();
    }

    public static PlayerLevelManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerLevelManager();
            }
            return instance;
        }
    }

    void LoadCfg()
    {
        PlayerLevelExpsCfg levelExps = new PlayerLevelExpsCfg();
        // Thresholds are replaced only when exps is non-empty; otherwise whatever the new
        // PlayerAttribute holds stays in place.
        if (levelExps != null && !string.IsNullOrEmpty(levelExps.exps))
        {
            mAttribute.levelExps.Clear();
            
            mAttribute.maxLevel = levelExps.maxLevel;
            // For example, "1_2_3" yields levelExps [1, 2, 3], indexed by level. int.Parse throws
            // a FormatException on any piece that is not a number, including the empty piece from
            // "1__2".
            string[] buffer = levelExps.exps.Split('_');
            foreach (string strExp in buffer)
            {
                int exp = int.Parse(strExp);
                mAttribute.levelExps.Add(exp);
            }
        }
    }

    void OnCfgUpgradeResult(string cfgName)
    {
        // Reloads thresholds only when the notified config name equals the key held in
        // PlayerLevelExperience.
        if (cfgName == PlayerLevelExperience)
        {
            LoadCfg();
        }
    }

    public int Level
    {
        get { return mAttribute.level; }
        set
        {
            mAttribute.level = value;
            Save();
        }
    }

    public bool isMaxLevel
    {
        get{
           // Compares against maxLevel from the config, not against the number of thresholds.
           return Level >= mAttribute.maxLevel;
        }
    }

    public int Exp
    {
        get { return mAttribute.experience; }
        set
        {
            mAttribute.experience = value;
            Save();
        }
    }

    private void Save()
    {
    }

    public float ExpProgress
    {
        // With thresholds [1, 2, 3], level 1 and Exp 1, this gives 1 / 2 = 0.5. A threshold of 0
        // produces Infinity or NaN from the float division.
        get { return Exp * 1.0f / getLevelExp(Level); }
    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <param name="value"></param>
    public void ExpUp(int value, CallBack_Void_B onLevelUp)
    {
        // With thresholds [1, 2, 3], level 0 and Exp 0, ExpUp(5) gives level 1 and Exp 4. That
        // remainder already exceeds level 1's threshold of 2, but no further level is gained until
        // the next call.
        Exp += value;
        int curLevel = Level;
        int needExp = getLevelExp(curLevel);
        if (Exp >= needExp)// 可以升级
        {
            Level += 1;
            // Reads the already-raised Exp, so subtracting needExp leaves only the leftover above
            // the old level's requirement.
            Exp = Exp - needExp;
            // Keeps the cached level-up event's curLevel in step with the level just reached.
            mEvent.curLevel = mAttribute.level;
            Save();
            if (onLevelUp != null)
            {
                onLevelUp(true);
            }
        }
        else
        {
            if (onLevelUp != null)
            {
                onLevelUp(false);
            }
        }
    }

    public int getLevelExp(int level)
    {
        // Levels past the end of the list reuse the last threshold, so [1, 2, 3] gives 3 for level
        // 5. An empty list makes the index -1 and throws.
        if (level >= mAttribute.levelExps.Count)
        {
            return mAttribute.levelExps[mAttribute.levelExps.Count - 1];
        }
        return mAttribute.levelExps[level];
    }
}
