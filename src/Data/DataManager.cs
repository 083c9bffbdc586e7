// The player's inventory: counts, levels and current picks per id, saved through UPlayerUtils; prices and paying.
using System;
using System.Collections.Generic;

public static class DataManager
{
    static event Action<int> changed;

    public static void addListener(Action<int> listener) { changed += listener; }
    public static void removeListener(Action<int> listener) { changed -= listener; }
    static void Notify(int id) { if (changed != null) changed(id); }

    public static UDataBase getDataByID(int id) { return UDataManager.GetValueById(id); }

    // Counts: how many of an id the player owns (roles, pets... count 1 once bought).
    public static int getCount(int id)
    {
        UDataBase row = getDataByID(id);
        return UPlayerUtils.GetInt("Count" + id, row != null ? row.startCount : 0);
    }
    public static int getCount(UDataBase row) { return getCount(row.id); }
    public static void setCount(int id, int count) { UPlayerUtils.Save("Count" + id, count); Notify(id); }
    public static void setCount(UDataBase row, int count) { setCount(row.id, count); }
    public static void addCount(int id, int n = 1) { setCount(id, getCount(id) + n); }
    public static void addCount(UDataBase row, int n = 1) { addCount(row.id, n); }
    public static void addCount(UResourceType type, int n) { addCount((int)type, n); }
    public static void useCount(int id, int n) { addCount(id, -n); }
    public static void useCount(UDataBase row, int n) { addCount(row.id, -n); }
    public static bool isGet(UDataBase row) { return row != null && getCount(row.id) > 0; }

    public static int GetCoinCount() { return getCount((int)UResourceType.Cash); }
    public static int GetDiamondCount() { return getCount((int)UResourceType.Diamond); }
    public static int GetBonusCoinCount() { return getCount((int)UResourceType.BonusCoin); }
    public static void ChangeBonusCoinCount(int n) { addCount((int)UResourceType.BonusCoin, n); }

    // Levels start at 1; a row's levelMax (when set) caps addLevel.
    public static int getLevel(int id) { return UPlayerUtils.GetInt("Level" + id, 1); }
    // A mount's level is the level all three of its fed stats have reached (see isMaxLevel).
    public static int getLevel(UDataBase row)
    {
        UDataMountConfig mount = row as UDataMountConfig;
        if (mount != null) return Math.Min(mount.getProperty(DataManagerMount.TypeProperty.MountHPLevel), Math.Min(mount.getProperty(DataManagerMount.TypeProperty.MountAttackLevel), mount.getProperty(DataManagerMount.TypeProperty.MountDefenseLevel)));
        return getLevel(row.id);
    }
    public static void setLevel(int id, int level) { UPlayerUtils.Save("Level" + id, level); Notify(id); }
    public static void setLevel(UDataBase row, int level) { setLevel(row.id, level); }
    public static void addLevel(int id, int n = 1)
    {
        UDataBase row = getDataByID(id);
        int level = getLevel(id) + n;
        setLevel(id, row != null && row.levelMax > 0 ? Math.Min(level, row.levelMax) : level);
    }
    public static void addLevel(UDataBase row, int n = 1) { addLevel(row.id, n); }
    public static int getLevelMax(UDataBase row) { return row.levelMax; }
    // A mount is at max once its three stats are (they level by feeding, see DataManagerMount).
    public static bool isMaxLevel(UDataBase row)
    {
        UDataMountConfig mount = row as UDataMountConfig;
        if (mount != null) return mount.IsMaxLevelMountAll();
        return row.levelMax > 0 && getLevel(row) >= row.levelMax;
    }

    // The picked role, pet, mount... of a kind (saved by the kind's number, so aliases of one kind meet).
    public static int getDataCurrent(UDataType type, int def = -1) { return UPlayerUtils.GetInt("Current" + (int)type, def); }
    public static void setDataCurrent(UDataType type, int id) { UPlayerUtils.Save("Current" + (int)type, id); Notify(id); }

    // What a reason does to the row: "buy" (owns one more), "level" (one level up), "max" (to its top level),
    // "use" (pays only; the caller gives what was paid for).
    static string Kind(UDealPayReason r)
    {
        switch (r)
        {
            case UDealPayReason.无: case UDealPayReason.UPLEVEL: case UDealPayReason.LEVEL_UP: case UDealPayReason.武器升级:
                return "level";
            case UDealPayReason.ONKEY_UPLEVEL: case UDealPayReason.UPGRADE: case UDealPayReason.UP_GRADE: case UDealPayReason.upGrade:
            case UDealPayReason.LEVEL_UP_MAX: case UDealPayReason.武器一键满级: case UDealPayReason.坐骑喂养:
                return "max";
            case UDealPayReason.useItem: case UDealPayReason.Resurrect:
                return "use";
            default:
                return "buy";
        }
    }

