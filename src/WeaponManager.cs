/*
 * Defines weapon records and a manager that indexes them. WeaponAttribute implements the pay and
 * item interfaces: Init turns its comma lists into int arrays, and upgrade costs are chosen per
 * level from upgradePayConfigId. WeaponSkillAttribute parses addition and cooldown lists.
 * WeaponManager, reached through a static instance, fills one dictionary keyed by itemId and one
 * keyed by skillId when Initialize runs. It logs an error when either source list is empty and
 * reloads a table when its config name is reported.
 */
using System;
using Data;
using LocalRank;
using MissionSystem;
using System.Collections.Generic;
using UnityEngine;

public class WeaponAttribute : IPayData, IItemData
{
    public int itemId = 1100;
    public string Name = "";

    public string weaponDes = "";
    public int unlockPayItemId = 20;
    public int quickPayItemId = 21;
    public string gradeSpriteName = "grade_A";

    public string smallLogo;
    public string fightValueStr = "";
    public int[] fightValues;
    public string riderLevelIdStrs = "";
    public List<int> riderLevelIds;
    public string skillId = "";
    public string desc = "";
    public int[] skillIds;

    public int maxLevel = 5;
    public int minLevel = 1;
    public string upgradePayConfigId = "";

    Item _item;

    /// <summary>
    /// Splits skillId and fightValueStr on commas into skillIds and fightValues. An unparsable
    /// entry becomes 0, so "2,a" gives [2,0]. A null or empty string leaves its array untouched.
    /// </summary>
    public void Init()
    {
        if (skillId != "" && skillId != null)
        {
            string[] strArr = skillId.Split(',');
            skillIds = new int[strArr.Length];
            for (int i = 0; i < strArr.Length; i++)
            {
                int.TryParse(strArr[i], out skillIds[i]);
            }
        }

        if (fightValueStr != "" && fightValueStr != null)
        {
            string[] strArr = fightValueStr.Split(',');
            fightValues = new int[strArr.Length];
            for (int i = 0; i < strArr.Length; i++)
            {
                int.TryParse(strArr[i], out fightValues[i]);
            }
        }
    }

   

    /// <summary>
    /// 指定的等级升级完成升级需要花费
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int getUpgradePayConfigID(int level)
    {
        // Shifts the 1-based level to a 0-based index, so level 1 reads the first entry. Level 0
        // or below makes a negative index and throws.
        level--;
        return getIntFromString(upgradePayConfigId, level);
    }

    /// <summary>
    /// Picks the entry at index level, clamped to the last one. It returns 0 for a null or empty
    /// string or an entry that is not an int. With "5,8", index 0 gives 5 and any index from 1 up
    /// gives 8.
    /// </summary>
    int getIntFromString(string st, int level)
    {
        if (!string.IsNullOrEmpty(st))
        {
            string[] strArr = st.Split(',');
            int value;
            if (int.TryParse(strArr[Mathf.Min(strArr.Length - 1, level)], out value))
            {
                return value;
            }
        }
        return 0;
    }

    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            case DealReason.QuickUpgrade:
                break;
            case DealReason.Upgrade:
                break;
            case DealReason.QuickReborn:
                if (getRebornMaxCount() > GameHelper.getRebornCount(this))
                {
                    toLevel++;
                }
                break;
        }
    }

    public int getMaxLevel()
    {
        return maxLevel;
    }

    public int getMaxLevelOffset()
    {
        throw new NotSupportedException();
    }

    public int getMinLevel()
    {
        return minLevel;
    }

    public int getPayConfigIDQuickReborn()
    {
        throw new NotSupportedException();
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return quickPayItemId;
    }

    public int getPayConfigIDUnlock()
    {
        return unlockPayItemId;
    }

    /// <summary>
    /// Same 1-based level and clamping as getUpgradePayConfigID, which it calls.
    /// </summary>
    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return getUpgradePayConfigID(level);
    }

    public int getRebornMaxCount()
    {
        return 0;
    }

    public bool isGet()
    {
        throw new NotSupportedException();
    }

    public bool isQuickUpgradeAndQuickReborn()
    {
        return true;
    }

    public Item Iitem
    {
        get
        {
            return _item;
        }
    }

}

