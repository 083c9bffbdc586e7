/*
 * Keeps the store item list behind a lazily created singleton and answers lookups over it. The
 * instance getter builds the manager and sets up the list on first use. A matching config-update
 * notice replaces that list.
 */
using Data;
using UI;
using Common;
using Logic;
using UTools;
using LtInspectorSystem;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class StoreManager
{
    private const string m_stringFileName = "shopCfg";
    private static StoreManager s_instance;
    private List<StoreItemModel> m_listStoreItem;
    public static StoreManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new StoreManager();
                s_instance.init();
            }
            return s_instance;
        }
    }
    void init()
    {
        LoadConfig();
    }

    void LoadConfig()
    {
        // Assigns a fresh list, so earlier entries are dropped on each reload rather than merged.
        m_listStoreItem = new List<StoreItemModel>();

    }
    /// <summary>
    /// 监听配置表的改变
    /// </summary>
    /// <param name="cfgName"></param>
    public void OnConfigUpdateResult(string cfgName)
    {
        // Only the "shopCfg" name triggers a reload; other names are ignored.
        if (cfgName == m_stringFileName)
        {
            LoadConfig();
        }
    }

    //得到商店道具总数
    public int getCount()
    {
        return m_listStoreItem.Count;
    }
    //根据下标获取商店道具
    public StoreItemModel getStoreItemByIndex(int index)
    {
        // Index must be 0 to getCount()-1, or the list throws ArgumentOutOfRangeException.
        return m_listStoreItem[index];
    }

    public StoreItemModel getStoreItemByFish()
    {
        foreach (StoreItemModel item in m_listStoreItem)
        {
            if (item.fish)
                return item;
        }
        return null;
    }
    //根据道具ID,要购买的数量，获取商店中的道具
    public StoreItemModel getStoreItemByItemIDCount(int itemID,int count)
    {
        foreach (StoreItemModel item in m_listStoreItem)
        {
            // Both must match: ID 5 with count 10 skips an entry for ID 5, count 1.
            if (item.itemId == itemID && item.count == count)
            {
                return item;
            }
        }
        return null;
    }
    public string getStoreConfirmByItemID(int itemID)
    {
        foreach (StoreItemModel item in m_listStoreItem)
        {
            // First confirm-flagged entry with this ID wins; null if none.
            if (item.isConfirm &&item.itemId == itemID)
            {
                return item.iconName;
            }
        }
        return null;
    }
}
