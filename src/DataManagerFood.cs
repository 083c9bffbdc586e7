/*
 * Loads the food table once, sorts it by id and indexes it from START_ID, so id 7000 + n is the
 * entry at position n. During loading it checks that ids form an unbroken run from START_ID and
 * logs each position whose id differs. Both lookups range-check first, log an error and return
 * null when out of range.
 */
using Data;

public class DataManagerFood
{
    public const int START_ID = 7000;

    private static UDataFoodConfig[] foodData = null;
    /// <summary>
    /// Set together with foodData in Init and read through FoodCount.
    /// </summary>
    private static int foodCount = 0;

    public static int FoodCount
    {
        get
        {
            Init();
            return foodCount;
        }
    }

    private static void Init()
    {
        // Any non-null foodData means loading has already run.
        if (foodData != null) return;
        foodData = UDataManager.Find<UDataFoodConfig>("", "").ToArray();
        System.Array.Sort(foodData, SortHandler);
        foodCount = foodData.Length;
        // The last sorted id must equal START_ID + count - 1 when ids are contiguous. With ids
        // 7000, 7001 and 7003 the last is 7003, not 7002, so the loop logs 7002 at position 2.
        if (foodData[foodData.Length - 1].id != START_ID + foodCount - 1)
        {
            for (int i = 0; i < foodData.Length; i++)
            {
                if (foodData[i].id != START_ID + i)
                {
                    UnityEngine.Debug.LogError("食物配表 ID空缺" + (START_ID + i));
                }
            }
        }
    }

    /// <summary>
    /// Orders ascending by id so that array position matches id - START_ID.
    /// </summary>
    private static int SortHandler(UDataFoodConfig x, UDataFoodConfig y)
    {
        if (x.id < y.id) return -1;
        else if (x.id > y.id) return 1;
        else return 0;
    }

    public static UDataFoodConfig GetFoodOfInd(int ind)
    {
        Init();
        if (ind >= foodCount || ind < 0)
        {
            UnityEngine.Debug.LogError("不存在的ID" + (START_ID + ind));
            return null;
        }
        return foodData[ind];
    }

    public static UDataFoodConfig GetFoodOfId(int id)
    {
        Init();
        // Valid ids run from START_ID to START_ID + foodCount - 1. The index relies on contiguous
        // ids: after a gap, a slot holds a later id.
        if (id >= (START_ID + foodCount) || id < START_ID)
        {
            UnityEngine.Debug.LogError("不存在的ID" + id);
            return null;
        }
        return foodData[id - START_ID];
    }
}
