// The game's start (scene 0): creates the managers read through X.instance, kept across scenes, registers the
// SDK callback, loads the menu scene (1) and opens the cover (MainUI).
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour
{
    public const int MenuScene = 1;

    void Awake()
    {
        if (LTUIInterface.instance != null)     // started already: scene 0 loaded again
        {
            enabled = false;
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        GMGSDK.GMGSDK.SetCallback(new InterfaceForGMG());
        Keep<LTUIInterface>("LTUIInterface", null);
        Keep<UPanelManager>("UIRoot", null);
        Keep<PromotionManager>("PromotionManager", null);
        Keep<PushControl>("PushControl", null);
        Keep<TimeClass>("TimeClass", null);
        Keep<SDKSupport>("SDKSupport", s => s.images = new Sprite[0]);
        Keep<LocalRankManager>("LocalRankManager", SetRank);
        Keep<UIRoleSoundManager>("UIRoleSoundManager", SetRoleSounds);
        Keep<UICameraListener>("UICamera", c =>
        {
            c.camera = c.gameObject.AddComponent<Camera>();
            c.uiAudioListener = c.gameObject.AddComponent<AudioListener>();
        });
        Keep<FlyEquipManager>("FlyEquipManager", null);
        Keep<PartnerManager>("PartnerManager", null);
        Keep<WeaponManager>("WeaponManager", null);
        Keep<DemoSceneManager>("DemoSceneManager", null);
        Models(ItemIDCustom.Role1, "Players/Prefab/PlayerPrefab", "Players/Model/{0}");
        Models(ItemIDCustom.Role_UI, "", "Players/Model/UI/{0}");
        Models(ItemIDCustom.Wing, "", "Wings/{0}");
        Models(ItemIDCustom.Pet, "Pets/Prefab/PetPrefab", "Pets/Model/Pet_{0}");
        Models(ItemIDCustom.Mount, "Driver/DriverPrefab", "Driver/Driver_{0}");
        Models(ItemIDCustom.Fitness, "", "Fitness/{0}");
    }

    IEnumerator Start()
    {
        yield return SceneManager.LoadSceneAsync(MenuScene);
        MainUI.Show();
        Destroy(gameObject);
    }

    // A kept object carrying T, its inspector values set before its Awake runs.
    static T Keep<T>(string name, Action<T> setup) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        if (setup != null) setup(c);
        DontDestroyOnLoad(go);
        go.SetActive(true);
        return c;
    }

    // One model series (GameModelHelper keeps its own by m_itemIDStart): models load from Resources.
    static void Models(ItemIDCustom start, string prefab, string model)
    {
        GameModelHelper.getDictionary().Remove(start);     // a helper left by an earlier start is gone with its scene
        Keep<GameModelHelper>("GameModelHelper_" + start, h =>
        {
            h.m_itemIDStart = start;
            h.m_loadType = TypeLoad.Intelligent;
            h.prefabPathName = prefab;
            h.modelPath = model;
            h.defaultModelPath = "";
            h.assetBundleFileName = "";
            h.m_giftFileName = "";
        });
    }

    // The leaderboard's made-up rivals: a names file, twelve head icons and one score stage.
    static void SetRank(LocalRankManager r)
    {
        r.lanuageConfig = new System.Collections.Generic.List<NameLanguageConfig> { new NameLanguageConfig { FileName = "Rank/Names", selectPer = 100 } };
        r.frontNamArry = new System.Collections.Generic.List<string>();
        r.iconArray = new System.Collections.Generic.List<string>();
        for (int i = 1; i <= 12; i++) r.iconArray.Add("head" + i.ToString("00"));     // as LocalRankManager names its default: head01
        r.npcConfigs = new[] { new RankNpcConfig() };
    }

    // Each role's voice lines, by the sound names of the sound table ("speak" + order gives speak1..speak5).
    static void SetRoleSounds(UIRoleSoundManager m)
    {
        var roles = UDataManager.Find<UDataRole>();
        m.roleSounds = new RoleSound[roles.Count];
        for (int i = 0; i < roles.Count; i++)
            m.roleSounds[i] = new RoleSound { roleId = roles[i].id, enterSound = "解锁新角色", bitDownSound = "死亡", touchSound = "角色语音", idleSound = "speak", specIdleSound = "speak" };
        m.fitSounds = new FitnessSound[0];
    }
}
