/// <summary>
/// 触发器类型
/// </summary>
public enum TriggerType
{
    /// <summary>
    /// 普通后面补充道具
    /// </summary>
    普通,
    /// <summary>
    /// 上跳障碍，切换上跳道具
    /// </summary>
    上跳,
    /// <summary>
    /// 下滑障碍，切换下滑道具
    /// </summary>
    下滑
}
