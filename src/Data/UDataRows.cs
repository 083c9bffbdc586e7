// The game's table rows: one class a table, loaded by UDataManager from Resources/Data/<class name>.
public class UDataItem : UDataBase
{
    /// <summary>
    /// UDataManager.Load fills a field only when its name matches a column header exactly, case
    /// included, so spellings such as Pinji, pinji and ICON must match their columns. A column with
    /// no matching field is skipped, and renaming a class changes the Data/&lt;name&gt; resource it
    /// reads.
    /// </summary>
    public string icon = "";
    public int value;
}

public class UDataRole : UDataBase
{
    /// <summary>
    /// Pinji here and pinji in UDataEquip are different names, so each table's header must use its
    /// own class's casing.
    /// </summary>
    public string icon = "", Pinji = "", equipment = "", roleModel = "";
    public int mount, wings;
    /// <summary>
    /// An empty cell in any int column parses to 0.
    /// </summary>
    public int bonusOriginLevel, bonusMaxLevel, coinOriginLevel, coinMaxLevel, hpOriginLevel, hpMaxLevel;
}

public class UDataEquip : UDataBase
{
    public string icon = "", pinji = "";
    public int evolution, hp, hpInc, attack, attackInc, defence, defenceInc, attackMax;
}

public class UDataPetConfig : UDataBase
{
    public string icon = "", Pinji = "", describe1 = "", describe2 = "";
    public int evolution, attack, attackInc, attackMax, defence, defenceInc, defenceMax, crit, critInc, critMax;
}

public class UDataMountConfig : UDataBase
{
    public string ICON = "", Pinji = "", describe1 = "";
    public int hp, hpInc, attack, attackInc, deftend, deftendInc, gasoline, gasolineInc;
    public int hpEXP, atkEXP, defEXP, hpEXPInc, atkEXPInc, defEXPInc;
    public int hpFood, atkFood, defFood, hpFoodInc, atkFoodInc, defFoodInc;
}

public class UDataWingsConfig : UDataBase
{
    public string icon = "", Pinji = "", describe = "";
    public int hp, hpInc, HpMax, attack, attackInc, attackMax, deftend, deftendInc, deftendMax;
}

public class UDataFitnessConfig : UDataBase
{
    public int sceneIndex, type, modelLevel, expAdd;
    /// <summary>
    /// Reads true only for the cell "1" or "true" in any case; "yes" or "2" read false.
    /// </summary>
    public bool isDeco;
    public string levelCost = "", levelModel = "", icon = "";
}

public class UDataFitLevelConfig : UDataBase
{
    public string upgradeCost = "";
    public int needExp, fitExp, fitTime, fitCost, maxPhysical;
}

public class UDataBonusConfig : UDataBase { public int bonusBuff, cost; }

public class UDataRoleBuffConfig : UDataBase { public string cost = "", addCount = ""; }

public class UDataAchievementConfig : UDataBase { public string Target = "", TargetNum = "", Award = "", Point = "", icon = ""; }

public class UDataTaskConfig : UDataBase
{
    public string quantity = "", reward = "", itemName = "", rewardType = "", itemIcon = "";
    public int itemID;
}

public class UDataLevelConfig : UDataBase
{
    public int level, levelType;
    public string starsCondition = "", starsReward = "", target = "", iconSpriteName = "";
}

/// <summary>
/// Int columns go through int.Parse with the invariant culture, so a cell like 1.5 or 1,000 throws
/// while the table loads.
/// </summary>
public class UDataLotteryConfig : UDataBase { public int type, rewardid, weights, minreward, maxreward; }

// goodsId: the item shown; items: what a purchase gives, "id_count" joined by ','.
public class UDataShop : UDataBase
{
    public int tag;
    public string goodsId = "", items = "";
}

public class UDataPackageConfig : UDataBase
{
    public bool buyItemCount, buyItemLevel;
    public int buyCount;
    public string items = "";
}

public class UDataSkill : UDataBase { public string desc = "", cd = "", durationStr = "", countStr = "", distanceStr = "", hurtStr = ""; }

public class UDataSpeakConfig : UDataBase { public string messeage = "", appearWay = "", sound = "", headItemID = ""; }

/// <summary>
/// Adds no columns: only id, name, levelMax and startCount are read, yet its rows still join
/// GetValueById's index.
/// </summary>
public class UDataFoodConfig : UDataBase { }

public class UDataGameConfig : UDataBase { public string valType = "", val = ""; }

public class UDataSoundProp : UDataBase
{
    public string group = "", path = "";
    /// <summary>
    /// The 1 holds only when the table has no volume column or the row ends before it; an empty
    /// volume cell parses to 0.
    /// </summary>
    public float volume = 1f;
    public bool loop;
    public int priority;
}

/// <summary>
/// As with UDataSoundProp.volume, an empty cell gives 0, not this 1.
/// </summary>
public class UDataSoundGroup : UDataBase { public float volume = 1f; }

// The price table: the price of row `itemId` for `reason` ("" = any reason), per level ',' lists;
// rmb > 0 is a real-money price sold as `productId`; fragments "itemId_count" joined by '/'.
public class UDataPayConfig : UDataBase
{
    /// <summary>
    /// GetValueById leaves this table out of its index, so a price row's id never hides another
    /// table's row with that id.
    /// </summary>
    public int itemId;
    public string reason = "", coin = "", diamond = "", rmb = "", fragments = "", productId = "";
}
