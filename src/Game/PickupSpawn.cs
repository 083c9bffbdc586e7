using UnityEngine;

// Game core: a pickup on the road (coin, score, item id); the player or an NPC that reaches it takes it.
public class PickupSpawn : MonoBehaviour
{
    public int spawnID;
    public bool isNpcDrop;
    public PickupData[] pickupDatas = new PickupData[0];
}
