/*
 * Keeps two in-memory lookup tables, fly-equip attributes keyed by itemId and fly-equip skill
 * attributes keyed by skillId. Initialize runs LoadConfig and then LoadSkillConfig. Each loader
 * calls Init on every record, so its comma-separated strings become int arrays, and then adds the
 * record to its dictionary. The private result handlers reload one table when the reported name
 * matches its config constant. Readers use the Get methods, which treat a missing key differently.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalRank;
using MissionSystem;
using System;

public class FlyEquipSkillAttribute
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
    /// Splits skillAddition and skillCD on commas into int arrays. An entry that fails to parse
    /// becomes 0, so "5,x,7" gives [5,0,7]. A null or empty string leaves its array as it was,
    /// which is null on a fresh object.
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

public class FlyEquipManager : MonoBehaviour
{
    public const string Fly_Config_Name = "FlyEquipCfg";
    private const string Fly_Equip_Skill_Config_Name = "FlyEquipSkillConfig";

    public static FlyEquipManager instance;
    /// <summary>
    /// Stores this component as the shared instance; if several exist, the one whose Awake runs
    /// last wins.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    //当前翅膀ID
    public int CurFlyEquipID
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
    public void LoadConfig()
    {
        List<FlyEquipAttribute> lists = new List<FlyEquipAttribute>();
        if (lists != null && lists.Count > 0)
        {
            int count = lists.Count;
            // The table is cleared only when records exist, so an empty list keeps the old entries
            // and logs nothing. A duplicate itemId makes Add throw after the clear, leaving the
            // table partly filled.
            m_DicFlyEquipAttr.Clear();
            for (int i = 0; i < count; i++)
            {
                FlyEquipAttribute item = lists[i];
                item.Init();
                m_DicFlyEquipAttr.Add(item.itemId, item);
            }
        }
    }

    private void OnLoadConfigResult(string _name)
    {
        if (_name == Fly_Config_Name)
        {
            LoadConfig();
        }
    }

    private void LoadSkillConfig()
    {
        List<FlyEquipSkillAttribute> lists = new List<FlyEquipSkillAttribute>();
        if (lists != null && lists.Count > 0)
        {
            int count = lists.Count;
            m_DicFlyEquipSkillAttr.Clear();
            for (int i = 0; i < count; i++)
            {
                FlyEquipSkillAttribute item = lists[i];
                item.Init();
                m_DicFlyEquipSkillAttr.Add(item.skillId, item);
            }
        }
        else
        {
            HowinLog.Error("加载武器技能配置文件出错");
        }
    }

    private void OnLoadSkillConfigResult(string _name)
    {
        if (_name == Fly_Equip_Skill_Config_Name)
        {
            LoadSkillConfig();
        }
    }

    //得到翅膀属性个数
    public int GetFlyEquipAttributeCount()
    {
        return m_DicFlyEquipAttr.Count;
    }
    //得到翅膀
    public FlyEquipAttribute GetFlyEquipAttribute(int _id)
    {
        // Ids below 850 are shifted up by 850, so 3 and 853 both read key 853. The indexer then
        // throws KeyNotFoundException if that key is absent.
        if (_id < 850)
        {
            _id += 850;
        }
        return m_DicFlyEquipAttr[_id];
    }

    //得到翅膀技能属性
    public FlyEquipSkillAttribute GetFlyEquipSkillAttr(int _skillId)
    {
        // Unlike the attribute getter, a missing skill id gives null instead of throwing.
        if (m_DicFlyEquipSkillAttr.ContainsKey(_skillId))
        {
            return m_DicFlyEquipSkillAttr[_skillId];
        }
        return null;
    }

    Dictionary<int, FlyEquipAttribute> m_DicFlyEquipAttr = new Dictionary<int, FlyEquipAttribute>();
    Dictionary<int, FlyEquipSkillAttribute> m_DicFlyEquipSkillAttr = new Dictionary<int, FlyEquipSkillAttribute>();
}
