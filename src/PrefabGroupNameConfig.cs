/*
 * Static group-name strings and a lookup from SpawnType to them. Only 收集物 and 道具 are mapped, and
 * every other type yields an empty string. The fields are writable, so changing one changes what
 * GetGroupName returns.
 */
using UnityEngine;

public static class PrefabGroupNameConfig
{

    public static string CustomName = "自定义";
    public static string ObstacleName = "障碍物";
    public static string PickupName = "收集物";
    public static string BuildName = "建筑物";
    public static string MonsterName = "怪物";
    public static string DefendObstacleName = "防守关障碍物";
    public static string PropName = "道具";
    public static string BossName = "Boss";
    public static string EffectName = "特效";

    public static string GetGroupName(SpawnType type)
    {
        switch (type)
        {
            case SpawnType.收集物:
                return PickupName;
            case SpawnType.道具:
                return PropName;
        }
        return "";
    }
}
