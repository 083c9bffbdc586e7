/*
 * Pairs each mount config row with the first role whose mount field names it, and keeps each
 * mount's upgrade state in player prefs through UPlayerUtils. TypeProperty lists a level and a
 * progress value for HP, attack and defense in alternating order, and the code relies on that
 * order. Even values are levels, odd values are progress bars, and type + 1 or type - 1 moves
 * between the two halves of a pair. addProperty carries overflowing progress into levels and
 * clamps the level at levelMax.
 */
using System;
using System.Collections.Generic;
using UTools;

public static class DataManagerMount {
    class DataMount {
        public UDataMountConfig mount;
        public UDataRole role;
        public DataMount(UDataMountConfig mount) {
            this.mount = mount;
        }
    }

    public enum TypeProperty {
        MountHPLevel,
        MountHPProgress,
        MountAttackLevel,
        MountAttackProgress,
        MountDefenseLevel,
        MountDefenseProgress
    }

    private static List<DataMount> list;

    private static void init() {
        if (list == null) {
            list = new List<DataMount>();
            List<UDataMountConfig> mounts = UDataManager.Find<UDataMountConfig>();
            List<UDataRole> roles = UDataManager.Find<UDataRole>();
            for (int i = 0; i < mounts.Count; i++) {
                DataMount dm = new DataMount(mounts[i]);
                for (int j = 0; j < roles.Count; j++) {
                    // Only the first matching role is kept; a mount that no role names keeps a
                    // null role.
                    if (roles[j].mount == mounts[i].id) {
                        dm.role = roles[j];
                        break;
                    }
                }
                list.Add(dm);
            }
        }
    }

    public static UDataRole getRole(this UDataMountConfig mount) {
        init();
        for (int i = 0; i < list.Count; i++) {
            // Compares by reference, so the argument must be a row from the same table load.
            if (list[i].mount == mount) {
                return list[i].role;
            }
        }
        return null;
    }

    public static int getIDStart() {
        init();
        return list[0].mount.id;
    }

    public static List<UDataMountConfig> getDataByCondition(Func<UDataMountConfig, bool> iter) {
        init();
        List<UDataMountConfig> alist = new List<UDataMountConfig>();
        for (int i = 0; i < list.Count; i++) {
            if (iter(list[i].mount)) {
                alist.Add(list[i].mount);
            }
        }
        return alist;
    }

    public static UDataMountConfig getDataByID(int id) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].mount.id == id) {
                return list[i].mount;
            }
        }
        return null;
    }

    public static bool IsMaxLevelMountAll(this UDataMountConfig data) {
        return getProperty(data, TypeProperty.MountAttackLevel) >= data.levelMax
            && getProperty(data, TypeProperty.MountDefenseLevel) >= data.levelMax
            && getProperty(data, TypeProperty.MountHPLevel) >= data.levelMax;
    }

    public static int getHPByLevel(this UDataMountConfig data, int level) {
        init();
        // Level 1 gives the base value; hp 100 with hpInc 10 at level 3 gives 120.
        return data.hp + ((level - 1) * data.hpInc);
    }

    public static int getAttackByLevel(this UDataMountConfig data, int level) {
        init();
        return data.attack + ((level - 1) * data.attackInc);
    }

    public static int getDefenseByLevel(this UDataMountConfig data, int level) {
        init();
        return data.deftend + ((level - 1) * data.deftendInc);
    }

    public static int getGasolineByLevel(this UDataMountConfig data, int level) {
        init();
        return data.gasoline + ((level - 1) * data.gasolineInc);
    }

    public static void setProperty(this UDataMountConfig data, TypeProperty type, int property) {
        init();
        // The key is the enum name plus the mount id, so "MountHPLevel" and 5 give
        // "MountHPLevel5".
        UPlayerUtils.Save(type.ToString() + data.id, property);
    }

    public static int getProperty(this UDataMountConfig data, TypeProperty type) {
        init();
        // Levels start at 1 and progress bars at 0 when nothing is saved.
        int defaultValue = (int)type % 2 != 0 ? 0 : 1;
        return UPlayerUtils.GetInt(type.ToString() + data.id, defaultValue);
    }

    public static void addProperty(this UDataMountConfig mount, TypeProperty type, int add) {
        int property = getProperty(mount, type) + add;

        if ((int)type % 2 == 0) {
            TypeProperty progressType = type + 1;
            // Below the cap, the bar restarts at 0. At or above it, the level is clamped to
            // levelMax and the bar is shown full.
            if (property < mount.levelMax) {
                setProperty(mount, progressType, 0);
            } else {
                property = mount.levelMax;
                setProperty(mount, progressType, GetPropertyMaxValue(mount, progressType));
            }
        } else {
            if (property >= GetPropertyMaxValue(mount, type)) {
                // With hpEXP 100, progress 80 plus 50 gives 130. One level is added through the
                // recursive call on the level type, leaving 30, or a full bar if that level
                // reached levelMax.
                int upCount = property / GetPropertyMaxValue(mount, type);
                TypeProperty levelType = type - 1;
                addProperty(mount, levelType, upCount);
                // At the max level the bar stays full.
                if (getProperty(mount, levelType) == mount.levelMax) {
                    property = GetPropertyMaxValue(mount, type);
                } else {
                    property -= upCount * GetPropertyMaxValue(mount, type);
                }
            }
        }

        setProperty(mount, type, property);
    }

    public static int GetPropertyMaxValue(this UDataMountConfig mount, TypeProperty type) {
        if ((int)type % 2 == 0) {
            return mount.levelMax;
        } else {
            // Any odd type other than HP and attack progress falls through to defEXP.
            if (type == TypeProperty.MountHPProgress) {
                return mount.hpEXP;
            } else if (type == TypeProperty.MountAttackProgress) {
                return mount.atkEXP;
            } else {
                return mount.defEXP;
            }
        }
    }
}
