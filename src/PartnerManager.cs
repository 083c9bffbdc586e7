/*
 * Defines partner records and a manager that indexes them. PartnerAttribute implements the pay and
 * item interfaces. Its Init parses comma lists, and its upgrade pay config id is picked per level
 * from another comma list. PartnerSkillAttribute parses its addition and cooldown lists the same
 * way. PartnerManager is reached through a static instance set in Awake. Initialize fills one
 * dictionary keyed by itemId and one keyed by skillId, and either table reloads when its config
 * name is reported.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;
using LocalRank;
using MissionSystem;
using System;

public class PartnerAttribute : IPayData,IItemData
{
    public int itemId = 31;
    public string Name = "";
    public string partnerDes = "";
    public int unlockPayItemId = 20;
    public int quickPayItemId = 21;
    public string gradeSpriteName = "grade_A";
    public string fightValueStr = "";
    public int[] fightValues;
    public string smallLogo;
    public string riderLevelIdStrs = "";
    public List<int> riderLevelIds;
    public string skillId = "";
    public int[] skillIds;

    public int maxLevel = 5;
    public int minLevel = 1;
    public string upgradePayConfigId = "";
    
    Item _item;
    /// <summary>
    /// Splits skillId and fightValueStr on commas into skillIds and fightValues. An entry that
    /// fails to parse becomes 0, so "3,,4" gives [3,0,4]. A null or empty string leaves its array
    /// unchanged.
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
        // Callers pass a 1-based level, while the list is 0-based, so level 1 reads the first
        // entry. A level of 0 or below gives a negative index and throws.
        level--;
        return getIntFromString(upgradePayConfigId, level);
    }


    /// <summary>
    /// Returns the entry at index level, clamped to the last entry. It returns 0 when the string is
    /// null or empty, or when the entry is not an int. With "10,20,30", index 1 gives 20 and index
    /// 7 gives 30.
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

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        // Delegates to getUpgradePayConfigID, so the same 1-based level and clamping apply.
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

public class PartnerSkillAttribute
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
    /// Parses additions and cooldowns the way the partner record parses its lists: bad entries
    /// become 0, and a null or empty string keeps the old array.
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

public class PartnerManager : MonoBehaviour
{
    public const string Partner_Config_Name = "PartnerConfig";
    public const string Partner_Skill_Config_Name = "PartnerSkillConfig";

    public static PartnerManager instance;
    void Awake()
    {
        // If several managers exist, the last one to wake becomes the shared instance.
        instance = this;
    }

    //当前伙伴ID
    public int CurPartnerID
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
        List<PartnerAttribute> lists = new List<PartnerAttribute>();
        if (lists != null && lists.Count > 0)
        {
            int count = lists.Count;
            // Clearing happens only when records exist, so an empty list silently keeps the old
            // table. A duplicate itemId throws from Add after the clear, leaving a partial table.
            m_DicPartnerAttr.Clear();
            for (int i = 0; i < count; i++)
            {
                PartnerAttribute item = lists[i];
                item.Init();
                m_DicPartnerAttr.Add(item.itemId, item);
            }
        }
    }

    //载入技能配置文件
    void LoadSkillConfig()
    {
        List<PartnerSkillAttribute> lists = new List<PartnerSkillAttribute>();
        if (lists != null && lists.Count > 0)
        {
            int count = lists.Count;
            // Same rules as the attribute table, keyed by skillId: no clear on an empty list, and
            // a duplicate id throws midway.
            m_DicPartnerSkillAttr.Clear();
            for (int i = 0; i < count; i++)
            {
                PartnerSkillAttribute item = lists[i];
                item.Init();
                m_DicPartnerSkillAttr.Add(item.skillId, item);
            }
        }
    }

    private void OnLoadConfigResult(string _name)
    {
        // Any other name is ignored, so only this table's own config triggers a reload.
        if (_name == Partner_Config_Name)
        {
            LoadConfig();
        }
    }

    private void OnLoadSkillConfigResult(string _name)
    {
        if (_name == Partner_Skill_Config_Name)
        {
            LoadSkillConfig();
        }
    }

    //得到伙伴属性个数
    public int GetPartnerAttributeCount()
    {
        return m_DicPartnerAttr.Count;
    }
    //得到伙伴
    public PartnerAttribute GetPartnerAttribute(int _id)
    {
        // No id shifting is applied here; an unknown id throws KeyNotFoundException.
        return m_DicPartnerAttr[_id];
    }

    //得到伙伴技能属性
    public PartnerSkillAttribute GetPartnerSkillAttr(int _skillId)
    {
        // A missing skill id gives null, so callers must check before use.
        if (m_DicPartnerSkillAttr.ContainsKey(_skillId))
        {
            return m_DicPartnerSkillAttr[_skillId];
        }
        return null;
    }

    Dictionary<int, PartnerAttribute> m_DicPartnerAttr = new Dictionary<int, PartnerAttribute>();
    Dictionary<int, PartnerSkillAttribute> m_DicPartnerSkillAttr = new Dictionary<int, PartnerSkillAttribute>();
}
