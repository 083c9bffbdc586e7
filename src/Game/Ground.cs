using UnityEngine;

// Game core: one piece of road, built when the player comes near: a gold line in the middle lane,
// obstacles in the side lanes, and on the second piece a roadside NPC carrying score.
public class Ground : MonoBehaviour, IRoad
{
    public float start, length;
    public int index, mapId;
    [HideInInspector] public bool shown;
    Obstacles obstacles;

    public Ground CurrGround { get { return this; } set { } }
    public Obstacles CurrObstacles { get { return obstacles; } set { obstacles = value; } }

    public static Ground Create(Transform parent, int index, float start, float length, int mapId)
    {
        GameObject go = new GameObject("Ground" + index);
        go.transform.parent = parent;
        go.transform.position = new Vector3(0, 0, start);
        Ground g = go.AddComponent<Ground>();
        g.index = index;
        g.start = start;
        g.length = length;
        g.mapId = mapId;
        g.obstacles = go.AddComponent<Obstacles>();
        return g;
    }

    public bool Contains(Vector3 pos) { return pos.z >= start && pos.z < start + length; }

    public void Show()
    {
        shown = true;
        gameObject.SetActive(true);
        GoldLineManager gold = GoldLineManager.Instance;
        for (int k = 0; k < 5; k++)
        {
            PickupSpawn s = new GameObject("Pickup").AddComponent<PickupSpawn>();
            s.transform.position = new Vector3(0, 0.5f, start + 10 + 2 * k);
            s.spawnID = gold.CheckPickup(0);
            s.pickupDatas = new PickupData[] { new PickupData(PickUpType.金币, 1) };
            s.transform.rotation = gold.GetGoldItemRot(s.spawnID);
            obstacles.AddDropItem(s);
        }
        ObstacleComponent o = new GameObject("Obstacle").AddComponent<ObstacleComponent>();
        o.obstacleID = mapId * 100 + index % 3;
        o.up = true;
        o.transform.position = new Vector3((index % 2 == 0 ? -1 : 1) * PlayerControl.Instance.roadWidth, 0, start + length * 0.7f);
        obstacles.AddObstacles(o);
        if (index == 1) AddPleb();
    }

    // An NPC that appears 15 m ahead when the player is 25 m from its spot, runs at half the
    // player's speed and carries 100 score points.
    void AddPleb()
    {
        PlebData d = new PlebData();
        d.plebId = 0;
        d.isIn = true;
        d.isHitPlayer = true;
        d.hitDistance = 25;
        d.isChangeSpeed = true;
        d.speedScale = 0.5f;
        d.isSelfProp = true;
        d.selfSpawnDataList = new PickupData[] { new PickupData(PickUpType.积分, 100) };
        d.points = new Vector3[] { new Vector3(0, 0, 15) };
        d.localPosition = new Vector3(0, 0, 5);
        // What the NPC carries comes from its prefab (PlebControl.InitPickList at Awake).
        PlebControl prefab = Resources.Load<PlebControl>("Plebs/Pleb" + d.plebId);
        if (prefab != null) prefab.selfSpawnDataList = d.selfSpawnDataList;
        GameObject go = new GameObject("PlebObstacle");
        go.transform.parent = transform;
        PlebObstacle pleb = go.AddComponent<PlebObstacle>();
        pleb.SetData(d);
        pleb.OnShowObstacles();
    }
}
