/// <summary>
/// Prefab激活类型
/// </summary>
public enum ActiveType
{
    /// <summary>
    /// 距离激活
    /// </summary>
    距离激活 = 0,
    /// <summary>
    /// 触发区域激活
    /// </summary>
    触发器激活 = 1,
    /// <summary>
    /// 关键帧激活
    /// </summary>
    关键帧激活 = 2,
    /// <summary>
    /// 原点激活
    /// </summary>
    原点激活 = 3
}
