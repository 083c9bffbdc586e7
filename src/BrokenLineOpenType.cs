/// <summary>
/// 触发器类型
/// </summary>
public enum BrokenLineOpenType
{
	/// <summary>
	/// 投掷物品
	/// </summary>
	扔物品 = 0,
	/// <summary>
	/// 抓取物品
	/// </summary>
	抓物品 = 1
}
