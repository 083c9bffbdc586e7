/*
 * Builds one wrapper per role row that resolves the row's mount, wing and ordered equipment list
 * through the mount, wing and equip managers, and caches the role buff table beside it. Lookups by
 * id, predicate or reference return role rows or their resolved parts. Buff levels are stored per
 * role name and buff id in player prefs; when read, the role's origin level is added and the
 * result is capped at its max. Equipment progress is the highest owned entry in the role's
 * equipment order.
 */
using System;
using System.Collections.Generic;
using UTools;
using UnityEngine;
public static class DataManagerRole {

    class DataRole {
        public UDataRole role;
        public UDataMountConfig mount;
        public UDataWingsConfig wing;
        public List<UDataFitLevelConfig> fitLevels;
        public List<UDataEquip> equips;
        public List<UDataRoleBuffConfig> roleBuffs;
        public DataRole(UDataRole role) {
            this.role = role;
            // The role row names its mount, wing and '/'-separated equips by id.
            mount = DataManagerMount.getDataByID(role.mount);
            wing = DataManagerWing.getDataByID(role.wings);
            equips = new List<UDataEquip>();
            // Entries that are not integers or name no known equip are dropped. The rest keep
            // their order, which later methods treat as upgrade order.
            foreach (string s in role.equipment.Split('/'))
            {
                int n;
                UDataEquip e = int.TryParse(s, out n) ? DataManagerEquip.getDataByID(n) : null;
                if (e != null) equips.Add(e);
            }
            fitLevels = new List<UDataFitLevelConfig>();
            roleBuffs = new List<UDataRoleBuffConfig>();
        }
    }

    private static List<DataRole> list = null;
    private static List<UDataRoleBuffConfig> roleBuffList = null;

    public static UDataItem GetUpgradeCost(this UDataRoleBuffConfig data,int curLevel,out int costCount)
    {
        // cost holds one "itemId_count" pair per level, comma-separated. curLevel 2 with
        // "101_5,102_8" returns item 102 and sets costCount to 8, and a level past the list
        // throws.
        string[] costParts = data.cost.Split(',')[curLevel-1].Split('_');
        costCount = int.Parse(costParts[1]);
        return DataManagerItem.getDataByID(int.Parse(costParts[0]));
    }

    public static int GetBuffByRole(this UDataRole data,int id)
    {
        int curBuffLevel = data.GetBuffLevel(id);

        // An id outside the three handled cases logs an error and returns -1.
        switch (id)
        {
            case (int)ItemIDCustom.CoinsId:
                return int.Parse(GetRoleBuffDataById((int)ItemIDCustom.BonusId).addCount.Split(',')[curBuffLevel - 1]);
            case (int)ItemIDCustom.BonusId:
                return DataManagerFitness.GetBonusDataByLvel(curBuffLevel).bonusBuff;
            case (int)ItemIDCustom.HPId:
                return DataManagerFitness.GetHPDataByLvel(curBuffLevel).maxPhysical;
            default:
                Debug.LogError("buff id未找到！");
                break;
        }
        return -1;
        
    }

    public static UDataRoleBuffConfig GetRoleBuffDataById(int id)
    {
        // Ensures both the role list and the buff table are loaded; the buff list is searched by
        // id and yields null on a miss.
        init();

        for (int i=0;i<roleBuffList.Count;i++)
        {
            if(roleBuffList[i].id == id)
            {
                return roleBuffList[i];
            }
        }

        return null;
    }

    public static void AddBuffLevel(this UDataRole data,int buffId)
    {
        // Increments only the saved part, so a fresh role goes from the default 1 to 2, and
        // GetBuffLevel then adds the origin level on top.
        UPlayerUtils.Save(data.name + buffId, data.GetBuffLevelWithoutOrigin (buffId) + 1);
    }

    public static int GetBuffLevel(this UDataRole data, int buffId)
    {
        int level;
        switch (buffId)
        {
            case (int)ItemIDCustom.BonusId:
                // Saved level (default 1) plus the role's origin level, capped at the max. Saved
                // 1, origin 2 and max 5 give 3; saved 4 gives 5.
                level = UPlayerUtils.GetInt(data.name + buffId, 1) + data.bonusOriginLevel;
                level = level > data.bonusMaxLevel ? data.bonusMaxLevel : level;
                return level;
            case (int)ItemIDCustom.CoinsId:
                level = UPlayerUtils.GetInt(data.name + buffId, 1) + data.coinOriginLevel;
                level = level > data.coinMaxLevel ? data.coinMaxLevel : level;
                return level;
            case (int)ItemIDCustom.HPId:
                level = UPlayerUtils.GetInt(data.name + buffId, 1) + data.hpOriginLevel;
                level = level > data.hpMaxLevel ? data.hpMaxLevel : level;
                return level;
            default:
                break;
        }
        // Any other buff id returns -1.
        return -1; 
        
    }

