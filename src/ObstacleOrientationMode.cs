/// <summary>
/// 控制模式（路径曲线方式，路径上的点的切线方向）
/// </summary>
public enum ObstacleOrientationMode {
    /// <summary>
    /// Orients along path nodes or along the curve tangent.
    /// </summary>
    NODE, TANGENT
}
