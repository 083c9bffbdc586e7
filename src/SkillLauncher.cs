/// <summary>
/// Identifies who fired a skill; NONE is the default value.
/// </summary>
public enum SkillLauncher
{
    /// <summary>
    /// 空
    /// </summary>
    NONE,

    /// <summary>
    /// 玩家
    /// </summary>
    PLAYER,

    /// <summary>
    /// 宠物
    /// </summary>
    PET,

    /// <summary>
    /// Npc
    /// </summary>
    NPC,

    /// <summary>
    /// 司机
    /// </summary>
    Driver,
}
