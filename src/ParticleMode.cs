/// <summary>
/// 特效状态
/// </summary>
public enum ParticleMode {
    /// <summary>
    /// 播放
    /// </summary>
    Play,
    /// <summary>
    /// 暂停
    /// </summary>
    Pause
}
