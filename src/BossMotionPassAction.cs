/// <summary>
/// 动作时间不够处理
/// </summary>
public enum BossMotionPassAction
{
    /// <summary>
    /// 待机
    /// </summary>
    待机,
    /// <summary>
    /// 随机移动
    /// </summary>
    随机移动
}
