/*
 * Each ground piece keeps its own pickups and obstacles, parented under it as they are added.
 * Every frame of a run, a pickup is removed if an NPC takes it, or it is collected when the player
 * is near. An obstacle the player is near and cannot pass is removed, and then it either feeds the
 * flower or hurts the player. Nearness is checked only on x and z.
 */
using System.Collections.Generic;
using UnityEngine;

// Game core: the obstacles and pickups of one ground piece, and what happens when the player
// (or an NPC, for pickups) reaches them, decided by distance.
public class Obstacles : MonoBehaviour
{
    /// <summary>
    /// These are half-extents. With the defaults, a thing counts as reached when it is within 0.8
    /// along z and within 1 along x of the player.
    /// </summary>
    public float hitDepth = 0.8f, hitWidth = 1f;
    public int healValue = 30;
    [System.NonSerialized] public List<ObstacleComponent> obstacles = new List<ObstacleComponent>();
    [System.NonSerialized] public List<PickupSpawn> pickups = new List<PickupSpawn>();

    public void AddDropItem(PickupSpawn pick)
    {
        pickups.Add(pick);
        pick.transform.parent = transform;
    }

    public void AddObstacles(ObstacleComponent obs)
    {
        obstacles.Add(obs);
        obs.transform.parent = transform;
    }

    bool Near(Vector3 a, Vector3 b)
    {
        return Mathf.Abs(a.z - b.z) < hitDepth && Mathf.Abs(a.x - b.x) < hitWidth;
    }

    void Update()
    {
        if (Master.GameState != GameState.Running || PlayerControl.Instance == null) return;
        PlayerControl player = PlayerControl.Instance;
        Vector3 p = player.trans.position;
        for (int i = 0; i < pickups.Count; i++)
        {
            PickupSpawn s = pickups[i];
            if (s == null || !s.gameObject.activeSelf) continue;
            Vector3 pos = s.transform.position;
            // An NPC gets first claim on a pickup: when PlebManager reports a hit, the pickup
            // disappears with no reward for the player.
            if (PlebManager.Instance != null && PlebManager.Instance.HitItem(pos, s.spawnID, s.pickupDatas)) s.gameObject.SetActive(false);
            else if (Near(p, pos))
            {
                s.gameObject.SetActive(false);
                PickUp(player, s);
            }
        }
        for (int i = 0; i < obstacles.Count; i++)
        {
            ObstacleComponent o = obstacles[i];
            // A matching move (CanPass) leaves the obstacle active, so it is checked again next
            // frame while still near.
            if (o == null || !o.gameObject.activeSelf || !Near(p, o.transform.position) || o.CanPass(player.character)) continue;
            // The obstacle is turned off before it acts, so it can hit at most once.
            o.gameObject.SetActive(false);
            // While the flower is open, the obstacle is eaten instead of doing damage; otherwise
            // damage comes from AutoHealthy, or 50 when there is no AutoHealthy.
            if (FlowerControl.IsOpen) FlowerControl.Instance.EatObstacleFood(o.obstacleID);
            else if (player.character.healthy != null)
                player.character.healthy.HasHit(AutoHealthy.instance != null ? Mathf.RoundToInt(AutoHealthy.instance.GetObsDamage()) : 50);
        }
    }

    // Coins are saved (doubled under double coin), score goes to the run; item 10 heals.
    void PickUp(PlayerControl player, PickupSpawn s)
    {
        for (int i = 0; i < s.pickupDatas.Length; i++)
        {
            PickupData d = s.pickupDatas[i];
            // Example: a score pickup with num 5 and a multiple of 3 adds 15; any other type is
            // saved under its type id, for instance 4 coins become 8 with double coin.
            if (d.type == PickUpType.积分) DynamicData.RunScore += d.num * player.GetRunScoreMultiple();
            else UGameDataManager.addVal(GameData.PickUp_Id, (int)d.type, d.num * (player.character.isDoubleCoin ? 2 : 1));
        }
        if (s.spawnID == 10 && player.character.healthy != null)
        {
            player.character.healthy.HealthyValue += healValue;
            if (LTUIInterface.instance != null) LTUIInterface.instance.OnPlayerHeal(player.character.healthy.HealthyValue);
        }
        GoldLineManager.Instance.HitPickup(s.spawnID);
        if (FlowerControl.IsOpen && FlowerControl.Instance.CheckEatPickupFood(s.spawnID)) FlowerControl.Instance.EatPickupFood(s.spawnID);
    }
}
