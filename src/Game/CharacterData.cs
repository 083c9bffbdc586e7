using UnityEngine;

// Game core: what a character has covered this run (distance along its way).
public class CharacterData
{
    public float distance;
    CharacterControl owner;
    Vector3 lastPos;

    public void init(CharacterControl c)
    {
        owner = c;
        distance = 0;
        lastPos = c.trans.position;
    }

    public void updateInfo()
    {
        Vector3 p = owner.trans.position;
        distance += Mathf.Max(0, Vector3.Dot(p - lastPos, owner.trans.forward));
        lastPos = p;
    }
}
