// The game's companions: the config of the companion an item stands for, its head icon the item's icon.
using System.Collections.Generic;

public class CompanionManager
{
    public static CompanionManager instance = new CompanionManager();
    readonly Dictionary<int, CompanionConfig> configs = new Dictionary<int, CompanionConfig>();

    public CompanionConfig getCompanionByItemID(int itemID)
    {
        CompanionConfig config;
        if (configs.TryGetValue(itemID, out config)) return config;
        UDataBase row = UDataManager.GetValueById(itemID);
        if (row == null) return null;
        System.Reflection.FieldInfo icon = row.GetType().GetField("icon");
        config = new CompanionConfig { itemID = itemID, headIcon = icon != null ? (string)icon.GetValue(row) : "" };
        configs[itemID] = config;
        return config;
    }
}
