/*
 * Indexes weapon records and weapon skill records, using the WeaponAttribute and
 * WeaponSkillAttribute types, in two dictionaries keyed by itemId and skillId. Initialize loads
 * attributes before skills. Each loader runs Init on every record, clears its table only when
 * records exist, and logs an error otherwise. Result handlers reload a single table when the
 * reported name matches its constant.
 */
using Data;
using LocalRank;
using MissionSystem;
using System.Collections.Generic;
using UnityEngine;

public class WeaponManger : UnityEngine.MonoBehaviour
{
    const string Weapon_Config_Name = "WeaponCfg";
    const string Weapon_Skill_Config_Name = "WeaponSkillConfig";

    public static WeaponManger instance;
    void Awake()
    {
        // The last instance to wake becomes the shared one.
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
            // A duplicate itemId makes Add throw after this clear, leaving the table partly
            // filled.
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
            HowinLog.Error("加载武器配置文件出错");
        }
    }

    private void OnLoadConfigResult(string _name)
    {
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
            // A duplicate skillId throws the same way, leaving a partial skill table.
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
        // An unknown id throws KeyNotFoundException.
        return m_DicWeaponAttr[_id];
    }

    //得到武器技能属性
    public WeaponSkillAttribute GetWeaponSkillAttr(int _skillId)
    {
        // Missing skill ids give null instead of throwing.
        if (m_DicWeaponSkillAttr.ContainsKey(_skillId))
        {
            return m_DicWeaponSkillAttr[_skillId];
        }
        return null;
    }

    Dictionary<int, WeaponAttribute> m_DicWeaponAttr = new Dictionary<int, WeaponAttribute>();
    Dictionary<int, WeaponSkillAttribute> m_DicWeaponSkillAttr = new Dictionary<int, WeaponSkillAttribute>();
}
