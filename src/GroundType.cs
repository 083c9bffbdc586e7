/// <summary>
/// 地面类型
/// </summary>
public enum GroundType
{
	/// <summary>
	/// 常规
	/// </summary>
	Normal,
	/// <summary>
	/// 正在や发
	/// </summary>
	IsLoading,
	/// <summary>
	/// Rainbow
	/// </summary>
	Rainbow,
	/// <summary>
	/// Boss地面
	/// </summary>
	Boss,
	/// <summary>
	/// 教程
	/// </summary>
	Tutorial
}
