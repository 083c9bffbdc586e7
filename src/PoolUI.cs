/*
 * Keeps a pool of hidden copies per prefab under holder objects beneath this panel and hands them
 * out by prefab name. _Awake maps each Target's prefab name to its index and makes its holder.
 * After preSpawnDelaytime, Update fills each Target up to preSpawnNum, a few copies per frame.
 * SetSpawn reuses a hidden copy via Target.SetFindHideObj, or plainly instantiates objects that
 * have no pool. SetRecycleOrDestroy hides pooled copies, which are tagged by PoolSpawnSign, and
 * destroys all other objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PoolUI : UPanelBase<PoolUI>
{
    public static string c_name = "PoolUI";

    /// <summary>是否过场景不销毁</summary>
    public bool isDontDestroyOnLoad = true;
    /// <summary>
    /// 将多少个实体化个数丢在几帧里
    /// </summary>
    public int preSpawnNumWithFrame = 3;

    /// <summary>
    /// One pool: its prefab, its pre-spawn count, its holder and every copy made, each copy kept in
    /// a fixed slot.
    /// </summary>
    [System.Serializable]
    public class Target
    {
        /// <summary>
        /// 对象
        /// </summary>
        public GameObject Obj;
        /// <summary>
        /// 预实体化多少个
        /// </summary>
        public int preSpawnNum;
        /// <summary>
        /// 保存的父节点
        /// </summary>
        internal Transform spawnParentTF;

        /// <summary>
        /// 用来实例对象的
        /// </summary>
        internal List<GameObject> spawnObjs = new List<GameObject>();
        /// <summary>
        /// Next index to search; it is kept between calls so searches resume after the last copy
        /// handed out.
        /// </summary>
        private int curI;
        private int startI;

        /// <summary>
        /// 创建新的对象添加在列表里，并隐藏保存
        /// </summary>
        public void SetAddObj(bool isRTF)
        {
            // The PoolSpawnSign lets SetRecycleOrDestroy return the copy to its holder; the name
            // gets the list index, e.g. the fourth copy of "Coin" becomes "Coin(Clone)3".
            GameObject _addNewObj = Instantiate(Obj);
            _addNewObj.AddComponent<PoolSpawnSign>().spawnParentTF = spawnParentTF;
            _addNewObj.name += spawnObjs.Count;
            _addNewObj.transform.SetParent(spawnParentTF, !isRTF);
            _addNewObj.SetActive(false);
            spawnObjs.Add(_addNewObj);
        }
        /// <summary>
        /// 修复缺失对象
        /// </summary>
        private GameObject SetFixMissObj(int SpawnObjsI, bool isRTF)
        {
            GameObject _addNewObj = Instantiate(Obj);
            _addNewObj.AddComponent<PoolSpawnSign>().spawnParentTF = spawnParentTF;
            _addNewObj.name += SpawnObjsI;
            _addNewObj.transform.SetParent(spawnParentTF, !isRTF);
            _addNewObj.SetActive(false);
            spawnObjs[SpawnObjsI] = _addNewObj;
            return spawnObjs[SpawnObjsI];
        }
        /// <summary>
        /// 逻辑1，
        /// 启用，从对像里抓取个未被实例化的对象
        /// 并设置坐标及保存的父物体
        /// 及是否启用
        /// </summary>
        public GameObject SetSpawn(Vector3 pos,
            Quaternion rot,
            Transform parentTF,
            bool isRTF,
            bool isAutoShow)
        {
            // The position is set under the current parent; for RectTransform pools the SetParent
            // below keeps local values, so that local position carries over into parentTF.
            Transform _trans = SetFindHideObj(isRTF).transform;
            _trans.position = pos;
            _trans.localPosition = _trans.localPosition.ResetZAxis();
            _trans.rotation = rot;
            if (parentTF == null)
            {
                if (_trans.parent != spawnParentTF)
                {
                    _trans.SetParent(spawnParentTF, !isRTF);
                }
            }
            else
            {
                _trans.SetParent(parentTF, !isRTF);
            }
            // With isAutoShow false the copy stays hidden, so a later search can hand it out again
            // unless the caller shows it.
            if (isAutoShow) _trans.gameObject.SetActive(true);

            return _trans.gameObject;
        }

        /// <summary>
        /// Scans from curI to the end, then wraps from 0 up to startI. Copies hidden themselves
        /// count as free; one shown under an inactive parent is still in use. A destroyed entry is
        /// rebuilt and returned. If every copy is in use, the list grows by one and curI restarts
        /// at 0.
        /// </summary>
        private GameObject SetFindHideObj(bool isRTF)
        {
            // Example with four copies and curI 2: indices 2 and 3 are tried, then 0 and 1; taking
            // index 3 leaves curI at 4, so the next call skips the first pass and scans 0 to 3.
            startI = curI;
            for (; curI < spawnObjs.Count; curI++)
            {
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeSelf)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
            }
            curI = 0;
            for (; curI < startI; curI++)
            {
                // After SetHideAll prunes destroyed entries, startI can exceed the list length, so
                // this pass stops at the end of the list.
                if (curI >= spawnObjs.Count) break;
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeSelf)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
            }
            //都没有找到空对象则增加一个
            SetAddObj(isRTF);
            curI = 0;
            return spawnObjs[spawnObjs.Count - 1];
        }
    }

    /// <summary>
    /// 保存的对象们
    /// </summary>
    public Target[] targets;

    private Transform myTF;
    /// <summary>
    /// Picks the holder type and, inverted, the worldPositionStays argument of every SetParent the
    /// pool makes.
    /// </summary>
    private bool isRectTransform;

    public float preSpawnDelaytime;
    private int curPreSpawnNumWithFrame;
    private int curPreSpawnTargetsI;
    private bool isPreSpawn;

    /// <summary>
    /// Pooled only if some Target's prefab has the same name; otherwise each spawn is a fresh
    /// instance.
    /// </summary>
    public GameObject tapJoyObj;
    public GameObject coinObj;

    public Camera uiCamera;

    public override void _Awake()
    {
        base._Awake();

        uiCamera = UICameraListener.Instance.gameObject.GetComponent<Camera>();
        
        myTF = transform;
        if (isDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
        if (GetComponent<RectTransform>() != null)
        {
            isRectTransform = true;
        }
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i].Obj != null)
            {
                // Keyed by prefab name: a repeated name makes Add throw, and a Target without Obj
                // gets no entry and no holder.
                targetDic.Add(targets[i].Obj.name, i);
                if (isRectTransform)
                {
                    targets[i].spawnParentTF = (new GameObject(targets[i].Obj.name)).AddComponent<RectTransform>().transform;
                }
                else
                {
                    targets[i].spawnParentTF = (new GameObject(targets[i].Obj.name)).transform;
                }
                targets[i].spawnParentTF.SetParent(myTF, !isRectTransform);
            }
        }
    }
    void Start()
    {
        StartCoroutine(StartPreSpawn(preSpawnDelaytime));
    }
    IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (curPreSpawnTargetsI < targets.Length)
        {
            isPreSpawn = true;
        }
    }
    void Update()
    {
        if (isPreSpawn)
        {
            // Each step either adds one copy or moves on to the next Target, and moving on uses up
            // a step. With preSpawnNumWithFrame 3 and a Target needing 4, the first frame adds 3;
            // the next frame adds 1, moves on, and spends its last step on the following Target.
            for (curPreSpawnNumWithFrame = 0; curPreSpawnNumWithFrame < preSpawnNumWithFrame; curPreSpawnNumWithFrame++)
            {
                if (targets[curPreSpawnTargetsI].spawnObjs.Count < targets[curPreSpawnTargetsI].preSpawnNum)
                {
                    targets[curPreSpawnTargetsI].SetAddObj(isRectTransform);
                }
                else
                {
                    curPreSpawnTargetsI++;
                    if (curPreSpawnTargetsI < targets.Length)
                    {
                    }
                    else
                    {
                        isPreSpawn = false;
                        return;
                    }
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (!LTUIInterface.instance.mInf.IsGameRunState())
            {
                TapJoy();
            }
        }
    }

    public void TapJoy()
    {
        Vector3 pos;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                pos = uiCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
                SetSpawn(tapJoyObj, pos, Quaternion.identity);
            }
        }
        else
        {
            pos = uiCamera.ScreenToWorldPoint(Input.mousePosition);
            SetSpawn(tapJoyObj, pos, Quaternion.identity);
        }
    }

    public void SetSpawnCoin(Vector3 pos, Quaternion rot)
    {
        SetSpawn(coinObj, pos, rot);
    }

    /// <summary>
    /// 自动寻找是否有这个对象，未找到就自动实例化
    /// </summary>
    Dictionary<string, int> targetDic = new Dictionary<string, int>();
    /// <summary>
    /// Lookup is by obj.name only, so any object named like a pooled prefab gets a copy of that
    /// Target's prefab, not of obj itself.
    /// </summary>
    public GameObject SetSpawn(GameObject obj,
        Vector3 pos,
        Quaternion rot,
        Transform parentTF = null,
        bool isAutoShow = true)
    {
        int targetIndex;
        if (targetDic.TryGetValue(obj.name, out targetIndex))
        {
            return targets[targetIndex].SetSpawn(pos, rot, parentTF, isRectTransform, isAutoShow);
        }
        else
        {
            // Unpooled objects get no PoolSpawnSign, so SetRecycleOrDestroy destroys them; with
            // isAutoShow false, the copy of an active obj is hidden only after Instantiate has
            // woken it.
            GameObject _spawnObj = Instantiate(obj, pos, rot);
            if (parentTF != null) _spawnObj.transform.SetParent(parentTF, !isRectTransform);
            if (!isAutoShow) _spawnObj.SetActive(false);
            return _spawnObj;
        }
    }
    public void SetHideAll()
    {
        // Hides every live copy without moving it back to its holder and removes destroyed
        // entries; j steps back because RemoveAt shifts the next entry into slot j.
        for (int i = 0; i < targets.Length; i++)
        {
            for (int j = 0; j < targets[i].spawnObjs.Count; j++)
            {
                if (targets[i].spawnObjs[j] != null)
                {
                    if (targets[i].spawnObjs[j].activeSelf)
                        targets[i].spawnObjs[j].SetActive(false);
                }
                else
                {
                    targets[i].spawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }
    /// <summary>
    /// 回收或销毁
    /// </summary>
    public static void SetRecycleOrDestroy(GameObject obj)
    {
        // A returned copy goes back under its holder and is hidden, which frees it for
        // SetFindHideObj; the parent setter keeps world position.
        var sign = obj.GetComponent<PoolSpawnSign>();
        if (sign != null)
        {
            if (obj.transform.parent != sign.spawnParentTF)
                obj.transform.parent = sign.spawnParentTF;
            obj.SetActive(false);
        }
        else
            Destroy(obj);
    }
}
/// <summary>
/// Restores the scale read on wake each time the copy is disabled, so scale changes made while it
/// was shown do not carry into its next use.
/// </summary>
public class PoolSpawnSign : MonoBehaviour
{
    public Transform spawnParentTF;
    private Vector3 localScale;

    private void Awake()
    {
        localScale = transform.localScale;
    }
    private void OnDisable()
    {
        transform.localScale = localScale;
    }
}
