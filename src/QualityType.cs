/// <summary>
/// 角色类型
/// </summary>
public enum QualityType
{
    /// <summary>
    /// Quality levels in enum order: Fast, Simple, Good.
    /// </summary>
    Fast, Simple, Good
}
