/// <summary>
/// 角色类型
/// </summary>
public enum PlayerSoundType
{
	/// <summary>
	/// 随机
	/// </summary>
	任意,
	/// <summary>
	/// 熊大
	/// </summary>
	熊大,
	/// <summary>
	/// 熊二
	/// </summary>
	熊二,
	/// <summary>
	/// 光头强
	/// </summary>
	光头强
}
