/// <summary>
/// AI类型
/// </summary>
public enum AIType
{
    /// <summary>
    /// 忽略
    /// </summary>
    忽略,
    /// <summary>
    /// 普通AI
    /// </summary>
    普通,
    /// <summary>
    /// 道具AI
    /// </summary>
    道具
}
