/// <summary>
/// 执行类型
/// </summary>
public enum ExecuteType
{
    /// <summary>
    /// 镜头切换
    /// </summary>
    镜头切换 = 0,
    /// <summary>
    /// 恢复上一个镜头
    /// </summary>
    恢复上一个镜头 = 1,
    /// <summary>
    /// 恢复初始镜头
    /// </summary>
    恢复初始镜头 = 2,
    /// <summary>
    /// 慢镜头
    /// </summary>
    慢镜头 = 3,
    /// <summary>
    /// 显示障碍方案
    /// </summary>
    显示障碍方案 = 4
}
