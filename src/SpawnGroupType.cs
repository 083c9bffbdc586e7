/// <summary>
/// Two group kinds, 曲线 = 0 and 手动 = 1, with fixed explicit values.
/// </summary>
public enum SpawnGroupType {
	曲线 = 0, 手动 = 1
}
