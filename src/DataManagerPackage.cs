/*
 * Wraps each package config row with its parsed item list and decides whether a package counts as
 * already obtained. The row list loads on first use. Lookups by id or predicate return the rows,
 * and getListItem returns the wrapper's item list. isGetPackage combines the package's purchase
 * count with the player's current holdings of its items.
 */
using System;
using System.Collections.Generic;
using UTools;

/// <summary>
/// 为了限制某几个购买物品的次数
/// 需要特殊处理 而不是 走通用次数
/// </summary>
public static class DataManagerPackage {
    class DataPackageConfig {
        public UDataPackageConfig package;
        public List<DataBase> listItem;

        public bool isGet()
        {
            int itemCount = 0;
            // When buyItemCount is set, owning every listed item counts as one extra purchase;
            // with buyItemLevel also set, each item must reach its listed level too. An empty item
            // list counts as owned.
            if (package.buyItemCount)
            {
                bool allItem = true;
                for (int i = 0; i < listItem.Count; i++)
                {

                    if (DataManager.getCount(listItem[i].data) <=0)
                    {
                        allItem = false;
                        break;
                    }
                    
                    if(package.buyItemLevel)
                    {
                        if (listItem[i].level > DataManager.getLevel(listItem[i].data))
                        {
                            allItem = false;
                            break;
                        }
                    }
                }

                if (allItem)
                {
                    itemCount++;
                }
            }


            // With buyCount 1 and no purchase yet, owning all items gives 0 + 1 >= 1, so the
            // package counts as obtained.
            return DataManager.getCount(package) + itemCount >= package.buyCount;
        }

        public DataPackageConfig(UDataPackageConfig package) {
            this.package = package;
            listItem = new List<DataBase>();
            // items is comma-separated, and each part is parsed by the DataBase constructor, in
            // table order.
            string[] items = package.items.Split(',');
            for (int i = 0; i < items.Length; i++) {
                listItem.Add(new DataBase(items[i]));
            }
        }
    }

    private static List<DataPackageConfig> list = null;

    public static bool isGetPackage(UDataPackageConfig package) {
        init();
        for (int i = 0; i < list.Count; i++) {
            // Matches by reference, so a package that is not from this table returns false.
            if (list[i].package == package) {
                return list[i].isGet();
            }
        }
        return false;
    }

    public static List<DataBase> getListItem(this UDataPackageConfig package) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].package == package) {
                // Returns the cached list itself, so changes made by a caller persist in later
                // calls.
                return list[i].listItem;
            }
        }
        return null;
    }

    public static int getCount() {
        init();
        return list.Count;
    }

    private static void init() {
        if (list == null) {
            list = new List<DataPackageConfig>();
            List<UDataPackageConfig> packages = UDataManager.Find<UDataPackageConfig>();
            for (int i = 0; i < packages.Count; i++) {

                list.Add(new DataPackageConfig(packages[i]));
            }
        }
    }

    public static UDataPackageConfig getDataByID(int id) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].package.id == id) {
                return list[i].package;
            }
        }
        return null;
    }

    public static List<UDataPackageConfig> getDataByCondition(Func<UDataPackageConfig, bool> iter) {
        init();
        List<UDataPackageConfig> alist = new List<UDataPackageConfig>();
        for (int i = 0; i < list.Count; i++) {
            if (iter(list[i].package)) {
                alist.Add(list[i].package);
            }
        }
        return alist;
    }

    public static int getIDStart() {
        init();
        // Throws when the table is empty.
        return list[0].package.id;
    }

}
