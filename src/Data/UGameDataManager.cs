// The game's saved run settings (current role, pet, mount, weapon, level) and totals (picked coins), by GameData key.
public static class UGameDataManager
{
    static string Key(string key, int index) { return "GameData." + key + (index == 0 ? "" : "." + index); }

    public static int getVali(string key, int index = 0) { return UPlayerUtils.GetInt(Key(key, index), GameData.Default(key)); }
    public static void setVal(string key, int value, int index = 0) { UPlayerUtils.Save(Key(key, index), value); }
    // Adds n to entry `index` of the key (PickUp_Id: by PickUpType).
    public static void addVal(string key, int index, int n) { setVal(key, getVali(key, index) + n, index); }
}
