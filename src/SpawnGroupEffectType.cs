/// <summary>
/// 生成效果类型
/// </summary>
public enum SpawnGroupEffectType
{
    /// <summary>
    /// 原地生成
    /// </summary>
    原地生成,
    /// <summary>
    /// 匀速下落
    /// </summary>
    匀速下落,
    /// <summary>
    /// 抛物线
    /// </summary>
    抛物线

}
