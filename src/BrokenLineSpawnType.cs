/// <summary>
/// 数据type
/// </summary>
public enum BrokenLineSpawnType
{
	/// <summary>
	/// Values equal SpawnType 障碍物 and 收集物 so the two can be cast between.
	/// </summary>
	障碍物 = 54,
	收集物 = 55
}
