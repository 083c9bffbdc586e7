/// <summary>
/// Npc触发器类型
/// </summary>
public enum NpcOpenType
{
    /// <summary>
    /// 从后面跑出
    /// </summary>
    从后方跑出,
    /// <summary>
    /// 前方待机触发跑出
    /// </summary>
    前方待机触发跑,
    /// <summary>
    /// 迎面受惊吓掉头跑
    /// </summary>
    迎面受惊吓掉头跑
}
