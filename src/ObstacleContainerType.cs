/// <summary>
/// 参数类型
/// </summary>
public enum ObstacleContainerType {
	/// <summary>
	/// Values are explicit, so keep them stable for saved data.
	/// </summary>
	两点移动 = 0,
	曲线移动 = 1
}
