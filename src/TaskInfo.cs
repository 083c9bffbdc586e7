using System;
using UnityEngine;
using Data;

/// <summary>
/// 设定任务物品模型
/// </summary>
[System.Serializable]
public class TaskInfo
{
    /// <summary>
    /// 任务ID
    /// </summary>
    [HowinInspectorLabel("任务物品ID")]
    public int taskId;
    /// <summary>
    /// UI prefab shown for the task item with this id.
    /// </summary>
    [HowinInspectorLabel("UI预制体")]
    public GameObject taskItemPrefab;
}
