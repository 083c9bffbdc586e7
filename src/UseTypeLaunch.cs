/// <summary>
/// 技能类型
/// </summary>
public enum UseTypeLaunch
{
    /// <summary>
    /// 玩家
    /// </summary>
    Player,
    /// <summary>
    /// 飞行
    /// </summary>
    Fly,
    /// <summary>
    /// 巨人
    /// </summary>
    Grow
}
