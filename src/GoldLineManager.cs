/*
 * Decides when a normal pickup is replaced by a configured item, and reacts when pickups are
 * collected. GoldLineManager.CheckPickup offers each eligible pickup to the GoldLineVO entries in
 * order. Each entry counts calls, rolls a percentage and steps through its ReplaceVO stages, and
 * the first entry that fires supplies the replacement id. Awake binds the daily-task entry to the
 * current task target and reindexes goldItemData by id, which is what lets GetGoldItemRot look
 * rotations up directly. HitPickup routes a collected id to daily-task progress, the HP animation
 * and chest counting.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 旋转数据
/// </summary>
public class PickupRotVO
{
    public int Speed = 200;
    public Vector3 axis = Vector3.forward;
    public Quaternion rot = Quaternion.identity;

    public PickupRotVO(int Speed, Vector3 axis)
    {
        this.Speed = Speed;
        this.axis = axis;
    }
    
}

/// <summary>
/// 金色连线替换的数据
/// </summary>
[System.Serializable]
public class GoldLineVO
{
    [DortanorInspectorLabel("替换类型")]
    public ReplaceType type;
    [DortanorInspectorLabel("收集物ID")]
    public int pickupID;
    
    [Header("掉落数据")]
    public ReplaceVO[] dataList;

    private int index;
    private int count;

    public void Init()
    {
        index = 0;
        count = 0;
    }

    /// <summary>
    /// Returns pickupID when this entry fires, otherwise -1. Every call increments count, and the
    /// current stage passes once count reaches vo.count and Random.value*100 is at most vo.random.
    /// For example, with count 6 the fifth call fails and the sixth may pass. A failed roll does
    /// not reset count, so every later call rolls again. Once index passes the end of dataList, the
    /// entry always returns -1.
    /// </summary>
    public int CheckPickup()
    {
        if (pickupID <= 0 || dataList == null || index >= dataList.Length) return -1;
        //数据
        ReplaceVO vo = dataList[index];
        //检查金币数量
        if (vo.count > ++count || Random.value * 100 > vo.random) return -1;
        //检查掉落次数
        if (type == ReplaceType.宝箱)
        {
            // A chest is refused while one is already held or after five chest drops today, and
            // count is left as is, so the next call retries.
            if (DataManager.getCount((int)ItemIDCustom.Box) > 0)
            {
                return -1;
            }
            if (TodayBoxCount < 5)
            {
                TodayBoxCount++;
            }
            else
            {
                return -1;
            }
        }
        //可以掉落
        count = 0;
        //掉落次数
        if (vo.loop != 0)
        {
            // A positive loop is used up per drop and advances the stage at zero, e.g. loop 2
            // gives two drops. A negative loop keeps this stage forever, and loop 0 drops once.
            // Init resets only index and count, so decremented loop values persist on the
            // ReplaceVO.
            if (vo.loop > 0 && --vo.loop <= 0) index++;
        }
        else
        {
            index++;
        }

        return pickupID;
    }
    
    /// <summary>
    /// The key is built from the current date's short string, so the count starts from 0 on each
    /// new date.
    /// </summary>
    private int TodayBoxCount
    {
        get { return UPlayerUtils.GetInt(System.DateTime.Now.ToShortDateString() + "TodayBoxCount", 0); }
        set { UPlayerUtils.Save(System.DateTime.Now.ToShortDateString() + "TodayBoxCount", value); }
    }
}

/// <summary>
/// 替换掉落物
/// </summary>
[System.Serializable]
public class ReplaceVO
{
    /// <summary>
    /// Minimum number of counted CheckPickup calls before this stage may fire.
    /// </summary>
    [DortanorInspectorLabel("间隔")]
    public int count = 6;
    /// <summary>
    /// Percentage compared against Random.value times 100.
    /// </summary>
    [DortanorInspectorLabel("概率[0-100]")]
    public float random = 50;
    [DortanorInspectorLabel("次数(-1无限)")]
    public int loop = -1;
}

/// <summary>
/// 金币替换对象数据
/// </summary>
[System.Serializable]
public class GoldItemVO
{
    [DortanorInspectorLabel("ID")]
    public int id;
    [DortanorInspectorLabel("旋转")]
    public Quaternion rot;
}

/// <summary>
/// 金币
/// </summary>
public class GoldLineManager : MonoBehaviour
{

    private static GoldLineManager instance;

    [Header("金币替换数据")]
    public GoldLineVO[] lineData;

    [Header("替换对象坐标数据")]
    public GoldItemVO[] goldItemData;

    private GoldLineVO dataDailyTask;
    
    private bool mIsSkip = false;

    /// <summary>
    /// Lazily uses the object at Managers/GoldLineManager if it exists; otherwise it creates one
    /// under Managers. Awake also assigns instance.
    /// </summary>
    public static GoldLineManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = GameObject.Find("Managers/GoldLineManager");
                if (go == null)
                {
                    go = new GameObject("GoldLineManager");
                    go.transform.ResetLocal(GameObject.Find("Managers").transform);
                    instance = go.AddComponent<GoldLineManager>();
                }
                else
                {
                    instance = go.GetComponent<GoldLineManager>();
                }
            }
            return instance;
        }
    }

    public bool IsSkip
    {
        set { this.mIsSkip = value; }
    }

    private void Awake()
    {
        instance = this;
        //--------金币替换初始化---------
        if (lineData == null) lineData = new GoldLineVO[0];
        for (int i = 0; i < lineData.Length; i++)
        {
            GoldLineVO vo = lineData[i];
            switch (vo.type)
            { 
                //每日任务
                case ReplaceType.每日任务:
                    InitDailyTask(vo);
                    break;
            }
        }
        //--------配置数据初始化---------
        if (goldItemData != null && goldItemData.Length > 0)
        {
            int maxId = 0;
            for (int i = 0; i < goldItemData.Length; i++)
            {
                maxId = Mathf.Max(goldItemData[i].id, maxId);
            }

            // Rebuilt as an array indexed by id, e.g. ids 3 and 7 give length 8 with null slots
            // elsewhere. A later duplicate id overwrites an earlier one.
            GoldItemVO[] newData = new GoldItemVO[maxId + 1];

            for (int i = 0; i < goldItemData.Length; i++)
            {
                newData[goldItemData[i].id] = goldItemData[i];
            }

            goldItemData = newData;
        }
    }

    /// <summary>
    /// Ids of 2 or more, and every id while skipping is on, pass through unchanged. Otherwise
    /// entries are tried in array order, and the first positive result wins.
    /// </summary>
    public int CheckPickup(int defID)
    {
        if (mIsSkip) return defID;
        if (defID >= 2) return defID;
        //检查是否有掉落
        for (int i = 0; i < lineData.Length; i++)
        {
            int result = lineData[i].CheckPickup();
            if (result > 0) return result;
        }

        return defID;
    }

    /// <summary>
    /// Each handler filters the id itself, so every collected pickup is offered to all three.
    /// </summary>
    public void HitPickup(int id)
    {
        HitDailyTask(id);
        HitHp(id);
        HitBox(id);
    }

    //---------------会复活替代道具的判定

    private void HitHp(int id)
    {
        if(GameHelper.isGame) GameRunUI.Instance.m_normalUI.ShowAddHpAnim(id);
    }

    //---------------旋转的数据,避免利用unity控制计算

    private Quaternion defRot = Quaternion.identity;
    public Quaternion GetGoldItemRot(int id)
    {
        // Missing or out-of-range ids fall back to the identity rotation.
        if (goldItemData == null || id < 0 || id >= goldItemData.Length || goldItemData[id] == null) return defRot;
        return goldItemData[id].rot;
    }
    
    //---------------每日任务的判定

    private void InitDailyTask(GoldLineVO vo)
    {
        dataDailyTask = vo;
        // Outside a game, the inspector-configured pickupID is kept.
        if (GameHelper.isGame) vo.pickupID = DataManagerTask.GetTargetID();
    }

    private void HitDailyTask(int id)
    {
        if (!GameHelper.isGame) return;
        if (dataDailyTask == null || dataDailyTask.pickupID < 0 || id != dataDailyTask.pickupID) return;
        //命中
        DataManagerTask.AddTarget();
        GameRunUI.Instance.m_normalUI.ShowCollectAnim();
        //检查完成
        if (DataManagerTask.isFinishCurTask())
        {
            GameRunUI.Instance.ShowTaskFinish();
            // Setting -1 stops further task hits and also disables this entry's CheckPickup, which
            // requires pickupID above 0.
            dataDailyTask.pickupID = -1;

        }
    }

    private void HitBox(int id)
    {
        if (GameHelper.isGame && id == (int)ItemIDCustom.Box)
        {
            // The chest count added here is what CheckPickup reads through DataManager to block
            // further chest drops.
            DataManager.addCount(id, 1);
            if (GameRunUI.Instance)
            {
                GameRunUI.Instance.m_normalUI.ShowBoxItem();
            }
        }
    }
}
