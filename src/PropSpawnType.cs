/// <summary>
/// Spawn kinds with explicit values 0 to 7, so their numbers do not depend on member order.
/// </summary>
public enum PropSpawnType
{
	Magnet = 0, Flyer = 1, Shield = 2, PetItem = 3, GrowUp = 4, DriverTiger = 5, 武器 = 6, 试玩武器 = 7
}
