/// <summary>
/// 出场方式类型
/// </summary>
public enum SpawnGroupShowType
{
	/// <summary>
	/// 同时出现
	/// </summary>
	同时出现 = 0,
	/// <summary>
	/// 间隔出现
	/// </summary>
	顺序出现 = 1
}
