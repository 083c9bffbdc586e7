/// <summary>
/// BOSS状态
/// </summary>
public enum BossState
{
    /// <summary>
    /// 不存在
    /// </summary>
    空,
    /// <summary>
    /// 进入
    /// </summary>
    进入,
    /// <summary>
    /// 随机动作
    /// </summary>
    正常,
    /// <summary>
    /// 离开
    /// </summary>
    离开,
    /// <summary>
    /// 死亡
    /// </summary>
    死亡,
    /// <summary>
    /// 移动到触发部位
    /// </summary>
    移动到激活距离,
    /// <summary>
    /// 特写镜头
    /// </summary>
    特写镜头,
    /// <summary>
    /// 渐隐消失
    /// </summary>
    渐隐消失,
    /// <summary>
    /// 坠落
    /// </summary>
    坠落
}
