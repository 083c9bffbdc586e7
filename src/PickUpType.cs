/// <summary>
/// 角色类型
/// </summary>
public enum PickUpType
{
	/// <summary>
	/// 金币
	/// </summary>
	金币,

	/// <summary>
	/// 积分
	/// </summary>
	积分
}
