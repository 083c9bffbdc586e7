/// <summary>
/// 彩虹花状态
/// </summary>
internal enum FlowerState
{
	/// <summary>
	/// Stages of the rainbow flower's small and big forms.
	/// </summary>
	NONE,
	SMALL_Enter,
	SMALL,
	SMALL_CHANGE,
	BIG,
	BIG_CHANGE
}
