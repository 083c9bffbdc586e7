/// <summary>
/// 生成模式
/// </summary>
public enum SpawnEndPointsMode {
    /// <summary>
    /// Same members as eEndPointsMode, kept as a separate type.
    /// </summary>
    AUTO, AUTOCLOSED, EXPLICIT
}
