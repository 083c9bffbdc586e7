/// <summary>
/// 声音播放类型
/// </summary>
public enum ObstacleAudioType
{
    /// <summary>
    /// 空
    /// </summary>
    无,
    /// <summary>
    /// 过期
    /// </summary>
    过期,
    /// <summary>
    /// 动画触发
    /// </summary>
    动画触发,
    /// <summary>
    /// 碰撞触发
    /// </summary>
    碰撞触发,
    /// <summary>
    /// 距离触发
    /// </summary>
    距离触发
}
