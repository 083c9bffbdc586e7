/// <summary>
/// 设置位置类型
/// </summary>
public enum MoveSpaceType
{
    /// <summary>
    /// 相对世界位置移动
    /// </summary>
    相对世界位置移动 = 0,
    /// <summary>
    /// 相对局部位置移动
    /// </summary>
    相对局部位置移动 = 1
}
