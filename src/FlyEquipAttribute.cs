/*
 * Holds the configuration of one fly equipment item and answers the pay and item interfaces from
 * its fields. Init must run after the string fields are filled, since it turns the comma-separated
 * skillId and fightValueStr into int arrays. Per-level upgrade pay config IDs are instead read
 * from upgradePayConfigId on each call. Level bounds and the unlock and quick-upgrade pay IDs come
 * straight from fields.
 */
using System;
using UnityEngine;



public class FlyEquipAttribute : IPayData, IItemData
{
    public int itemId = 850;

    public string Name = "";
    public int[] fightValues;
    public string smallLogo;
    public string flyEquipDes = "";
    public int unlockPayItemId = 20;
    public int quickPayItemId = 21;

    public string gradeSpriteName = "grade_A";

    public string fightValueStr = "";
    public string riderLevelIdStrs = "";

    public System.Collections.Generic.List<int> riderLevelIds;

    public int maxLevel = 5;
    public int minLevel = 1;

    public string upgradePayConfigId = "";

    public string skillId;

    public string desc;

    public int[] skillIds;

    
	private Item _item;
    public Item Iitem
    {
        get
        {
            if (_item == null)
            {
                
            }
            return _item;
        }

    }
    public void Init()
    {

        // A null or empty string leaves skillIds as it was; otherwise each comma-separated entry
        // fills one slot, and an entry that fails to parse leaves 0, so "3,x,5" gives {3,0,5}.
        if (skillId != "" && skillId != null)
        {
            string[] sid = skillId.Split(',');
            skillIds = new int[sid.Length];
            for (int i = 0; i < sid.Length; i++)
            {
                int.TryParse(sid[i], out skillIds[i]);
            }
        }
        // fightValueStr defaults to empty, so fightValues stays null unless the string is set
        // before Init.
        if (fightValueStr != "" && fightValueStr != null)
        {
            string[] valueStrs = fightValueStr.Split(',');
            fightValues = new int[valueStrs.Length];
            for (int i = 0; i < valueStrs.Length; i++)
            {
                int.TryParse(valueStrs[i], out fightValues[i]);
            }
        }
    }
    
    public int getUpgradePayConfigID(int level)
    {
        // Levels count from 1 while list entries count from 0, so level 1 reads the first entry.
        level--;
        return getIntFromString(upgradePayConfigId, level);
    }
    int getIntFromString(string st, int level)
    {
        if (!string.IsNullOrEmpty(st))
        {
            string[] ids = st.Split(',');
            int result;
            // Indexes past the end are clamped to the last entry: with "101,102,103", level 2
            // gives 102 and level 5 gives 103. An unparsable entry or an empty string gives 0.
            if (int.TryParse(ids[Mathf.Min(ids.Length - 1, level)], out result))
            {
                return result;
            }
        }
        return 0;
    }
    #region payinterface
    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            case DealReason.Unlock:

                break;
            case DealReason.QuickUpgrade:

                break;
            case DealReason.QuickReborn:
                if (getRebornMaxCount() > GameHelper.getRebornCount(this))
                {
                    toLevel++;
                }
                break;
        }
    }

    public int getMaxLevel()
    {
        return maxLevel;
    }

    public int getMinLevel()
    {
        return minLevel;
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return quickPayItemId;
    }

    public int getPayConfigIDUnlock()
    {
        return unlockPayItemId;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return getUpgradePayConfigID(level);
    }

    public int getRebornMaxCount()
    {
        return 0;
    }

    public bool isQuickUpgradeAndQuickReborn()
    {
        return true;
    }

    // As WeaponAttribute and PartnerAttribute: not supported for this item.
    public int getMaxLevelOffset() { throw new NotSupportedException(); }
    public int getPayConfigIDQuickReborn() { throw new NotSupportedException(); }
    public bool isGet() { throw new NotSupportedException(); }

    #endregion
}
