/// <summary>
/// 播放实现类型
/// </summary>
public enum CameraParamType
{
    /// <summary>
    /// 默认
    /// </summary>
    无,
    /// <summary>
    /// 替换相机参数加自动
    /// </summary>
    替换相机参数加自动恢复
}
