/*
 * Draws lottery rewards. LotteryOnce filters the cached lottery table by type, drops shard rewards
 * once the shard count reaches its cap or a specific role is owned, and picks an entry id with
 * chance proportional to its weight. The returned id then feeds GetNumberById and GetTypeById,
 * which roll the amount and label the reward. curDataRole and candidateList are static and are
 * overwritten by each draw.
 */
using System.Collections.Generic;
using UTools;
using UnityEngine;

public static class DataManagerLottery
{
    private static List<UDataLotteryConfig> lotteryList;
	private static List<UDataLotteryConfig> candidateList;
    private static List<UDataLotteryConfig> diamondLotteryList;

    private static int coinId = (int)ItemIDCustom.Coin;
    private static int diamondId = (int)ItemIDCustom.Diamond;
    private static int HeroicShard = 4;
    private static int integral = (int)ItemIDCustom.BonusCoin;
    private static int maxHeroicShard = 100;

	private static UDataRole curDataRole;

    public static List<UDataLotteryConfig> LotteryList
    {
        get
        {
            Init();
            return lotteryList;
        }
    }

    private static void Init()
    {
        if (lotteryList == null)
        {
            lotteryList = UDataManager.Find<UDataLotteryConfig>();
        }
    }


    public static UDataLotteryConfig GetDataId(int id)
    {
        Init();
        for (int i = 0; i < lotteryList.Count; i++)
        {
            if(lotteryList[i].id == id)
            {
                return lotteryList[i];
            }
        }
        return null;
    }

    public static int LotteryOnce(int type)
    {
        Init();
		curDataRole = DataManagerRole.getDataByID (1003);
		candidateList = new List<UDataLotteryConfig>();
        List<int> weightedIds = new List<int>();
        int randomIndex=0 ;

        for(int i=0;i<lotteryList.Count;i++)
        {
            if(lotteryList[i].type == type)
			{
				// Shard entries stay in the pool only while the player holds fewer than
				// maxHeroicShard shards and has not obtained the role with id 1003; otherwise they
				// are skipped.
				if (GetHeroicShard() < maxHeroicShard && !DataManager.isGet(curDataRole)) 
				{
					candidateList.Add(lotteryList[i]);
				} 
				else 
				{
					if (lotteryList[i].rewardid == HeroicShard) 
					{
						continue;
					}
					else 
					{
						candidateList.Add(lotteryList[i]);
					}
				}
            }
        }

		// Each candidate id is repeated weight times, so weights 3 and 1 give [A, A, A, B] and a
		// 75% chance of A. Entries with weight 0 or less never appear.
		for(int i=0;i<candidateList.Count;i++)
        {
			int weight = candidateList[i].weights;
            if  (weight> 0)
            {

                for(int j=0;j<weight;j++)
                {
					weightedIds.Add(candidateList[i].id);
                }
            }
        }
        // Range with int arguments excludes the upper bound, so any index it returns is valid when
        // the list is non-empty. With no weighted entries, the indexing throws.
        randomIndex = UnityEngine.Random.Range(0, weightedIds.Count);
        return weightedIds[randomIndex];
    }

    public static int GetNumberById(int id)
    {
        UDataLotteryConfig data = GetDataId(id);
        return GetCount(data.minreward, data.maxreward);
    }

    public static string GetTypeById(int id)
    {
        UDataLotteryConfig data = GetDataId(id);

		int rewardId = data.rewardid;
		if (rewardId == coinId)
		{
			return "金币";
		}
		if (rewardId == diamondId)
		{
			return "钻石";
		}
		if (rewardId == HeroicShard) 
		{
			return "碎片";
		}
		if (rewardId == integral) 
		{
			return "积分币";
		}

        return null;
    }

    /// <summary>
    /// 获取随机奖励数量
    /// </summary>
    /// <param name="min">最小数量</param>
    /// <param name="max">最大数量</param>
    public static int GetCount(int min,int max)
    {

        if(min==max)
        {
            return min;
        }
        else
        {
            // The int overload excludes max, hence max+1: min 5 and max 10 yield 5 to 10
            // inclusive.
            return UnityEngine.Random.Range(min, max+1);
        }

    }

	public static int GetHeroicShard()
	{
		return DataManager.getCount (HeroicShard);
	}

}
