/// <summary>
/// 动画类型
/// </summary>
public enum ObstacleAnimType
{
    /// <summary>
    /// 空
    /// </summary>
    无,
    /// <summary>
    /// 待机循环
    /// </summary>
    待机循环,
    /// <summary>
    /// 待机循环加距离触发
    /// </summary>
    待机循环加距离触发,
    /// <summary>
    /// 播放一次加距离触发
    /// </summary>
    播放一次加距离触发,
    /// <summary>
    /// 距离触发加待机循环
    /// </summary>
    距离触发加待机循环,
    /// <summary>
    /// 待机循环加碰撞触发
    /// </summary>
    待机循环加碰撞触发,
    /// <summary>
    /// 随机动画
    /// </summary>
    随机动画,
    /// <summary>
    /// 循环抵达目标点触发
    /// </summary>
    循环抵达目标点触发,
    /// <summary>
    /// 距离触发加循环抵达目标点静止
    /// </summary>
    距离触发加循环抵达目标点静止,
    /// <summary>
    /// 距离触发加随机动画
    /// </summary>
    距离触发加随机动画,
    /// <summary>
    /// 距离触发一个动画
    /// </summary>
    距离触发一个动画,
    /// <summary>
    /// 已删除
    /// </summary>
    已删除,
    /// <summary>
    /// 原点触发一个动画
    /// </summary>
    原点触发一个动画
}
