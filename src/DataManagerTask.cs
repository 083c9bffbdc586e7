/*
 * Manages daily tasks kept in saved player ints. Slot keys "LASTTASKID" plus an index hold
 * randomly drawn task ids, and the finished-task count picks which slot is current. InitAllTask
 * first counts a finished current task, then checks for a new day; on a new day it clears progress
 * and draws fresh ids, and otherwise it draws only when slot 0 is empty. Progress is the
 * DataManager count for a task compared with the quantity for its level. Drawing is skipped until
 * the speak guide is over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

/// <summary>
/// 任务管理器
/// </summary>
public static class DataManagerTask {
    /// <summary>
    /// Number of slots checked by IsFinishAllTask and deleted by ClearTempStatus.
    /// </summary>
    public static int TaskNum = 3;
    private static List<UDataTaskConfig> list=null;

    private const string TaskTime = "TASKTIME";
    public const string DataFinishKey = "DATAFINISHKEY";           //用来判断今日任务完成情况
    public const string finishedTaskCount = "FINISHEDTASKCOUNT";    //完成任务的数量
    /// <summary>
    /// Slot keys are this prefix plus the slot index, e.g. "LASTTASKID0".
    /// </summary>
    public const string CurTaskID = "LASTTASKID";                   //现在任务的ID

    public static UDataTaskConfig[] Tasks {
        get {
            Init();
            // Returns a new array on each call.
            return list.ToArray();
        }
    }
    public static int getCount() {
        Init();
        return list.Count;
    }
    private static void Init() {
        if (list == null) {
            list = UDataManager.Find<UDataTaskConfig>();
        }
    }
    /// <summary>
    /// 初始化所有的任务
    /// </summary>
    public static void InitAllTask() {
        RefreshCurTask();
        // CanRefreshTask already saves the date and clears status on a new day, so ClearTempStatus
        // runs twice on that path.
        if (CanRefreshTask()) {
            ClearTempStatus();
            AssianAllTask();
            Debug.LogError("第二天刷新任务！");
        } else {
            // Draws only when slot 0 has never been set or was deleted by a clear.
            if (UPlayerUtils.GetInt(CurTaskID + 0, -1) == -1)
                AssianAllTask();
        }
    }
    /// <summary>
    /// 刷新获取的任务是否已经完成
    /// </summary>
    private static void RefreshCurTask() {
        if (isFinish(GetCurTaskID())) {
            AddFinishedTaskCount();
        }
    }

    private static void AssianTask() {
        if (!DataManagerSpeak.IsGuideOver) {
            return;
        }
        // Random.Range with ints excludes the upper bound, so ids run from Task_start to
        // Task_start + count - 1. The result is saved under the bare CurTaskID key, not a slot
        // key.
        int id = UnityEngine.Random.Range((int)ItemIDCustom.Task_start, ((int)ItemIDCustom.Task_start+getCount()));
        UPlayerUtils.Save(CurTaskID, id);
    }
    private static void AssianAllTask() {
        if (!DataManagerSpeak.IsGuideOver) {
            Debug.Log("引导尚未完成");
            return;
        }
        Init();
        // One slot per level, counted from the first row's quantity: "5,10,20" gives three slots.
        int taskLevel = list[0].quantity.Split(',').Length;
        Debug.Log("getcount: " + getCount());
        List<int> drawnIds = new List<int>(taskLevel);
        for (int i = 0; i < taskLevel; i++)
        {
            AddRandomId(drawnIds, i);
        }
    }
    /// <summary>
    /// 随机产生一个不重复的任务id
    /// </summary>
    private static void AddRandomId(List<int> drawnIds,int slot) {
        // Redraws recursively until it gets an id not already used; this needs at least as many
        // tasks as slots.
        int randomID = UnityEngine.Random.Range((int)ItemIDCustom.Task_start, ((int)ItemIDCustom.Task_start+getCount()));
        if (!drawnIds.Contains(randomID))
        {
            drawnIds.Add(randomID);
            UPlayerUtils.Save(CurTaskID + slot, randomID);
            // Slot 0 gets level 1, slot 1 gets level 2, and so on.
            DataManager.setLevel(randomID, slot + 1);
        }
        else {
            AddRandomId(drawnIds, slot);
        }
    }
    //获得当前的任务ID
    public static int GetCurTaskID()
    {
        // After two finished tasks this reads "LASTTASKID2"; it returns -1 when that slot is
        // unset.
        return UPlayerUtils.GetInt(CurTaskID + GetFinishedTaskCount(), -1);
    }

    public static UDataTaskConfig GetDataById(int id) {
        Init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].id == id)
                return list[i];
        }
        return null;
    }

    public static string GetTarget(this UDataTaskConfig data) {
        Init();
        UDataItem item = DataManagerItem.getDataByID(data.itemID);
        // Picks the text by the config's name; any other name returns an empty string. The item
        // lookup above runs for every name.
        if (data.name.Equals("收集")) {
            return "Collect<color=#cb3a3a> "+ GetGoalCount(data) + " </color><color=#cb3a3a>" + data.itemName+'s'+ "</color>";
        }
        else if (data.name.Equals("积分")) {
            return "达到<color=#cb3a3a>" + GetGoalCount(data) + item.name+'s'+"</color>";
        }
        else if (data.name.Equals("动作")) {
            return "跃过<color=#cb3a3a>" + GetGoalCount(data) + "</color>个<color=#cb3a3a>" + item.name + 's' + "</color>";
        }
        return "";
    }

    public static bool isFinish(int id) {
        // -1 marks an empty slot.
        if (id == -1)
            return false;
        if (DataManager.getCount(id) >= GetGoalCount(id) )
            return true;
        return false;
    }
    public static bool isFinish(this UDataTaskConfig task)
    {
        if (task == null)
            return false;
        if (DataManager.getCount(task) >= GetGoalCount(task))
            return true;
        return false;
    }

    public static bool isFinishCurTask() {
        UDataTaskConfig data = GetCurTask();
        if (data == null)
            return false;
        return isFinish(data);
    }

    public static bool IsFinishAllTask() {
        for (int i = 0; i < TaskNum; i++) {
            // An unset slot reads as -1 and counts as not finished.
            if (!isFinish(UPlayerUtils.GetInt(CurTaskID + i, -1))) return false;
        }
        return true;
    }

    public static bool IsFinishTodayTask() {
        return UPlayerUtils.GetInt(DataFinishKey, 0)==1;
    }
    
    public static int GetTargetID()
    {
        if (GetCurTask() != null&& !isFinishCurTask()) {
            return GetCurTask().itemID;
        }
        return -1;
    }
    
    public static void AddTarget() {
        int taskID = GetCurTaskID();
        if (taskID != -1)
            DataManager.addCount(taskID,1);
        // The achievement is recorded even when there is no current task and taskID is -1.
        DataManagerAchivement.RecordAchieve(taskID, 1);
    }

    public static int GetRewards(this UDataTaskConfig data,int curLevel) {
        string[] number = data.reward.Split(',');
        // curLevel is 1-based: level 2 of reward "10,20,30" gives 20.
        return int.Parse(number[curLevel - 1]);
    }
    public static int GetRewards(this UDataTaskConfig data) {
        string[] number = data.reward.Split(',');
        return int.Parse(number[DataManager.getLevel(data)-1]);
    }
    public static int GetGoalCount(int id) {
        return GetGoalCount(GetDataById(id));
    }
    public static int GetGoalCount(this UDataTaskConfig data) {
        string[] number = data.quantity.Split(',');
        // The level stored in DataManager is 1-based and picks the entry from the quantity list.
        return int.Parse(number[DataManager.getLevel(data) - 1]);
    }
    /// <summary>
    /// 清除临时记录状态
    /// </summary>
    public static void ClearTempStatus() {
        Init();
        // Resets, for each task, the count of its item, its level and its own count.
        for (int i = 0; i < list.Count; i++) {
            DataManager.setCount(list[i].itemID, 0);
            DataManager.setLevel(list[i].id, 1);
            DataManager.setCount(list[i].id, 0);
        }
        UPlayerUtils.Save(finishedTaskCount, 0);
        // Deletes the slot keys, so the slots are filled again.
        for (int i = 0; i < TaskNum; i++) UPlayerUtils.DeleteKey(CurTaskID + i);
        UPlayerUtils.Save(DataFinishKey, 0);
    }

    public static void SetToadyTaskFinish() {
        UPlayerUtils.Save(DataFinishKey, 1);
    }

    public static bool CanRefreshTask() {
        int nowDay = DateTime.Now.DayOfYear;
        int nowYear = DateTime.Now.Year;
        // A refresh happens when either the day of year or the year differs from the saved value;
        // on first run the saved 0 always differs.
        if (nowDay != UPlayerUtils.GetInt(TaskTime, 0) ||nowYear!= UPlayerUtils.GetInt("TaskYear", 0))
        {
            UPlayerUtils.Save(TaskTime, nowDay);
            UPlayerUtils.Save("TaskYear", nowYear);
            ClearTempStatus();
            return true;
        }
        return false;
    }
    public static void AddFinishedTaskCount() {
        // Reads the count, adds one and saves it back.
        UPlayerUtils.Save(finishedTaskCount, UPlayerUtils.GetInt(finishedTaskCount, 0) + 1);
    }
    public static int GetFinishedTaskCount() {
        return UPlayerUtils.GetInt(finishedTaskCount, 0);
    }
    /// <summary>
    /// 获取当前的任务数据
    /// </summary>
    public static UDataTaskConfig GetCurTask() {
        int id = GetCurTaskID();
        if (id != -1)
            return GetDataById(id);
        return null;
    }
    /// <summary>
    /// 获的当前任务的等级
    /// </summary>
    public static int GetCurTaskLevel()
    {
        Init();
        int taskLevel = list[0].quantity.Split(',').Length;
        int count = GetFinishedTaskCount()+1;
        // Caps the level: with three levels, 0 finished gives 1 and 5 finished gives 3.
        return count > taskLevel ? taskLevel : count;
    }
    public static int GetCurTaskLevel(this UDataTaskConfig data) {
        // Converts the stored 1-based level to a 0-based one.
        return DataManager.getLevel(data) - 1;
    }
}
