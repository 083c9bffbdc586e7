/// <summary>
/// 音乐点状态
/// </summary>
public enum MusicPointState {
    /// <summary>
    /// 没有判定
    /// </summary>
    NONE,
    /// <summary>
    /// 成功
    /// </summary>
    HIT,
    /// <summary>
    /// 失败
    /// </summary>
    LOSE
}
