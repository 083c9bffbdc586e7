using UnityEngine;

// Game core: makes a level object of a group by id (Resources/<group>/<id>); a pickup carries its
// PickupSpawn, an obstacle its ObstacleComponent.
public static class UResourceManager
{
    public static GameObject Spawn(string group, string name)
    {
        GameObject prefab = Resources.Load<GameObject>(group + "/" + name);
        if (prefab == null) return null;
        GameObject go = Object.Instantiate(prefab);
        go.name = name;
        int id;
        int.TryParse(name, out id);
        if (group == PrefabGroupNameConfig.PickupName && go.GetComponent<PickupSpawn>() == null)
        {
            PickupSpawn s = go.AddComponent<PickupSpawn>();
            s.spawnID = id;
            s.pickupDatas = new PickupData[] { new PickupData(PickUpType.金币, 1) };
        }
        else if (group == PrefabGroupNameConfig.ObstacleName && go.GetComponent<ObstacleComponent>() == null)
            go.AddComponent<ObstacleComponent>().obstacleID = id;
        return go;
    }
}
