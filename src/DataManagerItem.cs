/*
 * Loads the item table lazily and answers lookups by linear scan: by id (first match, else null)
 * or by a caller-supplied predicate. Coin (id 100) and diamond (id 101) rows are cached after
 * their first successful lookup.
 */
using System.Collections.Generic;
using Data;

public static class DataManagerItem
{
    private static UDataItem _dataCoin;
    private static UDataItem _dataDiamond;
    #region 配表对外接口
    public static int getIDStart()
    {
        init();
        // Returns the id of the first row in table order. An empty table makes the index throw.
        return list[0].id;
    }
    public static UDataItem dataCoin
    {
        get
        {
            // A failed lookup leaves the cache null, so the next read searches again.
            if (_dataCoin == null)
            {
                _dataCoin = DataManagerItem.getDataByID(100);
            }
            return _dataCoin;
        }
    }
    public static UDataItem dataDiamond
    {
        get
        {
            if (_dataDiamond == null)
            {
                _dataDiamond = DataManagerItem.getDataByID(101);
            }
            return _dataDiamond;
        }
    }
    public static int getCount()
    {
        init();
        return list.Count;
    }

    private static List<UDataItem> list = null;

    private static void init()
    {
        if (list == null)
        {
            list = UDataManager.Find<UDataItem>("", "");
        }
    }
    public static UDataItem getDataByID(int id)
    {
        init();
        for (int i = 0; i < list.Count; i++)
		{
			if (list[i].id == id)
			{
				return list[i];
			}
		}
        return null;
    }

    /// <summary>
    /// Returns a new list in table order; the rows themselves are the same objects held in the
    /// table.
    /// </summary>
    public static List<UDataItem> getDataByCondition(System.Func<UDataItem, bool> iter)
    {
        init();

        List<UDataItem> ret = new List<UDataItem>();
        for (int i = 0; i < list.Count; i++)
        {
            if (iter(list[i]))
            {
                ret.Add(list[i]);
            }
        }

        return ret;
    }
    #endregion
}
