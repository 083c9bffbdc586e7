/// <summary>
/// 音效触发类型
/// </summary>
public enum ParticleType
{
    /// <summary>
    /// 无
    /// </summary>
    无,
    /// <summary>
    /// 距离触发
    /// </summary>
    距离触发,
    /// <summary>
    /// 碰撞触发
    /// </summary>
    碰撞触发
}
