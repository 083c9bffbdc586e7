using UnityEngine;

// Game core: where an NPC's dropped item of one id is placed, relative to the NPC.
[System.Serializable]
public class PlebDropSiteVO
{
    public int propID;
    public Vector3 pos;
    public Quaternion rot = Quaternion.identity;
    public Vector3 scale = Vector3.one;
}
