/// <summary>
/// 替换类型
/// </summary>
public enum ReplaceType
{
    /// <summary>
    /// 空
    /// </summary>
    空,
    /// <summary>
    /// 每日任务
    /// </summary>
    每日任务,
    /// <summary>
    /// 宝箱
    /// </summary>
    宝箱
}
