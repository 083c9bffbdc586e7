/// <summary>
/// 摔东西的类型
/// </summary>
public enum ThrowMode
{
    /// <summary>
    /// 指定位置
    /// </summary>
    指定,
    /// <summary>
    /// 随机
    /// </summary>
    随机,
    /// <summary>
    /// 与角色在同一道
    /// </summary>
    与主角同道,
    /// <summary>
    /// 与角色不同道
    /// </summary>
    与主角不同道
}
