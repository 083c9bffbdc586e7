/// <summary>
/// 道路块类型
/// </summary>
public enum AssetRoadType
{
    /// <summary>
    /// 道路
    /// </summary>
    ROAD,
    /// <summary>
    /// 障碍
    /// </summary>
    OBSTACLE,
    /// <summary>
    /// 建筑
    /// </summary>
    BUILD
}
