/// <summary>
/// 角色类型
/// </summary>
public enum Position
{
	/// <summary>
	/// Lane positions, with Middle as the default value.
	/// </summary>
	Middle,
	Left,
	Right
}
