/// <summary>
/// 动作类型
/// </summary>
public enum BossMotion
{
    /// <summary>
    /// 冲过来攻击
    /// </summary>
    冲过来攻击 = 0,
    /// <summary>
    /// 召小兵
    /// </summary>
    召小兵 = 1,
    /// <summary>
    /// 扔东西
    /// </summary>
    扔东西 = 2
}
