/*
 * Holds the serializable settings of one roadside NPC trigger: boolean switches for entering,
 * leaving, hitting NPCs or the player, changing speed, dropping items, carrying its own pickups,
 * hitting spawns, shaking, and following a spline, each paired with its parameters. SetData copies
 * another entry field by field, giving new arrays.
 */
using UnityEngine;

// Game core: the level data of one roadside NPC trigger (PlebObstacle).
[System.Serializable]
public class PlebData
{
    public int plebId;
    /// <summary>
    /// By default the NPC comes in and can hit the player; every other behaviour is off until its
    /// flag is set.
    /// </summary>
    public bool isIn = true, isOut, isHitNpc, isHitPlayer = true, isChangeSpeed, isDropProp, isSelfProp, isHitSpawn, isShake, isSpline;
    public float hitDistance = 20;
    public string soundName = "";
    public PlebRunState runState;
    public float speedScale = 1;
    public string animName = "";
    /// <summary>
    /// The path points, used with splineTime, when isSpline is set.
    /// </summary>
    public Vector3[] points = new Vector3[0];
    public float splineTime = 1;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public int selfSpawnId;
    public PickupData[] selfSpawnDataList = new PickupData[0];
    public int[] hitSpawnIdList = new int[0];
    public float shakeIntensity, shakeLength, shakeTimeDelay, shakeTimeGap;
    public int shakeCount;
    public string dropPropType = "";
    public int[] dropPropId = new int[0];
    public float dropPropGapTime, dropPropCountTotal, dropPropDelayTime;

    /// <summary>
    /// d and each of its arrays must not be null, since Clone and Length are called on them
    /// directly.
    /// </summary>
    public void SetData(PlebData d)
    {
        plebId = d.plebId;
        isIn = d.isIn;
        isOut = d.isOut;
        isHitNpc = d.isHitNpc;
        isHitPlayer = d.isHitPlayer;
        isChangeSpeed = d.isChangeSpeed;
        isDropProp = d.isDropProp;
        isSelfProp = d.isSelfProp;
        isHitSpawn = d.isHitSpawn;
        isShake = d.isShake;
        isSpline = d.isSpline;
        hitDistance = d.hitDistance;
        soundName = d.soundName;
        runState = d.runState;
        speedScale = d.speedScale;
        animName = d.animName;
        // The arrays are cloned, so editing the copy's arrays later leaves d's arrays unchanged.
        points = (Vector3[])d.points.Clone();
        splineTime = d.splineTime;
        localPosition = d.localPosition;
        localRotation = d.localRotation;
        localScale = d.localScale;
        selfSpawnId = d.selfSpawnId;
        hitSpawnIdList = (int[])d.hitSpawnIdList.Clone();
        selfSpawnDataList = new PickupData[d.selfSpawnDataList.Length];
        // Each pickup entry is copied with the PickupData copy constructor, so the two lists share
        // no PickupData objects.
        for (int i = 0; i < selfSpawnDataList.Length; i++) selfSpawnDataList[i] = new PickupData(d.selfSpawnDataList[i]);
        shakeIntensity = d.shakeIntensity;
        shakeLength = d.shakeLength;
        shakeTimeDelay = d.shakeTimeDelay;
        shakeTimeGap = d.shakeTimeGap;
        shakeCount = d.shakeCount;
        dropPropType = d.dropPropType;
        dropPropId = (int[])d.dropPropId.Clone();
        dropPropGapTime = d.dropPropGapTime;
        dropPropCountTotal = d.dropPropCountTotal;
        dropPropDelayTime = d.dropPropDelayTime;
    }
}
