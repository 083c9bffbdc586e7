/*
 * Builds, on first use, one group of equipment per role from the role and equipment tables, then
 * answers lookups by finding which group holds a given equipment object. Every public method calls
 * init before reading, so the groups exist by then. The navigation methods locate the equipment by
 * reference, keeping its group index and position. They then either step to a neighbouring group,
 * pick another item in the same group, or choose one by ownership through DataManager.isGet.
 * Per-level stats grow linearly from a base value plus a per-level increment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data;

/// <summary>
/// Groups equipment by role; each role's list follows the '/' separated order of its equipment
/// field.
/// </summary>
public static class DataManagerEquip
{
    /// <summary>
    /// Pairs one role with the equipment objects resolved from that role's field; it is created
    /// with an empty list that init fills.
    /// </summary>
    private class DataEquip
    {
        public List<UDataEquip> equip;
        public UDataRole role;
        public DataEquip(UDataRole role)
        {
            this.role = role;
            equip = new List<UDataEquip>();
        }
    }
    /// <summary>
    /// Stays null until the first init call, then holds one group per role in role-table order and
    /// is never rebuilt.
    /// </summary>
    private static List<DataEquip> list = null;
    #region 配表对外接口
    /// <summary>
    /// Needs at least one role that has at least one equipment entry.
    /// </summary>
    public static int getIDStart()
    {
        init();
        return list[0].equip[0].id;
    }

    /// <summary>
    /// Counts role groups, not equipment items.
    /// </summary>
    public static int getCount()
    {
        init();
        return list.Count;
    }

    /// <summary>
    /// Ids missing from the equipment table are skipped, so a group may be shorter than its field,
    /// or empty.
    /// </summary>
    private static void init()
    {
        if (list == null)
        {
            list = new List<DataEquip>();
            List<UDataEquip> listEquip = UDataManager.Find<UDataEquip>("", "");
            List<UDataRole> listRole = UDataManager.Find<UDataRole>("", "");
            for (int i = 0; i < listRole.Count; i++)
            {
                DataEquip group = new DataEquip(listRole[i]);
                string[] strIdEquip = listRole[i].equipment.Split('/');
                for (int j = 0; j < strIdEquip.Length; j++)
                {
                    for (int k = 0; k < listEquip.Count; k++)
                    {
                        // Compares the id's decimal text with the split token, so "12" matches id
                        // 12 but " 12" or "012" does not; break keeps only the first matching row.
                        if (strIdEquip[j] == listEquip[k].id.ToString())
                        {
                            group.equip.Add(listEquip[k]);
                            break;
                        }
                    }
                }
                // Empty groups are still added, so group positions keep following the role table.
                list.Add(group);
            }
        }
    }

    public static UDataRole getRole(this UDataEquip equip)
    {
        init();
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = 0; j < list[i].equip.Count; ++j)
            {
                // Matches by reference, so the argument has to be an object from this same table.
                if (list[i].equip[j] == equip)
                {
                    return list[i].role;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The result is the position inside the holding group, not across all groups; -1 means the
    /// object is in no group.
    /// </summary>
    public static int getEquipIndex(this UDataEquip equip)
    {
        init();
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = 0; j < list[i].equip.Count; ++j)
            {
                if (list[i].equip[j] == equip)
                {
                    return j;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// The index is counted inside the group that holds the given equipment; out-of-range values
    /// return null.
    /// </summary>
    public static UDataEquip getEquipByIndex(this UDataEquip equip, int index)
    {
        init();
        if (index < 0)
            return null;
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = 0; j < list[i].equip.Count; ++j)
            {
                if (list[i].equip[j] == equip)
                {
                    if (index >= list[i].equip.Count)
                    {
                        return null;
                    }
                    return list[i].equip[index];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 获取下一组中第一件装备的数据
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static UDataEquip getEquipNext(this UDataEquip equip)
    {
        init();
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = 0; j < list[i].equip.Count; ++j)
            {
                if (list[i].equip[j] == equip)
                {
                    if (i + 1 >= list.Count)
                    {
                        return null;
                    }
                    // Expects the next group to hold at least one entry, because item 0 is read
                    // directly.
                    return list[i + 1].equip[0];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the first item of the previous role group, or null before the first group.
    /// </summary>
    public static UDataEquip getEquipPre(this UDataEquip equip)
    {
        init();
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = 0; j < list[i].equip.Count; ++j)
            {
                if (list[i].equip[j] == equip)
                {
                    if (i - 1 < 0)
                    {
                        return null;
                    }
                    return list[i - 1].equip[0];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 随着购买的进行，显示的对应装备也变化
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static UDataEquip getEquipForBuy(this UDataEquip equip)
    {
        init();
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = 0; j < list[i].equip.Count; ++j)
            {
                if (list[i].equip[j] == equip)
                {
                    // Scans every item except the last for the first one not yet owned. With group
                    // [A,B,C], if A is owned and B is not, this gives B. If A and B are both
                    // owned, the loop ends and C is returned whether owned or not.
                    for (int k = 0; k < list[i].equip.Count - 1; k++)
                    {
                        if (!DataManager.isGet(list[i].equip[k]))
                        {
                            return list[i].equip[k];
                        }
                    }

                    return list[i].equip[list[i].equip.Count - 1];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 跟购买有区别的是：此处的逻辑为：最先拥有的装备且可装备的装备显示出来，购买的装备作为需要装备的y
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static UDataEquip getEquipCurrent(this UDataEquip equip)
    {
        init();
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = 0; j < list[i].equip.Count; ++j)
            {
                if (list[i].equip[j] == equip)
                {
                    // Scans from the last item down to index 1 for the highest owned one; index 0
                    // is the fallback whatever its ownership. With [A,B,C], if B is owned and C is
                    // not, this gives B. If neither B nor C is owned, it gives A.
                    for (int k = list[i].equip.Count - 1; k > 0; k--)
                    {
                        if (DataManager.isGet(list[i].equip[k]))
                        {
                            return list[i].equip[k];
                        }
                    }

                    return list[i].equip[0];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Only searches equipment reached through some role's field, so an equipment row that no role
    /// lists returns null.
    /// </summary>
    public static UDataEquip getDataByID(int id)
    {
		init();
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].equip.Count; j++)
            {
                if (list[i].equip[j].id == id)
                {
                    return list[i].equip[j];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Applies the predicate in group order and returns a new list. If an id appears under two
    /// roles, the same object is tested and may be added twice.
    /// </summary>
    public static List<UDataEquip> getDataByCondition(Func<UDataEquip, bool> iter)
    {
        init();
        List<UDataEquip> ret = new List<UDataEquip>();
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].equip.Count; j++)
            {
                if (iter(list[i].equip[j]))
                {
                    ret.Add(list[i].equip[j]);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Linear growth from level 1: hp 100 with hpInc 20 at level 3 gives 140.
    /// </summary>
    public static int getHPByLevel(this UDataEquip equip, int level)
    {
        init();
        return equip.hp + (level - 1)*equip.hpInc;
    }

    /// <summary>
    /// Uses the same linear rule as HP but returns a float; level 1 yields the base attack.
    /// </summary>
    public static float getAttackByLevel(this UDataEquip equip, int level)
    {
        init();
        return equip.attack + (level - 1) * equip.attackInc;
    }

    /// <summary>
    /// Reads the defence and defenceInc fields; for example, defence 5 with defenceInc 1.5 at level
    /// 3 gives 8.
    /// </summary>
    public static float getDefenseByLevel(this UDataEquip equip, int level)
    {
        init();
        return equip.defence + (level - 1) * equip.defenceInc;
    }
    #endregion
}
