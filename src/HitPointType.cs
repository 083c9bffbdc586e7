/// <summary>
/// 碰撞区域点
/// </summary>
public enum HitPointType
{
    /// <summary>
    /// 远
    /// </summary>
    FAR,
    /// <summary>
    /// 中
    /// </summary>
    HIT,
    /// <summary>
    /// 近
    /// </summary>
    NEAR
}
