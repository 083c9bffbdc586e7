using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家信息类
/// </summary>
public class PlayerAttribute
{
    /// <summary>
    /// 玩家当前经验值
    /// </summary>
    public int experience;
    /// <summary>
    /// 玩家当前等级
    /// </summary>
    public int level;
    /// <summary>
    /// 最大等级
    /// </summary>
    public int maxLevel;
    /// <summary>
    /// 各等级升级所需的经验值列表
    /// </summary>
    public List<int> levelExps = new List<int>();
}

/// <summary>
/// exps holds one required experience value per level, separated by underscores. For example,
/// "60_100_200" gives 60, 100 and 200.
/// </summary>
public class PlayerLevelExpsCfg
{
    /// <summary>
    /// 玩家最大等级
    /// </summary>
    public int maxLevel = 100;
    /// <summary>
    /// 各等级升级所需要的经验，根据最大等级，下划线间隔
    /// </summary>
    public string exps = "60_100_200";
}