    // The pay table row pricing `row` for the reason: the one naming the reason, else the one naming its kind.
    static UDataPayConfig FindPay(UDataBase row, UDealPayReason reason)
    {
        UDataPayConfig pay = null;
        if (row != null)
            foreach (UDataPayConfig p in UDataManager.Find<UDataPayConfig>())
                if (p.itemId == row.id && (p.reason == reason.ToString() || (p.reason == Kind(reason) && pay == null))) pay = p;
        return pay;
    }

    // The price of a row for a reason at its current level, or at `level` where the caller names a higher one
    // (RoleSelectUI names a role buff's level, which is kept apart from the row's; the screens pass 1 for the
    // row's own level); null when the row is not sold so.
    public static UPayItem getPayItem(UDataBase row, UDealPayReason reason = UDealPayReason.无, int level = 0)
    {
        UDataPayConfig pay = FindPay(row, reason);
        if (pay == null) return null;
        int i = Math.Max(level, getLevel(row)) - 1;
        UPayItem item = new UPayItem { itemId = row.id, itemCount = 1, reason = reason, priceInFragments = new List<UInternalItem>() };
        item.priceInCoin = (int)AtLevel(pay.coin, i);
        item.priceInDiamond = (int)AtLevel(pay.diamond, i);
        item.priceInRMB = AtLevel(pay.rmb, i);
        foreach (string f in pay.fragments.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] p = f.Split('_');
            item.priceInFragments.Add(new UInternalItem { itemId = int.Parse(p[0]), Count = int.Parse(p[1]) });
        }
        return item;
    }

    static float AtLevel(string list, int i)
    {
        if (string.IsNullOrEmpty(list)) return 0;
        string[] v = list.Split(',');
        return float.Parse(v[Math.Max(0, Math.Min(i, v.Length - 1))], System.Globalization.CultureInfo.InvariantCulture);
    }

    // Pays the row's price for the reason and applies the purchase; done(true) once applied, done(false) with a
    // tip when it is not for sale, already at max level, short of money, or a real-money payment fails.
    public static void dealPay(UDataBase row, UDealPayReason reason, Action<bool> done, int pageId = 0, int level = 0)
    {
        UPayItem price = getPayItem(row, reason, level);
        if (price == null) { Fail("This can't be bought.", done); return; }
        string kind = Kind(reason);
        if ((kind == "level" || kind == "max") && isMaxLevel(row)) { Fail("Already at max level.", done); return; }
        if (price.priceInRMB > 0)
        {
            Sdk.BillingService.Buy(FindPay(row, reason).productId, paid =>
            {
                if (!paid) { Fail("Payment failed.", done); return; }
                Apply(row, kind);
                if (done != null) done(true);
            });
            return;
        }
        if (GetCoinCount() < price.priceInCoin) { Fail("Not enough coins!", done); return; }
        if (GetDiamondCount() < price.priceInDiamond) { Fail("Not enough diamonds!", done); return; }
        foreach (UInternalItem f in price.priceInFragments)
            if (getCount(f.itemId) < f.Count) { Fail("Not enough pieces!", done); return; }
        if (price.priceInCoin > 0) useCount((int)UResourceType.Cash, price.priceInCoin);
        if (price.priceInDiamond > 0) useCount((int)UResourceType.Diamond, price.priceInDiamond);
        foreach (UInternalItem f in price.priceInFragments) useCount(f.itemId, f.Count);
        Apply(row, kind);
        if (done != null) done(true);
    }

    static void Fail(string tip, Action<bool> done)
    {
        USingletonMono<UPanelManager>.Instance.ShowTips(tip);
        if (done != null) done(false);
    }

    // A wing's stats (DataManagerWing) rise with its level: one increment a level, their tops at max.
    static void Apply(UDataBase row, string kind)
    {
        UDataWingsConfig wing = row as UDataWingsConfig;
        if (kind == "level")
        {
            if (wing != null)
            {
                wing.addHP(wing.hpInc);
                wing.addAttack(wing.attackInc);
                wing.addDefense(wing.deftendInc);
            }
            addLevel(row, 1);
        }
        else if (kind == "max")
        {
            UDataMountConfig mount = row as UDataMountConfig;
            if (mount != null)
                foreach (DataManagerMount.TypeProperty t in Enum.GetValues(typeof(DataManagerMount.TypeProperty)))
                    if ((int)t % 2 == 0) mount.setProperty(t, mount.levelMax);
            if (wing != null)
            {
                wing.setHP(wing.HpMax);
                wing.setAttack(wing.attackMax);
                wing.setDefense(wing.deftendMax);
            }
            setLevel(row, row.levelMax);
        }
        else if (kind == "buy")
        {
            UDataShop shop = row as UDataShop;
            if (shop != null)
                foreach (string g in shop.items.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] p = g.Split('_');
                    addCount(int.Parse(p[0]), int.Parse(p[1]));
                }
            addCount(row, 1);
        }
    }
}
