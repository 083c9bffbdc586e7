/*
 * Keeps one PlebControl per NPC id in plebList, creating each from the Plebs/Pleb<id> resource
 * either ahead of time with an asynchronous load or on demand with a synchronous one. The same
 * instance is then shown and hidden rather than destroyed. Every frame the manager finishes
 * pending loads and tests live NPCs against the player, paying a touched NPC's pickList out to the
 * run score and game data. HitItem offers a pickup at a position to the first nearby NPC that
 * accepts its spawn id.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs an NPC id with its pending Resources.LoadAsync request.
/// </summary>
public class PlebAsyncVO
{
    public int id;
    public ResourceRequest request;
}

//用于管理 NPC, 比如预加载, 缓存等
public class PlebManager : MonoBehaviour
{
    private static PlebManager instance;

    /// <summary>
    /// Found lazily by the scene path Managers/PlebManager and cached; it stays null when no such
    /// object exists, because nothing here creates a manager.
    /// </summary>
    public static PlebManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject managerObj = GameObject.Find("Managers/PlebManager");
                if (managerObj != null)
                {
                    instance = managerObj.GetComponent<PlebManager>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Indexed by NPC id; slots stay null until that NPC is instantiated, and CheckPlebCound pads
    /// the list with nulls to reach an id.
    /// </summary>
    public List<PlebControl> plebList = new List<PlebControl>();

    private List<PlebAsyncVO> preloadList = new List<PlebAsyncVO>();

    [DortanorInspectorLabel("是否显示调用LOG")]
    public bool isShowLog = false;


    /// <summary>
    /// Loads finish before the contact test, so an NPC completed this frame is already listed,
    /// though inactive and therefore skipped.
    /// </summary>
    private void Update()
    {
        UpdatePlebLoad();
        UpdateHitPlayer();
    }

    /// <summary>
    /// Returns early if the NPC already exists or a load for that id is pending, so repeated calls
    /// start only one request.
    /// </summary>
    public void PreloadPleb(int plebId)
    {
        if (plebId < plebList.Count && plebList[plebId] != null) return;
        for(int i = 0; i < preloadList.Count; i++)
        {
            if (preloadList[i].id == plebId) return;
        }
        PlebAsyncVO newVO = new PlebAsyncVO();
        newVO.id = plebId;
        newVO.request = Resources.LoadAsync<GameObject>("Plebs/Pleb" + plebId);
        preloadList.Add(newVO);
    }

    private void UpdatePlebLoad()
    {
        if (preloadList.Count == 0) return;
        // Walks backwards so RemoveAt does not shift entries still to be visited.
        for(int i = preloadList.Count - 1; i >= 0; i--)
        {
            PlebAsyncVO vo = preloadList[i];
            if (vo.request.isDone)
            {
                int id = vo.id;
                CheckPlebCound(id);
                // An NPC built by ShowPleb while this load was pending is kept; the loaded asset
                // is then just dropped. A missing prefab builds nothing (ShowPleb reports it).
                if (plebList[id] == null && vo.request.asset != null)
                {
                    PlebControl pleb = GameObject.Instantiate(vo.request.asset as GameObject).GetComponent<PlebControl>();
                    pleb.plebId = id;
                    // Kept inactive until ShowPleb reactivates it.
                    pleb.gameObject.SetActive(false);
                    plebList[id] = pleb;
                }
                preloadList[i] = null;
                preloadList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// With 2 slots and id 5, four nulls are added, giving slots 0 to 5.
    /// </summary>
    private void CheckPlebCound(int plebId)
    {
        while (plebList.Count <= plebId)
        {
            plebList.Add(null);
        }
    }

    /// <summary>
    /// A cached instance is reactivated. Otherwise the prefab is loaded synchronously and
    /// instantiated, keeping the prefab's own active state; a missing resource returns null.
    /// </summary>
    public PlebControl ShowPleb(int plebId)
    {
        if (isShowLog)
        {
            DortanorLog.Log("ShowPleb", plebId);
        }
        CheckPlebCound(plebId);
        if (plebList[plebId] == null)
        {
            DortanorLog.Error("222222222");
            GameObject prefab = Resources.Load<GameObject>("Plebs/Pleb" + plebId);
            if (prefab == null)
            {
                DortanorLog.Error(plebId, "找不到NPC", "Plebs/Pleb" + plebId);
                return null;
            }
            plebList[plebId] = GameObject.Instantiate(prefab).GetComponent<PlebControl>();
            plebList[plebId].plebId = plebId;
        }
        else
        {
            plebList[plebId].gameObject.SetActive(true);
        }
        return plebList[plebId];
    }
    /// <summary>
    /// 返回预先生成的对象，前提是必须预先生成
    /// </summary>
    /// <param name="plebId"></param>
    /// <returns></returns>
    public PlebControl GetPleb(int plebId)
    {
        CheckPleb(plebId);
        return plebList[plebId];
    }

    public bool HasPleb(int plebId)
    {
        // Checks the range before indexing, so any int may be passed.
        return plebId >= 0 && plebList.Count > plebId && plebList[plebId] != null;
    }

    /// <summary>
    /// Deactivation keeps the instance cached for ShowPleb; outside play mode the object is
    /// destroyed immediately instead.
    /// </summary>
    public void HidePleb(int plebId)
    {
        if (isShowLog)
        {
            DortanorLog.Log("HidePleb", plebId);
        }
        CheckPleb(plebId);
        plebList[plebId].gameObject.SetActive(false);
        if (!Application.isPlaying)
        {
            DestroyImmediate(plebList[plebId].gameObject);
        }
    }

    public void HideAllPleb()
    {
        for (int i = 0; i < plebList.Count; i++)
        {
            if (plebList[i] != null && plebList[i].gameObject.activeSelf)
            {
                plebList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Logs the first failing condition (negative, past the end, empty slot); it neither throws nor
    /// returns a result.
    /// </summary>
    private void CheckPleb(int plebId)
    {
        if (plebId < 0)
        {
            DortanorLog.Error(plebId, "NPCid 必须大于等于0");
            return;
        }
        if (plebId >= plebList.Count)
        {
            DortanorLog.Error(plebId, "NPC 超出长度");
            return;
        }
        if (plebList[plebId] == null)
        {
            DortanorLog.Error(plebId, "NPC 不能为空");
            return;
        }
    }

    /// <summary>
    /// Only the first visible, not knocked-back NPC within 2 units that accepts spawnID gets the
    /// item, and true tells the caller it was taken. The z test rejects distant NPCs before the
    /// distance is computed; any NPC within 2 units already passes it.
    /// </summary>
    public bool HitItem(Vector3 itemVec, int spawnID, PickupData[] pickupDataList)
    {
        //在每一个加强道具点, 计算自身可碰撞的道具, 然后把该道具吃掉
        for (int i = 0; i < plebList.Count; i++)
        {
            if (plebList[i] != null && plebList[i].gameObject.activeSelf && !plebList[i].IsDeath)
            {
                Vector3 pos = plebList[i].transform.position;

                //情况一: 两者的z坐标都差不多, 且距离足够近
                if (Mathf.Abs(pos.z - itemVec.z) < 8 && Vector3.Distance(itemVec, pos) < 2)
                {
                    if (plebList[i].CheckHitSpawn(spawnID, pickupDataList))
                    {
                        plebList[i].AddPickupData(spawnID, pickupDataList);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// At most one NPC is handled per frame because of the break. HitPlayer knocks the NPC back or
    /// hides it, so the same NPC is not paid twice until it is shown again.
    /// </summary>
    private void UpdateHitPlayer()
    {
        Vector3 playerPos = PlayerControl.Instance.trans.position;
        for (int i = 0; i < plebList.Count; i++)
        {
            if (plebList[i] != null && plebList[i].gameObject.activeSelf && !plebList[i].IsDeath)
            {
                Vector3 pos = plebList[i].transform.position;
                if (Vector3.Distance(playerPos, pos) < 2)
                {
                    plebList[i].HitPlayer();
                    // The tally is copied first because InitPickList clears and reseeds this same
                    // dictionary; reading pickList afterwards would pay only the NPC's own items.
                    Dictionary<PickUpType, int> pickListTemp = new Dictionary<PickUpType, int>();
                    DictionaryCopy(pickListTemp, plebList[i].pickList);
                    plebList[i].InitPickList();
                    foreach (PickUpType key in pickListTemp.Keys)
                    {
                        // PickUpType.积分 goes to the run score scaled by the player's multiple, so
                        // 5 with multiple 2 adds 10; other types are added to game data under the
                        // type's int value.
                        if (key == PickUpType.积分)
                        {
                            DynamicData.RunScore += pickListTemp[key] * PlayerControl.Instance.GetRunScoreMultiple();
                        }
                        else
                            UGameDataManager.addVal(GameData.PickUp_Id, (int)key, pickListTemp[key]);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Add throws on a key already in target, so target must start empty.
    /// </summary>
    private void DictionaryCopy<TKey, TValue>(Dictionary<TKey, TValue> target, Dictionary<TKey, TValue> source)
    {
        List<TKey> keyList = new List<TKey>(source.Keys);
        for(int i = 0; i < keyList.Count; i++)
        {
            target.Add(keyList[i], source[keyList[i]]);
        }
    }
}
