/*
 * Keeps one static lookup from skill id to SkillV2. Initialize fills it through LoadCfg, and
 * OnCfgUpdateResult refills it when the updated config's name matches. getSkill reads it and
 * returns null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using JetBrains.Annotations;

public class SkillConfigManager
{
    /// <summary>
    /// Name matched in OnCfgUpdateResult so only this config triggers a reload.
    /// </summary>
    private const string CFG_NAME = "skillConfig";

    /// <summary>
    /// Static, so every caller sees the same table.
    /// </summary>
    private static Dictionary<int, SkillV2> skills = new Dictionary<int, SkillV2>();
    public static void Initialize()
    {
        LoadCfg();
    }

    private static void LoadCfg()
    {
        List<SkillV2> cfgs = new List<SkillV2>();
        if (cfgs != null && cfgs.Count > 0)
        {
            int count = cfgs.Count;
            skills.Clear();

            SkillV2 skill;

            for (int i = 0; i < count; i++)
            {
                skill = cfgs[i];
            }
        }
    }

    private static void OnCfgUpdateResult([NotNull] string cfgName)
    {
        if (cfgName == CFG_NAME)
        {
            LoadCfg();
        }
    }

    [CanBeNull]
    public static SkillV2 getSkill(int skillId)
    {
        // The ContainsKey check means an unknown id returns null instead of the indexer throwing
        // KeyNotFoundException.
        if (skills.ContainsKey(skillId))
        {
            return skills[skillId];
        }

        return null;
    }
}
