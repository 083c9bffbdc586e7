using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts every test as a first launch of the player would: a fresh engine, an empty save file, the player's scenes.
static class Boot
{
    public static void Fresh(string saveFile = null)
    {
        DG.Tweening.DOTween.KillAll();
        // The guide's progress is cached for a session in statics that a new launch starts without.
        typeof(DataManagerSpeak).GetField("isGuideOver", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(DataManagerSpeak).GetField("lastStep", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 1);
        PushUI.resurrectionTimes = 1;     // and the revive price's counts
        PushUI.freeResCount = 0;
        EngineHost.Reset(saveFile ?? Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N") + ".json"));
    }

    // Boots scene 0 (the game's own start) and runs the frames a player would before typing; a save file given is
    // the one an earlier launch left.
    public static void Start(int frames = 120, string saveFile = null)
    {
        Fresh(saveFile);
        Scenes.Register();
        EngineHost.Boot();
        EngineHost.Frames(frames);
    }

    // The role screen, as a player reaches it from the cover.
    public static void ToRoleUI(string saveFile = null)
    {
        Start(120, saveFile);
        Click<MainUI>("OnStartGameClick");
        EngineHost.Frames(30);
    }

    // From RoleUI to the level that gives a mount's food, as a player gets there: the mount screen, a feed row short
    // of its food (0 grass: stage 2, 1 fish: stage 1), the lack-of-food panel's way to the level (the map and its detail).
    public static void ToFoodLevel(int row)
    {
        foreach (var m in DataManagerMount.getDataByCondition(x => true)) DataManager.setCount(m, 1);     // all owned (the mount gift): the screen opens on the first
        Click<RoleUI>("OnClickMountBtn");
        UDataMountConfig mount = DriverUI.Instance.curMountData;
        DataManager.setCount(mount.hpFood, 0);
        DataManager.setCount(mount.defFood, 0);
        DriverUI.Instance.driverFeedItemLst[row].OnClickFeedBtn();
        Click<DriverLackFoodUI>("MoveToLevel");
    }

    public static bool Open(Component panel) { return panel != null && panel.gameObject.activeInHierarchy; }

    // What the player's `click Class Method [arg]` does: the method on the active object carrying Class, then a frame.
    public static void Click<T>(string method, params object[] args) where T : Component
    {
        T target = Object.FindObjectOfType<T>();
        Assert.True(target != null, typeof(T).Name + " is not active");
        typeof(T).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Invoke(target, args);
        EngineHost.Frame();
    }
}
