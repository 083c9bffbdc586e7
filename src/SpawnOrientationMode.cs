/// <summary>
/// 生成类型
/// </summary>
public enum SpawnOrientationMode {
    /// <summary>
    /// 节点类型
    /// </summary>
    NODE,
    /// <summary>
    /// 切线类型
    /// </summary>
    TANGENT
}
