/*
 * Keeps five home attributes, each with a value, a cap, a timestamp in whole seconds and a list of
 * listeners. Values and timestamps persist in player prefs, while caps live only in memory and
 * start at 0. SetAttr and AddAttr clamp the new value to 0..max, save it and notify live
 * listeners, dropping dead ones. GetTimeGap measures seconds since the stored time, which Load
 * sets to now when nothing is saved and SetTime updates.
 */
using Data;
using System;
using System.Collections.Generic;
using UnityEngine;

internal class HomeAttrDataVO
{
    public HomeAttr attr;
    public int value;
    public int max;
    /// <summary>
    /// Seconds since year 1 in local time, as produced by GetNowTime.
    /// </summary>
    public long time;

    private const string KEY_VALUE = "HomeAttrValue_";
    private const string KEY_TIME = "HomeAttrTime_";

    /// <summary>
    /// Handlers are called on each change of this attribute. Null ones, and ones that report they
    /// are no longer listening, are removed during notification.
    /// </summary>
    public List<IHomeAttrHandler> callbackList = new List<IHomeAttrHandler>();

    public void Save()
    {
        UPlayerUtils.Save(KEY_VALUE + (int)attr, value);
        // The time is saved as a string because the prefs wrapper's int form cannot hold a long.
        UPlayerUtils.Save(KEY_TIME + (int)attr, time.ToString());
    }
    public void Load()
    {
        value = UPlayerUtils.GetInt(KEY_VALUE + (int)attr, 0);
        string timeStr = UPlayerUtils.GetString(KEY_TIME + (int)attr, "");
        // With no saved time the load moment becomes the start time, so the first GetTimeGap is
        // near zero.
        if (string.IsNullOrEmpty(timeStr)) time = DataManagerHome.GetNowTime();
        else time = long.Parse(timeStr);
    }

    public override string ToString()
    {
        return "attr:" + attr + " value:" + value + " time:" + time;
    }
}

public class DataManagerHome
{
    public static bool IsLog = false;


    public const int ATTR_COUT = 5;

    private const string KEY_VALUE = "HomeAttrValue_";
    private const string KEY_TIME = "HomeAttrTime_";

    private static HomeAttrDataVO[] dataList;


    public static void Log()
    {
        Init();
        for (int i = 0; i < dataList.Length; i++)
        {
            Debug.Log("家园：" + dataList[i].ToString());
        }
    }

    private static void Init()
    {
        if (dataList != null) return;


        // Builds one entry per enum value 0..4 and uses the enum's int as the array index, so
        // HomeAttr values must stay in that range.
        dataList = new HomeAttrDataVO[ATTR_COUT];
        for (int i = 0; i < dataList.Length; i++)
        {
            HomeAttrDataVO vo = new HomeAttrDataVO();
            vo.attr = (HomeAttr)i;
            vo.Load();
            dataList[i] = vo;
        }
    }

    private static HomeAttrDataVO GetDataVO(HomeAttr attr)
    {
        Init();
        return dataList[(int)attr];
    }

    public static void AddListening(HomeAttr attr, IHomeAttrHandler action)
    {
        GetDataVO(attr).callbackList.Add(action);
    }

    private static void CallListening(List<IHomeAttrHandler> callbackList, int val)
    {
        if (callbackList.Count == 0) return;

        // Iterates backwards so RemoveAt does not shift entries that are still to be visited.
        int i = callbackList.Count - 1;
        for (; i >= 0; i--)
        {
            IHomeAttrHandler action = callbackList[i];
            if (action == null || !action.IsHomeAttrListening())
            {
                callbackList.RemoveAt(i);
            }
            else action.HomeAttrHandler();
        }
    }


    public static void SetAttrMax(HomeAttr attr, int maxVal)
    {
        // The cap is not saved, so it has to be set again each session before values are changed.
        // While it is 0, any set or add clamps the value to 0.
        GetDataVO(attr).max = maxVal;
    }
    /// <summary>
    /// 获取属性的最大值
    /// </summary>
    /// <param name="attr"></param>
    /// <returns></returns>
    public static int GetAttrMax(HomeAttr attr)
    {
        return GetDataVO(attr).max;
    }

    public static bool IsAttrMax(HomeAttr attr)
    {
        HomeAttrDataVO data = GetDataVO(attr);
        return data.max <= data.value;
    }

    /// <summary>
    /// 根据HomeAttr的类型，获取其值
    /// </summary>
    /// <param name="attr"></param>
    /// <returns></returns>
    public static int GetAttr(HomeAttr attr)
    {
        return GetDataVO(attr).value;
    }

    private static void SetAttr(HomeAttr attr, int val, bool isSet)
    {
        HomeAttrDataVO data = GetDataVO(attr);
        // Set replaces the value and add offsets it, and both are clamped. With max 100 and value
        // 90, AddAttr(+20) gives 100 and AddAttr(-200) gives 0.
        data.value = Mathf.Clamp(isSet ? val : data.value + val, 0, data.max);
        data.Save();
        if (IsLog) Debug.Log("家园 设置：" + data.ToString());

        CallListening(data.callbackList, data.value);
    }

    public static void SetAttr(HomeAttr attr, int val)
    {
        SetAttr(attr, val, true);
    }

    public static void AddAttr(HomeAttr attr, int val)
    {
        SetAttr(attr, val, false);
    }

    public static int GetTimeGap(HomeAttr attr)
    {
        HomeAttrDataVO data = GetDataVO(attr);
        long elapsed = GetNowTime() - data.time;
        // Caps the gap at int.MaxValue. If the clock has moved back, the result is negative.
        return elapsed > int.MaxValue ? int.MaxValue : ((int)elapsed);
    }

    public static void SetTime(HomeAttr attr)
    {
        // Changes only the in-memory time; it is written to prefs with the next SetAttr or AddAttr
        // on this attribute.
        GetDataVO(attr).time = GetNowTime();
    }

    internal static long GetNowTime()
    {
        return DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
    }
}