    public static int GetBuffLevelWithoutOrigin(this UDataRole data, int buffId)
    {
        return UPlayerUtils.GetInt(data.name + buffId, 1);
    }


    public static int getIDStart() {
        init();
        return list[0].role.id;
    }

    public static int getCount() {
        init();
        return list.Count;
    }

    public static int roleIdStart;
    public static int roleIdEnd;
    /// <summary>
    /// The role and buff tables load separately, each once. An empty role table throws at
    /// roles[0].
    /// </summary>
    private static void init() {
        if (list == null) {
            list = new List<DataRole>();
            List<UDataRole> roles = UDataManager.Find<UDataRole>();
            for (int i = 0; i < roles.Count; i++) {
                list.Add(new DataRole(roles[i]));
            }

            // Start and end ids come from the first and last rows in table order, and are set only
            // on the first load.
            roleIdStart = roles[0].id;
            roleIdEnd = roles[roles.Count-1].id;
        }

        if(roleBuffList == null)
        {
            roleBuffList = UDataManager.Find<UDataRoleBuffConfig>();
        }
        
    }

    public static UDataWingsConfig getWing(this UDataRole role) {
        init();
        for (int i = 0; i < list.Count; i++) {
            // Compares by reference, so the role must be a row from this table load.
            if (list[i].role == role) {
                return list[i].wing;
            }
        }
        return null;
    }

    public static UDataMountConfig getMount(this UDataRole role) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].role == role) {
                return list[i].mount;
            }
        }
        return null;
    }

    public static UDataRole getDataByID(int id) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].role.id == id) {
                return list[i].role;
            }
        }
        return null;
    }
    
    public static List<UDataRole> getDatasByCondition(Func<UDataRole,bool> iter)
    {
        init();
        List<UDataRole> alist = new List<UDataRole>();
        for (int i = 0; i < list.Count; i++)
        {
            if(iter(list[i].role))
            {
                alist.Add(list[i].role);
            }
        }
        return alist;
    }

    public static int getHPByLevel(this UDataRole role, int level) {
        init();
        return DataManagerFitness.GetHPDataByLvel(DataManagerFitness.GetFitnessLevel(301)).maxPhysical;
    }

    /// <summary>
    /// 角色攻击力加成
    /// </summary>
    public static float getAttackByLevel(this UDataRole role, int level) {
        init();
        return 1;
    }

    /// <summary>
    /// 角色防御力加成
    /// </summary>
    public static float getDefenseByLevel(this UDataRole role, int level) {
        init();
        return 1;
    }

    public static List<UDataEquip> getEquips(this UDataRole role) {
        init();
        for (int i = 0; i < list.Count; i++) {
            // Matches by id and returns the cached list itself, so changes by a caller persist. An
            // unknown role gets a fresh empty list.
            if (role.id == list[i].role.id) {
                return list[i].equips;
            }
        }
        return new List<UDataEquip>();
    }

    /// <summary>
    /// 获取装备最高级数据
    /// </summary>
    public static UDataEquip getEquipCurrent(this UDataRole role) {
        init();
        List<UDataEquip> listEquip = getEquips(role);
        // Scans from the end, so the highest owned entry in equipment order wins even if earlier
        // ones are unowned; returns null when none is owned.
        for (int i = listEquip.Count - 1; i >= 0; i--) {
            if (DataManager.isGet(listEquip[i])) {
                return listEquip[i];
            }
        }
        return null;
    }

    public static int getEquipCurrentIndex(this UDataRole role)
    {
        init();
        List<UDataEquip> listEquip = getEquips(role);
        for (int i = listEquip.Count - 1; i >= 0; i--)
        {
            if (DataManager.isGet(listEquip[i]))
            {
                return i;
            }
        }
        // Returns -1 when nothing is owned, which lets getEquipmentNext start its scan at index 0.
        return -1;
    }


    /// <summary>
    /// 获取下一件装备
    /// </summary>
    public static UDataEquip getEquipmentNext(this UDataRole role) {
        init();
        // Uses the same equipment list as getEquipCurrentIndex, so owned items before the current
        // one are never returned.
        List<UDataEquip> listEquip = getEquips(role);
        // The first unowned equip after the current (highest owned) one.
        for (int i = getEquipCurrentIndex(role) + 1; i < listEquip.Count; i++) {
            if (!DataManager.isGet(listEquip[i])) {
                return listEquip[i];
            }
        }
        return null;
    }

    public static List<UDataRole> GetLockRoleList()
    {
        // Keeps only the roles the player has not obtained.
        List<UDataRole> alist = DataManagerRole.getDatasByCondition(_roleData =>
        {
            if (DataManager.isGet(_roleData))
            {
                return false;
            }
            return true;
        });

        return alist;
    }
}
