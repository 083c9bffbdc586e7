/*
 * Serves the shop table: rows load once on first use and are looked up by id or predicate, with
 * null for a missing id.
 */
using System;
using System.Collections.Generic;
using UTools;

public static class DataManagerShop {
    private static List<UDataShop> list = null;

    public static int getCount() {
        init();
        return list.Count;
    }

    private static void init() {
        if (list == null) {
            list = UDataManager.Find<UDataShop>();
        }
    }

    public static int getIDStart() {
        init();
        // The first row's id; throws when the table is empty.
        return list[0].id;
    }

    public static UDataShop getDataByID(int id) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].id == id) {
                return list[i];
            }
        }
        return null;
    }

    public static List<UDataShop> getDataByCondition(Func<UDataShop, bool> iter) {
        init();
        List<UDataShop> alist = new List<UDataShop>();
        for (int i = 0; i < list.Count; i++) {
            // Collects the matching rows into a new list, in table order.
            if (iter(list[i])) {
                alist.Add(list[i]);
            }
        }
        return alist;
    }
}
