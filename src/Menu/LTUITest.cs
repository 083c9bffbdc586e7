// The game's model test hooks: the model of the last role and the player model of a level.
using UnityEngine;

public class LTUITest
{
    public static LTUITest instance = new LTUITest();

    public GameObject GetMaxRoleModel() { return GetBoatModelByLevel(DataManagerRole.getCount()); }

    public GameObject GetBoatModelByLevel(int level) { return Resources.Load<GameObject>("Players/Model/Player_" + level); }
}
