/// <summary>
/// 路线走法（一次还是循环）
/// </summary>
public enum ObstacleWrapMode {
    /// <summary>
    /// Path is travelled once or looped.
    /// </summary>
    ONCE, LOOP
}
