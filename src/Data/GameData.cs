// The game's GameData: the keys of UGameDataManager, and the counters of the run in progress.
public static class GameData
{
    public const string Role_Id = "Role_Id", Pet_Id = "Pet_Id", Driver_Id = "Driver_Id", Weapon_Id = "Weapon_Id";
    public const string GameLevel_Id = "GameLevel_Id", PickUp_Id = "PickUp_Id";

    // Snapshots of the picked coins and the score when a run starts, and the score multiplier.
    public static int curGamePickCoin, curGamePickScore;
    public static int scoreMultiply = 1;

    // Value of a key never saved: the first role, no pet, no mount, the first level.
    public static int Default(string key)
    {
        switch (key)
        {
            case Role_Id: return 1000;
            case Pet_Id: case Driver_Id: return -1;
            case GameLevel_Id: return 1;
            default: return 0;
        }
    }
}
