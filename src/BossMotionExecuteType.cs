/// <summary>
/// 动作执行顺序类型
/// </summary>
public enum BossMotionExecuteType
{
    /// <summary>
    /// 顺序
    /// </summary>
    顺序,
    /// <summary>
    /// 随机
    /// </summary>
    随机
}
