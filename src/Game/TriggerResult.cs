// Game core: what an obstacle's trigger does to the player.
public enum TriggerResult
{
    无,
    伤害,
    角色被代理移动
}
