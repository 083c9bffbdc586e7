/// <summary>
/// 玩家复活清除障碍
/// </summary>
/// <param name="distance">距离</param>
public delegate void PlayerResurrectClearObstacle(float distance);
