/// <summary>
/// 触发器类型
/// </summary>
public enum BrokenLineType
{
    /// <summary>
    /// 动画播放完触发
    /// </summary>
	动画播放完触发 = 0,
    /// <summary>
    /// 折点触发
    /// </summary>
	折点触发 = 1
}
