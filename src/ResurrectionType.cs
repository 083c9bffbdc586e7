/// <summary>
/// 复活类型
/// </summary>
public enum ResurrectionType
{
    /// <summary>
    /// 无
    /// </summary>
    原地复活 = 0,
    /// <summary>
    /// 有
    /// </summary>
    自定义点复活 = 1
}
