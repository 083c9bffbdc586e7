// The player's scenes: build index, name and the root objects each scene holds when loaded; and the panel
// prefabs whose placeholder needs more than its own class (a Popup beside it, a component on a child).
using System;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(0, "Start", () => new GameObject("GameStart", typeof(GameStart)));
        EngineHost.RegisterScene(1, "Menu", Menu);
        EngineHost.RegisterScene(2, "Game", Game);

        // Panels that open and close through the Popup beside them (AchivementUI, LotteryUI, ShopUI below too).
        foreach (var t in new[] { typeof(ConfirmUI), typeof(RewardConfirmUI), typeof(BoxVideoUI), typeof(PauseUI), typeof(EvaluateComplaintUI),
            typeof(GPCommentUI), typeof(PushUI), typeof(LotteryBonusPanelUI), typeof(VideoRoleUI), typeof(TaskPanelUI), typeof(TaskPanelUI_pause) })
            EngineHost.RegisterPrefab(t.Name, t, typeof(Popup));
        EngineHost.RegisterPrefab("RoleUI", RoleUIPrefab, typeof(RoleUI));
        // A role's models (menu and run) are animated.
        for (int i = 1; i <= UDataManager.Find<UDataRole>().Count; i++)
        {
            EngineHost.RegisterPrefab("Player_" + i + "_UI", typeof(Animator));
            EngineHost.RegisterPrefab("Player_" + i, typeof(Animator));
        }
        EngineHost.RegisterPrefab("LotteryUI", typeof(LotteryUI), typeof(Popup), typeof(Animator));
        EngineHost.RegisterPrefab("AchivementUI", go =>       // four chests along the slider, at its quarter marks
        {
            var ui = go.GetComponent<AchivementUI>();
            Carry(ui.achiveItemPrefab, typeof(AcheivementItem));
            var chest = (PointItem)Carry(ui.pointPrefab, typeof(PointItem));
            Carry(chest.closePara, typeof(UnityEngine.UI.Image));
            Carry(chest.closePara, typeof(UnityEngine.UI.Button));
            ui.markPos = new[] { 0.25f, 0.5f, 0.75f, 1f };
            ui.pointSlider.handleRect = (RectTransform)Obj("Handle", ui.pointSlider.gameObject).transform;
        }, typeof(AchivementUI), typeof(Popup));
        EngineHost.RegisterPrefab("ShopUI", go =>       // three goods a page; a page dot is an Image, a good a ShopItem
        {
            var ui = go.GetComponent<ShopUI>();
            ui.itemNum = 3;
            Carry(ui.potObj, typeof(UnityEngine.UI.Image));
            Carry(ui.storeItemObj, typeof(ShopItem));
        }, typeof(ShopUI), typeof(Popup));
    }

    // RoleUI's task button breathes; its pages are the gym (2, scene item 301) and the park (3, scene item 302).
    static void RoleUIPrefab(GameObject go)
    {
        var ui = go.GetComponent<RoleUI>();
        ui.taskBtn.AddComponent<BreathBtn>();
        ui.isTom = true;        // this build is the bear's gym: its build button opens FitnessUpgradeUI
        ui.evolveUIs = new EvolveBaseUI[2];
        for (int i = 0; i < 2; i++)
        {
            var page = Filled("EvolveSportUI" + (i + 2), go, typeof(EvolveSportUI)).GetComponent<EvolveSportUI>();
            page.pageId = i + 2;
            page.sceneId = 301 + i;
            page.gameObject.SetActive(false);
            ui.evolveUIs[i] = page;
        }
    }

    // A template object of a prefab gets the component its copies are asked for.
    static Component Carry(GameObject template, Type t)
    {
        var c = template.AddComponent(t);
        EngineHost.Fill(c);
        return c;
    }

    // An object under parent carrying these components, with their defaults (a scene object's lists start empty).
    static GameObject Obj(string name, GameObject parent, params Type[] types)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    // The same, the serialized fields filled with blanks (child objects for the references the code follows).
    static GameObject Filled(string name, GameObject parent, params Type[] types)
    {
        var go = Obj(name, parent, types);
        foreach (var t in types) EngineHost.Fill(go.GetComponent(t));
        return go;
    }

    // The menu: its start object (sound for the menu scene) with the model stage's camera, and the lottery's treasure box.
    static void Menu()
    {
        var start = Obj("Start", null, typeof(MenuControl));
        Filled("ModelCamera", start, typeof(Camera), typeof(ModelCamera));
        Obj("FX_libaocaidai_02", Obj("TreasureBox", null), typeof(ParticleSystem));
    }

    // The run: the player (runner, flower power-up, skills, ships with its model containers), the managers,
    // the camera, the game's UIInterface and the UI scene with the fade cover and the tip root.
    static void Game()
    {
        var player = Filled("Player", null, typeof(PlayerControl), typeof(SkillControl), typeof(AutoHealthy));
        player.tag = "Player";
        var ships = Filled("Ships", Obj("Body", player), typeof(Healthy), typeof(ShipsControl));
        ships.GetComponent<ShipsControl>().healthy = ships.GetComponent<Healthy>();
        var managers = Obj("Managers", null, typeof(GameControl), typeof(GroundManager), typeof(LevelModelManager), typeof(AssetManager),
            typeof(QualityManager), typeof(TutorialManager));
        Obj("PlebManager", managers, typeof(PlebManager));
        Obj("GoldLineManager", managers, typeof(GoldLineManager));
        var over = Obj("NormalOver", managers, typeof(NormalOver));
        Filled("Win", over, typeof(NormalOverItem)).GetComponent<NormalOverItem>().overType = NormalOverType.胜利;
        Filled("Fail", over, typeof(NormalOverItem)).GetComponent<NormalOverItem>().overType = NormalOverType.失败;
        Filled("Main Camera", null, typeof(Camera), typeof(CameraFollow)).tag = "MainCamera";
        Obj("GameInterfaceForUI", null, typeof(GameInterfaceForUI));
        var canvas = Obj("Canvas", Obj("UIScene", null), typeof(Canvas));
        Obj("_CameraFade", canvas).SetActive(false);
        Obj("_TipRoot", canvas);
        Filled("HitMonsterUI", canvas, typeof(HitMonsterUI));
    }
}
