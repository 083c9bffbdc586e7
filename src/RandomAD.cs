/*
 * Decides, per page and per day, whether a video-upgrade offer shows. It stores a use count, an
 * index and the date under keys prefixed by the page id. GenerateIndex draws an index once per
 * round, and JudgeIndex compares a caller's slot with it. RefreshIndex counts a use and either
 * clears the index for a redraw or, from the second use on, fixes it at -1.
 */
using System;
using UnityEngine;

/// <summary>
/// 每天随机显示升级shibie
/// </summary>
public static class RandomAD 
{
    /// <summary>
    /// 随机索引,-1 免费
    /// </summary>
    const string RANDOM_INDEX = "RANDOMINDEX";
    /// <summary>
    /// 次数
    /// </summary>
    const string FAIL_TIME = "FAILTIME";
    /// <summary>
    /// 最大视频升级次数
    /// </summary>
    const int maxTime = 4;
    /// <summary>
    /// Plain string comparison of two invariant-culture date strings, so the saved and current
    /// values must be formatted the same way.
    /// </summary>
    static bool IsToday(int pageId)
    {
        var lastTimeLogin = UPlayerUtils.GetString(pageId + "lastTimeLogin", "");
        var currentDate = DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture);
        return string.Equals(lastTimeLogin, currentDate);
    }

    static void GenerateIndex(int pageId)
    {
        if (!IsToday(pageId))
        {
            // On a new day the use count and index reset; each page keeps its own date.
            UPlayerUtils.Save(pageId + "RandomAD", 0);
            UPlayerUtils.Save(pageId + RANDOM_INDEX, -2);
            UPlayerUtils.Save(pageId + "lastTimeLogin", DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        var count = UPlayerUtils.GetInt(pageId + "RandomAD",0);
        // maxTime/2 is 2: once two uses are counted today, the index is fixed at -1.
        if (count>=maxTime/2)
        {
            //前两次之后，免费
            UPlayerUtils.Save(pageId + RANDOM_INDEX, -1);
        }
        else if (UPlayerUtils.GetInt(pageId + RANDOM_INDEX, -2) == -2)
        {
            // Int Range excludes the maximum, so r is 0, 1 or 2; a new value is drawn only while
            // the index is -2.
            var r = UnityEngine.Random.Range(0, 3);
            UPlayerUtils.Save(pageId + RANDOM_INDEX, r);
        }
    }

    public static bool JudgeIndex(int param, int pageId)
    {
        int result;
        if (pageId == PagesId.人物)
        {
            //赛事玩家变强打开
            if (UPlayerUtils.GetInt("otherBanner", 0) == 1)
            {
                //首次验证
                if (UPlayerUtils.GetInt("Video人物", 0) == 0)
                {
                    // This flag is never reset, so only the first qualifying call ever is skipped.
                    UPlayerUtils.Save("Video人物", 1);
                    return false;
                }

                GenerateIndex(pageId);
                result = UPlayerUtils.GetInt(pageId + RANDOM_INDEX, -2);
                // The slot matches the drawn index, or matches -1 once the page is free for the
                // day.
                return result == param;
            }
        }
        else if (pageId==PagesId.建造详情)
        {
            //推送宝箱升级
            if (DataManager.getLevel(DataManagerFitness.GetDataById(206))>2 && UPlayerUtils.GetInt("speak_system_level13004", 0) == 1)
            {
                if (UPlayerUtils.GetInt("Video建造详情", 0) == 0)
                {
                    UPlayerUtils.Save("Video建造详情", 1);
                    return false;
                }

                GenerateIndex(pageId);
                result = UPlayerUtils.GetInt(pageId + RANDOM_INDEX, -2);
                return result == param;
            }
        }
        return false;
    }

    /// <summary>
    /// 刷新索引，游玩的视频升级次数
    /// </summary>
    public static void RefreshIndex(int pageId)
    {
	    // Same per-page date reset as GenerateIndex.
	    if (!IsToday(pageId))
	    {
		    UPlayerUtils.Save(pageId + "lastTimeLogin", DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture));
		    UPlayerUtils.Save(pageId + RANDOM_INDEX, -2);
            UPlayerUtils.Save(pageId + "RandomAD", 0);
	    }

	    var count = UPlayerUtils.GetInt(pageId + "RandomAD", 0);
	    // Example: the first use of the day saves 1 and clears the index to -2 for a redraw; the
	    // second use saves 2 and sets the index to -1.
	    UPlayerUtils.Save(pageId + "RandomAD", ++count);
	    //大于2次了，不再重置免费
	    if (count >= maxTime/2)
	    {
		    Debug.LogError("本日免费升级次数已耗尽！！");
		    UPlayerUtils.Save(pageId + RANDOM_INDEX, -1);
		    return;
	    }

	    UPlayerUtils.Save(pageId + RANDOM_INDEX, -2);
    }

    public static void PlayADFailed(int pageId)
    {
        var count = UPlayerUtils.GetInt(pageId+FAIL_TIME, 0);
        UPlayerUtils.Save(pageId + FAIL_TIME, ++count);
        // The failure count has no date reset; every third failure counts as one use and the count
        // starts over at 0.
        if (count >= 3)
        {
            //如果失败3次，次数减1,并重置
            RefreshIndex(pageId);
             UPlayerUtils.Save(pageId + FAIL_TIME,0);
        }
    }
}
