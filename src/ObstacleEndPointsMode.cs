/// <summary>
/// 首尾衔接方式（自动，自动闭合，明确指出）
/// </summary>
public enum ObstacleEndPointsMode
{
    /// <summary>
    /// 自动
    /// </summary>
    AUTO,
    /// <summary>
    /// 自动闭合
    /// </summary>
    AUTOCLOSED,
    /// <summary>
    /// 明确指出
    /// </summary>
    EXPLICIT
}
