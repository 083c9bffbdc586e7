/*
 * Keeps one model registry per item category, mapping item IDs to model prefabs, and builds scene
 * objects from those models on request. Awake adds each helper to the static m_dicHelper under its
 * m_itemIDStart, so other code can find the helper for a category. Shortly after Start, initCount
 * sets how many models the category has, and m_loadType picks a load path: Resources plus already
 * cached asset bundles, or a download of every missing bundle. Download stores the model taken
 * from a bundle and reports the item ID to the static s_callback listeners. loadModle checks
 * HasModel, reloads the Resources models, and wraps an instance of the model in m_prefab according
 * to a type string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using USDKUtils;

public class GameModelHelper : MonoBehaviour
{
    /// <summary>
    /// 默认路径
    /// </summary>
    public string prefabPathName;

    /// <summary>
    /// 模型路径
    /// </summary>
    public string modelPath;
    /// <summary>
    /// Format string that getDefaultModelPath fills with the same 1-based index as the bundle name.
    /// </summary>
    public string defaultModelPath;
    public string assetBundleFileName;
    /// <summary>
    /// Category of this helper; its integer value is the first item ID of the range, subtracted to
    /// get indices and added to turn loop counters into IDs.
    /// </summary>
    public ItemIDCustom m_itemIDStart;

    /// <summary>
    /// 加载类
    /// </summary>
    private WWW m_assetFromWWW;

    /// <summary>
    /// 默认实例化预制件
    /// </summary>
    protected GameObject m_prefab;
    /// <summary>
    /// Loaded from m_giftFileName in InitModels1 only when nothing is assigned here; loadModelGift
    /// instantiates the first non-null one it finds across all helpers.
    /// </summary>
    public GameObject m_giftprefab;

    public string m_stringSpine = null;


    /// <summary>
    /// 多模型加载成功回调
    /// </summary>
    static CallBack_Void_I s_callback;

    /// <summary>
    /// 数量
    /// </summary>
    private int m_count = 0;
    /// <summary>
    /// Resources path of the gift prefab; an empty value skips the gift load.
    /// </summary>
    public string m_giftFileName;

    /// <summary>
    /// Reset to 0 at each DownloadAllAsset1 run and raised once per missing item it tries to
    /// download.
    /// </summary>
    private int m_loadCount = 0;
    /// <summary>
    /// Only Intelligent and Manually start a load from invoke_start; any other value loads nothing
    /// automatically.
    /// </summary>
    public TypeLoad m_loadType;



    #region public Method
    /// <summary>
    /// 获取预制件路径
    /// </summary>
    public string getPrefabPath()
    {
        return prefabPathName;
    }

    /// <summary>
    /// 获取文件路径
    /// </summary>
    public string getModelPath(int itemID)
    {
        switch (m_itemIDStart)
        {
            case ItemIDCustom.Role_UI:
                // Subtracting the start and adding one turns an item ID into a 1-based file index:
                // an itemID two past m_itemIDStart gives "Player_3_UI". Pet, Mount and Weapon below
                // use the bare index, and Fitness asks DataManagerFitness for the model name instead.
                return string.Format(modelPath, "Player_" + (itemID + 1 - (int)m_itemIDStart) + "_UI");
            // Role1 and Wing give the same "Player_N" name as Role_UI, without the "_UI" suffix.
            case ItemIDCustom.Role1:
                return string.Format(modelPath, "Player_" + (itemID + 1 - (int)m_itemIDStart));
            case ItemIDCustom.Wing:
                return string.Format(modelPath, "Player_" + (itemID + 1 - (int)m_itemIDStart));
            case ItemIDCustom.Pet:
                return string.Format(modelPath, (itemID + 1 - (int)m_itemIDStart));
            case ItemIDCustom.Mount:
                return string.Format(modelPath, (itemID + 1 - (int)m_itemIDStart));
            case ItemIDCustom.Fitness:
                // Fitness passes the absolute itemID, not an index.
                return string.Format(modelPath, DataManagerFitness.GetCurModelByID(itemID));
            case ItemIDCustom.Weapon:
                return string.Format(modelPath, (itemID + 1 - (int)m_itemIDStart));
            default:
                break;
        }

        // Any unlisted type gets null here. getModelFrontName splits this result, so it needs a
        // type that yields a path.
        return null;
    }



    /// <summary>
    /// 获取文件路径
    /// </summary>
    public string getDefaultModelPath(int itemID)
    {
        return string.Format(defaultModelPath, (itemID + 1 - (int)m_itemIDStart));
    }


    /// <summary>
    /// 工具
    /// </summary>
    public int getVersionByItemID(int itemID)
    {
        // Every item gets -1 here, and that value is the version passed to Caching and
        // LoadFromCacheOrDownload.
        return -1;
    }

    public void addVersionByItemID(int itemID)
    {
    }

    /// <summary>
    /// 获取数目
    /// </summary>
    public int getCount()
    {
        // m_count stays 0 until initCount runs in invoke_start, so any loop over getCount before
        // then does nothing.
        return m_count;
    }

    /// <summary>
    /// 模型名字
    /// </summary>
    public string getAssetBundleFileName(int itemID)
    {
        // With itemID = m_itemIDStart + 4, the index is 5.
        return string.Format(assetBundleFileName, (itemID + 1 - (int)m_itemIDStart));
    }

    /// <summary>
    /// 获取Model前缀 
    /// </summary>
    public string getModelFrontName(int itemID)
    {
        // The last '/'-separated part of the Resources path is the asset name looked up inside a
        // bundle: "Models/Player_3" gives "Player_3".
        string path = getModelPath(itemID);
        string[] parts = path.Split('/');
        return parts[parts.Length - 1];
    }

    public int getItemIDStart()
    {
        // A Role_UI helper reports Role1's start, so its dictionary keys and loops use the Role1
        // ID range while getModelPath still subtracts Role_UI.
        if (m_itemIDStart == ItemIDCustom.Role_UI)
        {
            return (int)ItemIDCustom.Role1;
        }
        return (int)m_itemIDStart;
    }


    /// <summary>
    ///  WWW加载进度
    /// </summary>
    public float ProgressWWW
    {
        get
        {
            // Reads 0 while no request exists or after it fails; otherwise it gives the WWW
            // progress from 0 to 1.
            if (m_assetFromWWW == null || !string.IsNullOrEmpty(m_assetFromWWW.error))
            {
                return 0;
            }

            return m_assetFromWWW.progress;
        }
    }

    public static void addListener(CallBack_Void_I callback)
    {
        // s_callback is static, so one listener receives item IDs from every helper, and only
        // after a successful Download.
        s_callback += callback;
    }
    public static void removeListener(CallBack_Void_I callback)
    {
        s_callback -= callback;
    }

    #endregion

    //加载物体需要的统一接口
    void initCount()
    {
        // Role1 and Role_UI both count UDataRole rows; Pet, Weapon and any other category fall to
        // the fixed 6.
        switch (m_itemIDStart)
        {
            case ItemIDCustom.Role1:
                m_count = UDataManager.Find<UDataRole>().Count;
                break;
            case ItemIDCustom.Role_UI:
                m_count = UDataManager.Find<UDataRole>().Count;
                break;
            case ItemIDCustom.Wing:
                m_count = UDataManager.Find<UDataWingsConfig>().Count;
                break;
            case ItemIDCustom.Mount:
                m_count = UDataManager.Find<UDataMountConfig>().Count;
                break;
            case ItemIDCustom.Fitness:
                m_count = UDataManager.Find<UDataFitnessConfig>().Count;
                break;
            default:
                m_count = 6;
                break;
        }
    }

    /// <summary>
    /// 自动加载管理器
    /// </summary>
    public void Start()
    {
        // Invoke calls by method name, so renaming invoke_start stops the automatic load without
        // an error.
        Invoke("invoke_start", 0.05f);
    }
    void invoke_start()
    {
        initCount();
        // Intelligent reads Resources and then only bundles already in the cache; Manually
        // downloads every missing bundle and then clears m_dicModel.
        switch (m_loadType)
        {
            case TypeLoad.Intelligent://智能加载
                InitModels();
                break;
            case TypeLoad.Manually://手动一次性管理
                DownloadAllAssetWithClear(true);
                break;
            default:
                break;
        }
    }

    public string getGiftFileName()
    {
        return m_giftFileName;
    }

    /// <summary>
    /// 动态加载资源是不能从Resource中加载的
    /// </summary>
    void initModelLocal()
    {
        m_dicModel.Clear();

        for (int i = 0; i < getCount(); i++)
        {
            GameObject modelObj;
            GameObject modelObjDefault;
            try
            {
                // Resources.Load returns null when the path has no GameObject; the null is still
                // stored, and HasModel then treats that item as missing.
                modelObj = Resources.Load<GameObject>(getModelPath(i + (int)m_itemIDStart));

                switch (m_itemIDStart)
                {
                    case ItemIDCustom.Weapon:
                        // One Weapon model serves three consecutive IDs, so the i-th model goes to
                        // key start + 3i, which is where HasModel rounds its lookups.
                        m_dicModel.Add(getItemIDStart() + i * 3, modelObj);
                        break;
                    default:
                        // m_dicModel was cleared above, so keys are unique within one pass.
                        m_dicModel.Add(getItemIDStart() + i, modelObj);
                        break;
                }

                // An empty defaultModelPath formats to an empty string and skips the default
                // model; a null format makes string.Format throw into the catch below.
                if (!string.IsNullOrEmpty(getDefaultModelPath(i + getItemIDStart())))
                {
                    modelObjDefault = Resources.Load<GameObject>(getDefaultModelPath(i + getItemIDStart()));
                    m_dicModelDefault.Add(getItemIDStart() + i, modelObjDefault);
                    HowinLog.Log(getDefaultModelPath(i + getItemIDStart()));
                }

            }
            catch (System.Exception)
            {
                // A failure on one item is logged and the loop goes on; anything already added for
                // that item stays.
                HowinLog.Error("加载 Verson " + m_itemIDStart + " model " + getModelPath(i + (int)m_itemIDStart));
            }
        }
    }

    /// <summary>
    /// 读模型缓存还是下载读缓存
    /// </summary>
    IEnumerator initModelCacheOrWWW()
    {
        // Never downloads: it reads only items not filled from Resources whose bundle is already
        // cached under the version from getVersionByItemID.
        int itemid;
        for (int i = 0; i < getCount(); i++)
        {
            itemid = getItemIDStart() + i;
            string FileName = getAssetBundleFileName(itemid);
            if (!HasModel(itemid) && Caching.IsVersionCached(FileName, getVersionByItemID(itemid)))
            {

                m_assetFromWWW = WWW.LoadFromCacheOrDownload(FileName, getVersionByItemID(itemid));
                // Yielding the WWW suspends the coroutine until the request finishes or fails.
                yield return m_assetFromWWW;
                if (string.IsNullOrEmpty(m_assetFromWWW.error))
                {
                    if (!m_dicModel.ContainsKey(itemid))
                    {
                        m_dicModel.Add(itemid, null);
                    }
                    // LoadAsset returns null when the bundle has no asset of that name, which
                    // leaves HasModel false for the item.
                    m_dicModel[itemid] = m_assetFromWWW.assetBundle.LoadAsset<GameObject>(getModelFrontName(itemid));
                    m_assetFromWWW.assetBundle.Unload(false);
                }
                else
                {
                    HowinLog.Error("LoadFromCache ------->" + FileName + " Error. " + m_assetFromWWW.error);
                }
            }
        }
    }

    /// <summary>
    /// Order: wrapper prefab, gift prefab, Resources models, then cached bundles, and unused assets
    /// are released only after all of them.
    /// </summary>
    IEnumerator InitModels1()
    {
        m_dicModel.Clear();
        if (!string.IsNullOrEmpty(getPrefabPath()))
            m_prefab = Resources.Load<GameObject>(getPrefabPath());

        if (!string.IsNullOrEmpty(getGiftFileName()) && m_giftprefab == null)
        {
            m_giftprefab = Resources.Load<GameObject>(getGiftFileName());
        }



        initModelLocal();

        // Yielding the nested iterator runs initModelCacheOrWWW to its end before the next line.
        yield return initModelCacheOrWWW();
        Resources.UnloadUnusedAssets();
    }

    public void InitModels()
    {
        // Stopping by name stops only coroutines started by the same name, so calling this again
        // drops a pass still running and starts over.
        base.StopCoroutine("InitModels1");
        base.StartCoroutine("InitModels1");
    }

    /// <summary>
    /// 要 加载少量物体的统一接口  只是礼物
    /// </summary>
    static public GameObject loadModelGift()
    {
        // Goes through helpers in dictionary order; each call makes a new instance, and it returns
        // null when no helper has a gift prefab.
        foreach (var item in m_dicHelper)
        {
            if (item.Value.m_giftprefab != null)
            {
                return GameObject.Instantiate(item.Value.m_giftprefab);
            }
        }
        return null;
    }

    public void DownloadAsset(int itemID)
    {
        base.StopCoroutine("Download");
        // The string form of StartCoroutine passes the single itemID argument; only Download
        // coroutines started by name are stopped first.
        base.StartCoroutine("Download", itemID);
    }
    public int getLoadCount()
    {
        return m_loadCount;
    }

    IEnumerator DownloadAllAsset1(bool isClear)
    {
        m_loadCount = 0;
        for (int i = 0; i < getCount(); i++)
        {
            // Items that already have a model are skipped and not counted.
            if (!HasModel(getItemIDStart() + i))
            {
                yield return Download(getItemIDStart() + i);
                // Download does not report failure, so the count rises after each attempt,
                // successful or not.
                m_loadCount++;
            }
        }
        // With isClear true the models are dropped from memory while the bundles stay in Unity's
        // cache, where initModelCacheOrWWW can find them later.
        if (isClear)
        {
            m_dicModel.Clear();
        }

    }
    public void DownloadAllAssetWithClear(bool isClear = false)
    {
        base.StopCoroutine("DownloadAllAsset1");
        base.StartCoroutine("DownloadAllAsset1", isClear);
    }
    ////////////////////////////////////////// 动态加载  /////////////////////////////////////////////////////
    public void Awake()
    {
        // Dictionary.Add throws for a second helper with the same m_itemIDStart; DontDestroyOnLoad
        // keeps the registered helper alive across scene loads.
        m_dicHelper.Add(m_itemIDStart, this);
        DontDestroyOnLoad(this);
    }

    //通过itemID获取对象
    public static GameModelHelper getGameModelHelperByItemIDStart(ItemIDCustom id)
    {
        // Returns null for a category with no registered helper.
        if (m_dicHelper.ContainsKey(id))
        {
            return m_dicHelper[id];
        }
        return null;
    }

    /// <summary>
    /// 下载模型
    /// </summary>
    IEnumerator Download(int itemID)
    {
        m_assetFromWWW = WWW.LoadFromCacheOrDownload(getAssetBundleFileName(itemID), getVersionByItemID(itemID));

        yield return m_assetFromWWW;

        // On success the model is stored even if LoadAsset found nothing, and the listeners are
        // still told.
        if (m_assetFromWWW != null && string.IsNullOrEmpty(m_assetFromWWW.error))
        {
            if (!m_dicModel.ContainsKey(itemID))
            {
                m_dicModel.Add(itemID, null);
            }
            m_dicModel[itemID] = m_assetFromWWW.assetBundle.LoadAsset<GameObject>(getModelFrontName(itemID));
            // The bundle is unloaded, keeping the model taken from it, so it can be loaded again.
            m_assetFromWWW.assetBundle.Unload(false);
            Resources.UnloadUnusedAssets();

            if (s_callback != null)
            {
                s_callback(itemID);
            }
        }
        else
        {
            if (UCommon.IsHaveInternet)
            {
                addVersionByItemID(itemID);
            }
            // The failure is logged with the WWW object itself, not its error text.
            HowinLog.Error("loadFormCache -----> " + getAssetBundleFileName(itemID) + " Error. " + m_assetFromWWW);
        }
    }

    /// <summary>
    /// 取消加载
    /// </summary>
    public void CancelDownLoadAsset()
    {
        // Disposes the current request first, then stops both named coroutines; a Download run
        // nested inside DownloadAllAsset1 ends with its parent.
        m_assetFromWWW.Dispose();
        base.StopCoroutine("Download");
        base.StopCoroutine("DownloadAllAsset1");
    }

    /// <summary>
    /// 是否加载完成
    /// </summary>
    public bool isAllLoaded()
    {
        // With getCount 0, before initCount runs, this returns true.
        for (int i = 0; i < getCount(); i++)
        {
            if ((HasModel(getItemIDStart() + i) == false))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 第二种方法， 需要DestroyObject
    /// </summary>
    protected Dictionary<int, GameObject> m_dicModel = new Dictionary<int, GameObject>();
    /// <summary>
    /// Filled by initModelLocal under the key getItemIDStart() + i.
    /// </summary>
    private Dictionary<int, GameObject> m_dicModelDefault = new Dictionary<int, GameObject>();

    /// <summary>
    /// 箱子开出物品使用
    /// </summary>
    static Dictionary<ItemIDCustom, GameModelHelper> m_dicHelper = new Dictionary<ItemIDCustom, GameModelHelper>();

    /// <summary>
    /// Returns the live static registry, not a copy, so a caller's change affects every lookup.
    /// </summary>
    public static Dictionary<ItemIDCustom, GameModelHelper> getDictionary()
    {
        return m_dicHelper;
    }
    //能加载出来了才返回true
    public bool HasModel(int itemID)
    {
        switch (m_itemIDStart)
        {
            case ItemIDCustom.Weapon:
                // Integer division rounds down to a multiple of three from the start: start + 7
                // becomes start + 6.
                itemID = (int)m_itemIDStart + (itemID - (int)m_itemIDStart) / 3 * 3;
                break;
            default:
                break;
        }
        return m_dicModel.ContainsKey(itemID) && m_dicModel[itemID] != null;
    }

    public ModelInfoItem loadModle(int itemID, bool isDefault, string modelType = null)
    {
        // Role_UI IDs stay as given; other categories take an ID below the start as relative, so 2
        // on a helper starting at S becomes S + 2.
        if (m_itemIDStart == ItemIDCustom.Role_UI)
        {
        }
        else if (itemID < (int)m_itemIDStart)
        {
            itemID += (int)m_itemIDStart;
        }
        ModelInfoItem model = new ModelInfoItem();
        GameObject go;
        // With no model the returned ModelInfoItem has every field null.
        if (HasModel(itemID))
        {
            // Each call reloads the Resources models into a cleared dictionary; an entry Resources
            // has no model for keeps the one a downloaded bundle gave it.
            Dictionary<int, GameObject> loaded = new Dictionary<int, GameObject>(m_dicModel);
            initModelLocal();
            foreach (var item in loaded)
                if (!HasModel(item.Key)) m_dicModel[item.Key] = item.Value;
            // modelType picks how the instance is assembled; the null default goes to the last
            // branch.
            switch (modelType)
            {
                case "role":
                    // The factory puts the model under a wrapper copy of m_prefab, gives it the
                    // wrapper's layer, and sends Init the 0-based index: start + 2 gives 2.
                    go = GameHelper.InstantiateObject(m_prefab, m_dicModel[itemID], () =>
                     {
                         GameObject modelGO = GameObject.Instantiate(m_dicModel[itemID]);
                         GameObject wrapperGO = GameObject.Instantiate(m_prefab);
                         modelGO.transform.parent = wrapperGO.transform;
                         HowinMonoUtil.SetLayer(modelGO, wrapperGO.layer);
                         modelGO.transform.localPosition = Vector3.zero;
                         modelGO.name = "PlayerModel";
                         wrapperGO.SendMessage("Init", itemID - (int)m_itemIDStart, SendMessageOptions.DontRequireReceiver);
                         return wrapperGO;
                     }, false);
                    model.modelObj = go;
                    break;
                case "fitness":
                    go = GameHelper.InstantiateObject(m_prefab, m_dicModel[itemID], () =>
                    {
                        GameObject modelGO = GameObject.Instantiate(m_dicModel[itemID]);
                        modelGO.transform.localPosition = Vector3.zero;
                        // The instance takes the item's name from DataManager, with no wrapper.
                        modelGO.name = DataManager.getDataByID(itemID).name;
                        return modelGO;
                    }, false);
                    // Init goes to whatever InstantiateObject returned, with the index counted
                    // from ItemIDCustom.Fitness.
                    go.SendMessage("Init", itemID - (int)ItemIDCustom.Fitness, SendMessageOptions.DontRequireReceiver);
                    model.modelObj = go;
                    break;
                case "pet":
                    go = GameHelper.InstantiateObject(m_prefab, m_dicModel[itemID], () =>
                     {
                         GameObject modelGO = GameObject.Instantiate(m_dicModel[itemID]);
                         GameObject wrapperGO = GameObject.Instantiate(m_prefab);
                         modelGO.transform.parent = wrapperGO.transform;
                         modelGO.transform.localPosition = Vector3.zero;
                         modelGO.name = "Pet";
                         return wrapperGO;
                     }, false);
                    // The index is counted from ItemIDCustom.Pet, whatever category this helper
                    // has.
                    go.SendMessage("Init", itemID - (int)ItemIDCustom.Pet, SendMessageOptions.DontRequireReceiver);
                    model.modelObj = go;
                    break;
                case "equipment":
                    // Rounds like HasModel, so three consecutive equipment IDs share one model.
                    int modelKey = (int)m_itemIDStart + (itemID - (int)m_itemIDStart) / 3 * 3;
                    GameObject entityModel = GameHelper.InstantiateObject(m_dicModel[modelKey]);
                    entityModel.name = "Model";
                    GameObject wrapper = null;
                    // Without a wrapper prefab the bare model instance is returned as modelObj.
                    if (m_prefab)
                    {
                        wrapper = GameHelper.InstantiateObject(m_prefab);
                        model.modelObj = wrapper;
                        entityModel.transform.parent = wrapper.transform;
                        entityModel.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        model.modelObj = entityModel;
                    }
                    break;
                case "Driver":
                    go = GameHelper.InstantiateObject(m_prefab, m_dicModel[itemID],
                        () =>
                        {
                            GameObject modelGO = GameObject.Instantiate(m_dicModel[itemID]);
                            GameObject wrapperGO = GameObject.Instantiate(m_prefab);
                            modelGO.transform.parent = wrapperGO.transform;
                            modelGO.transform.localPosition = Vector3.zero;
                            modelGO.name = "DriverModel";
                            wrapperGO.SendMessage("Init", itemID - (int)m_itemIDStart, SendMessageOptions.DontRequireReceiver);
                            return wrapperGO;
                        }, false);
                    model.modelObj = go;
                    break;
                default:
                    {
                        // Same assembly as "equipment" but with no rounding of itemID.
                        GameObject entityModel1 = GameHelper.InstantiateObject(m_dicModel[itemID]);
                        entityModel1.name = "Model";
                        GameObject wrapper1 = null;
                        if (m_prefab)
                        {
                            wrapper1 = GameHelper.InstantiateObject(m_prefab);
                            model.modelObj = wrapper1;
                            entityModel1.transform.parent = wrapper1.transform;
                            entityModel1.transform.localPosition = Vector3.zero;
                        }
                        else
                        {
                            model.modelObj = entityModel1;
                        }
                    }
                    break;
            }

        }
        return model;
    }

    //销毁对象
    public void DestroyObject(GameObject obj, int itemID, bool isUse)
    {
        if (isUse)
        {
            // The dictionary indexer throws KeyNotFoundException when itemID has no entry; with
            // isUse false the object is destroyed directly through Unity.
            GameHelper.DestroyObject(obj, m_dicModel[itemID]);
        }
        else
        {
            Destroy(obj);
        }
    }

    public ModelInfoItem loadModle(int itemID)
    {
        // Goes to loadModle with isDefault false and no modelType, so the default branch assembles
        // the object.
        return loadModle(itemID, false);
    }
}

/// <summary>
/// loadModle sets only modelObj; defaultObj and childObj stay null.
/// </summary>
public class ModelInfoItem
{
    public GameObject defaultObj = null;
    public GameObject modelObj = null;
    public GameObject childObj = null;
}

public class ModelGamePoor
{
    public GameObject obj;
    public int cachePoorNumber = 1;
}

public class ModelConfig
{
    public string decription;
    public int ItemID = 1200;
    public string modelName = "Drivers/Model/Driver_1";
    public int cachePoorNumber = 1;
}