public class WeaponSkillAttribute
{
    public int skillId;
    public string skillName;
    public string skillSpriteName;
    public string skillDes;
    public string skillAddition;//加成
    public string skillCD;//CD

    public int[] skillAdditions;
    public int[] skillCDs;
    /// <summary>
    /// Bad entries in skillAddition or skillCD become 0. A null or empty string leaves the matching
    /// array as it was.
    /// </summary>
    public void Init()
    {
        if (skillAddition != "" && skillAddition != null)
        {
            string[] strArr = skillAddition.Split(',');
            skillAdditions = new int[strArr.Length];
            for (int i = 0; i < strArr.Length; i++)
            {
                int.TryParse(strArr[i], out skillAdditions[i]);
            }
        }
        if (skillCD != "" && skillCD != null)
        {
            string[] strArr = skillCD.Split(',');
            skillCDs = new int[strArr.Length];
            for (int i = 0; i < strArr.Length; i++)
            {
                int.TryParse(strArr[i], out skillCDs[i]);
            }
        }
    }

}

public class WeaponManager : UnityEngine.MonoBehaviour
{
    const string Weapon_Config_Name = "WeaponCfg";
    const string Weapon_Skill_Config_Name = "WeaponSkillConfig";

    public static WeaponManager instance;
    void Awake()
    {
        // With several managers, the one whose Awake runs last is the shared instance.
        instance = this;
    }

    //当前武器ID
    public int CurWeaponID
    {
        get
        {
            return 0;
        }

        set
        {
        }
    }

    public void Initialize()
    {
        LoadConfig();
        LoadSkillConfig();
    }

    //载入配置文件
    void LoadConfig()
    {
        List<WeaponAttribute> lists = new List<WeaponAttribute>();
        if (lists != null && lists.Count > 0)
        {
            int count = lists.Count;
            // The old table is cleared only when new records exist. A duplicate itemId throws from
            // Add after the clear, leaving the table partly filled.
            m_DicWeaponAttr.Clear();
            for (int i = 0; i < count; i++)
            {
                WeaponAttribute item = lists[i];
                item.Init();
                m_DicWeaponAttr.Add(item.itemId, item);
            }
        }
        else
        {
            // On an empty list, the previous weapon table stays in use.
            HowinLog.Error("加载武器配置文件出错");
        }
    }

    private void OnLoadConfigResult(string _name)
    {
        // Other names are ignored, so only the weapon config reloads this table.
        if (_name == Weapon_Config_Name)
        {
            LoadConfig();
        }
    }

    //载入配置文件
    void LoadSkillConfig()
    {
        List<WeaponSkillAttribute> lists = new List<WeaponSkillAttribute>();
        if (lists != null && lists.Count > 0)
        {
            int count = lists.Count;
            // Same clear-then-add rule keyed by skillId; a duplicate skill id throws partway.
            m_DicWeaponSkillAttr.Clear();
            for (int i = 0; i < count; i++)
            {
                WeaponSkillAttribute item = lists[i];
                item.Init();
                m_DicWeaponSkillAttr.Add(item.skillId, item);
            }
        }
        else
        {
            // On an empty list, the previous skill table stays in use.
            HowinLog.Error("加载武器技能配置文件出错");
        }
    }

    private void OnLoadSkillConfigResult(string _name)
    {
        if (_name == Weapon_Skill_Config_Name)
        {
            LoadSkillConfig();
        }
    }

    //得到武器属性个数
    public int GetWeaponAttributeCount()
    {
        return m_DicWeaponAttr.Count;
    }
    //得到武器
    public WeaponAttribute GetWeaponAttribute(int _id)
    {
        // An unknown id throws KeyNotFoundException rather than returning null.
        return m_DicWeaponAttr[_id];
    }

    //得到武器技能属性
    public WeaponSkillAttribute GetWeaponSkillAttr(int _skillId)
    {
        // Missing skill ids give null, so callers must check.
        if (m_DicWeaponSkillAttr.ContainsKey(_skillId))
        {
            return m_DicWeaponSkillAttr[_skillId];
        }
        return null;
    }

    Dictionary<int, WeaponAttribute> m_DicWeaponAttr = new Dictionary<int, WeaponAttribute>();
    Dictionary<int, WeaponSkillAttribute> m_DicWeaponSkillAttr = new Dictionary<int, WeaponSkillAttribute>();
}
