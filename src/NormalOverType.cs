/// <summary>
/// 普通模式结束状态
/// </summary>
public enum NormalOverType
{
	/// <summary>
	/// 胜利
	/// </summary>
	胜利 = 0,
	/// <summary>
	/// 失败
	/// </summary>
	失败 = 1
}
