/// <summary>
/// 集群激活类型
/// </summary>
public enum SpawnGroupTriggerType
{
	/// <summary>
	/// 默认区域激活
	/// </summary>
	默认距离激活 = 0,
	/// <summary>
	/// 自定义区域激活
	/// </summary>
	自定义距离激活 = 1,
	/// <summary>
	/// 触发器激活
	/// </summary>
	触发器激活 = 2
}
