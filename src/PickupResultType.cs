/// <summary>
/// 角色类型
/// </summary>
public enum PickupResultType
{
    /// <summary>
    /// 空
    /// </summary>
    空,
    /// <summary>
    /// 加血
    /// </summary>
    加血
}
