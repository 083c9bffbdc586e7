/// <summary>
/// Prefab激活类型
/// </summary>
public enum DeathType
{
    /// <summary>
    /// 普通陆地死亡
    /// </summary>
    普通陆地死亡 = 0,
    /// <summary>
    /// 掉落死亡
    /// </summary>
    掉落死亡 = 1
}
