/// <summary>
/// 路线走法
/// </summary>
public enum SpawnWrapMode {
    /// <summary>
    /// Spawn path is travelled once or looped.
    /// </summary>
    ONCE, LOOP
}
