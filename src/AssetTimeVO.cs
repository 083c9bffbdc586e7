/*
 * Plain data record holding an id, group, key and float time.
 */
using UnityEngine;

/// <summary>
/// 资源下载的时间结构体
/// </summary>
public class AssetTimeVO
{

    public string id;
    public string group;
    public string key;
    public float time;

}
