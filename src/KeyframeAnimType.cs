/// <summary>
/// 关键帧动画类型
/// </summary>
public enum KeyframeAnimType
{
    /// <summary>
    /// 行走循环
    /// </summary>
    行走循环,
    /// <summary>
    /// 行走循环加关键帧动画
    /// </summary>
    行走循环加关键帧动画
}
