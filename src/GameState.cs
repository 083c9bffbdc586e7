/// <summary>
/// Game状态
/// </summary>
public enum GameState {
    /// <summary>
    /// 空
    /// </summary>
    None,
    /// <summary>
    /// 开始
    /// </summary>
    Start,
    /// <summary>
    /// 暂停
    /// </summary>
    Pause,
    /// <summary>
    /// 奔跑
    /// </summary>
    Running,
    /// <summary>
    /// 死亡
    /// </summary>
    Die,
    /// <summary>
    /// 继续
    /// </summary>
    Resume,
    /// <summary>
    /// 任务完成
    /// </summary>
    LevelComplete,
    READY
}
