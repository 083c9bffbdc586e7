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
        foreach (var t in new[] { typeof(ConfirmUI), typeof(PauseUI),
            typeof(GPCommentUI), typeof(PushUI), typeof(VideoRoleUI), typeof(TaskPanelUI_pause) })
            EngineHost.RegisterPrefab(t.Name, t, typeof(Popup));
        EngineHost.RegisterPrefab("EvaluateComplaintUI", go =>   // five stars; its own open/close triggers too
        {
            var ui = go.GetComponent<EvaluateComplaintUI>();
            ui.brightStar = new UnityEngine.UI.Image[5];
            for (int i = 0; i < 5; i++) ui.brightStar[i] = Obj("Star" + i, go, typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
        }, typeof(EvaluateComplaintUI), typeof(Popup), typeof(Animator));
        EngineHost.RegisterPrefab("LevelBuilderUI", go =>     // a level is a UILevelItem; a step shows its locked sprite
        {
            var ui = go.GetComponent<LevelBuilderUI>();
            Template(ui.levelItemObj, typeof(UILevelItem));
            foreach (var step in ui.levelStepItemLst)
            {
                var sprite = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
                sprite.name = "LevelBuilderUI_10";
                step.gameObject.AddComponent<UnityEngine.UI.Image>().sprite = sprite;
            }
        }, typeof(LevelBuilderUI));
        EngineHost.RegisterPrefab("RoleUI", RoleUIPrefab, typeof(RoleUI));
        EngineHost.RegisterPrefab("RewardConfirmUI", go => Template(go.GetComponent<RewardConfirmUI>().rewardPrefab, typeof(RewardItem)),
            typeof(RewardConfirmUI), typeof(Popup), typeof(Canvas));     // a reward is a RewardItem; its particles sort above its canvas
        EngineHost.RegisterPrefab("RankShowUI", go =>     // a page of rows
        {
            var ui = go.GetComponent<RankShowUI>();
            for (int i = ui.showItems.Count; i < ui.rankPageCount; i++)
            {
                var row = Filled("showItems" + i, go, typeof(UIRankItem));
                row.transform.SetSiblingIndex(ui.showItems[i - 1].transform.GetSiblingIndex() + 1);
                ui.showItems.Add(row.GetComponent<UIRankItem>());
            }
        }, typeof(RankShowUI));
        EngineHost.RegisterPrefab("UIGuide", go =>        // a picture a guide, the callers' 0..11
        {
            var ui = go.GetComponent<UIGuide>();
            int n = ui.showObjs.Length;
            System.Array.Resize(ref ui.showObjs, 12);
            for (int i = n; i < 12; i++) ui.showObjs[i] = Obj("showObjs" + i, go);
        }, typeof(UIGuide));
        // A role's models (menu and run) are animated.
        for (int i = 1; i <= UDataManager.Find<UDataRole>().Count; i++)
        {
            EngineHost.RegisterPrefab("Player_" + i + "_UI", typeof(Animator));
            EngineHost.RegisterPrefab("Player_" + i, typeof(Animator));
        }
        EngineHost.RegisterPrefab("LotteryUI", typeof(LotteryUI), typeof(Popup), typeof(Animator));
        EngineHost.RegisterPrefab("FitnessUpgradeUI", go =>   // a banner for each item of a page (gym 2, park 3)
        {
            var ui = go.GetComponent<FitnessUpgradeUI>();
            var items = DataManagerFitness.FitnessList;
            ui.fitInfos = new FitUpInfo[items.Count];
            ui.banners = new FitnessUpgradeBanner[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                ui.fitInfos[i] = new FitUpInfo { pageId = items[i].sceneIndex, items = new[] { items[i].id } };
                ui.banners[i] = (FitnessUpgradeBanner)Carry(Obj("Banner" + i, go), typeof(FitnessUpgradeBanner));
            }
            LockTexts(ui.lockPanel);
        }, typeof(FitnessUpgradeUI), typeof(Animator));
        EngineHost.RegisterPrefab("ModelShow", go =>          // the gym's decorations (fitness types 6..11), six levels each; the chest box
        {
            var ui = go.GetComponent<ModelShow>();
            ui.decoraInfos = new ModelTypeInfo[6];
            for (int i = 0; i < 6; i++)
                ui.decoraInfos[i] = new ModelTypeInfo { type = 6 + i, gameObj = Filled("Decoration" + (6 + i), Obj("Holder" + (6 + i), go), typeof(VertTween)), levelTex = new Texture[6], pos = new Vector3[6] };
            var box = (IosADBox)Carry(ui.ADBox, typeof(IosADBox));   // the chest a run brought: its tap (OnClickVideo) offers a video
            UnityEditor.Events.UnityEventTools.AddPersistentListener(box.clickAction, box.OnClickVideo);
        }, typeof(ModelShow));
        EngineHost.RegisterPrefab("PetUI", go =>   // one appear effect (its delay and life) per pet group of three: five groups
        {
            var ui = go.GetComponent<PetUI>();
            for (int i = ui.petEffectLst.Count; i < 5; i++) ui.petEffectLst.Add(Obj("petEffect" + i, go));
            for (int i = ui.petEffectDelayTimeLst.Count; i < 5; i++) ui.petEffectDelayTimeLst.Add(0);
            for (int i = ui.etEffectDestoryTimeLst.Count; i < 5; i++) ui.etEffectDestoryTimeLst.Add(0);
        }, typeof(PetUI));
        EngineHost.RegisterPrefab("LotteryBonusPanelUI", go =>   // one reward slot, six in the six-draw: each an item (icon, count) and a glow
        {
            var ui = go.GetComponent<LotteryBonusPanelUI>();
            RewardSlot(Obj("item", ui.lotteryOnce, typeof(CanvasGroup)));
            for (int i = 0; i < 6; i++) RewardSlot(Obj("slot" + i, ui.lotterySix, typeof(CanvasGroup)));
            ui.sixItemVec = new Vector3[6];
        }, typeof(LotteryBonusPanelUI), typeof(Popup), typeof(Animator));
        EngineHost.RegisterPrefab("AchivementUI", go =>       // four chests along the slider, at its quarter marks
        {
            var ui = go.GetComponent<AchivementUI>();
            Template(ui.achiveItemPrefab, typeof(AcheivementItem));
            var chest = (PointItem)Template(ui.pointPrefab, typeof(PointItem));
            Carry(chest.closePara, typeof(UnityEngine.UI.Image));
            Carry(chest.closePara, typeof(UnityEngine.UI.Button));
            ui.markPos = new[] { 0.25f, 0.5f, 0.75f, 1f };
            ui.pointSlider.handleRect = (RectTransform)Obj("Handle", ui.pointSlider.gameObject).transform;
        }, typeof(AchivementUI), typeof(Popup), typeof(Canvas));
        EngineHost.RegisterPrefab("DriverUI", go =>           // one model turn delay a mount; the feed rows in the order of the level texts
        {
            var delays = go.GetComponent<DriverUI>().delayDotweenAnimTime;
            delays.Clear();
            foreach (var m in UDataManager.Find<UDataMountConfig>()) delays.Add(0.5f);
            var kinds = new[] { AddAttrType.Life, AddAttrType.Defense, AddAttrType.Attack };
            for (int i = 0; i < kinds.Length; i++) go.GetComponent<DriverUI>().driverFeedItemLst[i].addType = kinds[i];
        }, typeof(DriverUI));
        foreach (var n in new[] { "coinParticle", "diamondParticle" }) EngineHost.RegisterPrefab(n, typeof(ParticleSystem), typeof(Renderer));
        EngineHost.RegisterPrefab("DriveGiftUI", go =>        // the gift's five mount models, each with its effect; their animation cycles the effects
        {
            var ui = go.GetComponent<DriveGiftUI>();
            ui.modelLst.Clear();
            for (int i = 0; i < 5; i++) ui.modelLst.Add(Obj("Model" + i, go));
            foreach (var model in ui.modelLst) Obj("Effect", model).tag = "Partice";
        }, typeof(DriveGiftUI), typeof(DriveGiftEffect));
        EngineHost.RegisterPrefab("ShopUI", go =>       // three goods a page; a page dot is an Image, a good a ShopItem
        {
            var ui = go.GetComponent<ShopUI>();
            ui.itemNum = 3;
            Template(ui.potObj, typeof(UnityEngine.UI.Image));
            Template(ui.storeItemObj, typeof(ShopItem));
            Obj("SlidePage", go, typeof(SlideShopPage));      // the pages' swipe area
        }, typeof(ShopUI), typeof(Popup));
        EngineHost.RegisterPrefab("TaskPanelUI", go => Template(go.GetComponent<TaskPanelUI>().taskItemPrefab, typeof(TaskItem)),   // a row is a TaskItem
            typeof(TaskPanelUI), typeof(Popup), typeof(Animator), typeof(Canvas));
        EngineHost.RegisterPrefab("BoxVideoUI", go => go.GetComponent<BoxVideoUI>().rewardIds = new[] { 4, 2, 1 },   // shards, coins, diamonds
            typeof(BoxVideoUI), typeof(Popup));
        EngineHost.RegisterPrefab("DriverPrefab", typeof(DriverModelController));     // the run's mount: its model goes under it
        EngineHost.RegisterPrefab(LoadingUI.c_name, typeof(LoadingUI));
        EngineHost.RegisterPrefab("UIGameResult", typeof(UIGameResult), typeof(ResulrBottomBtn), typeof(EvaluationUI));   // the page's bottom buttons and its rating prompt
        EngineHost.RegisterPrefab("WarWingUI", go =>   // one wing model a wing id from 9001, its mesh (with an animator) two levels down
        {
            var ui = go.GetComponent<WarWingUI>();
            ui.wingObjLst = new System.Collections.Generic.List<GameObject>();
            for (int i = 0; i < UDataManager.Find<UDataWingsConfig>().Count; i++)
                ui.wingObjLst.Add(Obj("Wing_" + (i + 1), Obj("Body", Obj("Wing_" + (i + 1) + "_UI", go)), typeof(Animator)).transform.parent.parent.gameObject);
        }, typeof(WarWingUI));
        EngineHost.RegisterPrefab("GameRunUI", go =>   // the HUD's digit numbers
        {
            var hud = go.GetComponent<GameRunUI>().m_normalUI;
            Digits(hud.scoreNum, hud.coinNum, hud.taskItemNum, hud.taskItemTotalNum);
        }, typeof(GameRunUI));
    }

    // RoleUI's task button breathes, its new-role tip starts hidden, its bubble asks for a rating; its pages are the gym (2, scene item 301) and the park (3, scene item 302).
    static void RoleUIPrefab(GameObject go)
    {
        var ui = go.GetComponent<RoleUI>();
        ui.taskBtn.AddComponent<BreathBtn>();
        ui.EvaluteBubble.AddComponent<BubbleEvaluateUI>();
        ui.newRoleTip.SetActive(false);
        Digits(ui.scoreMultiplyNum);
        ui.isTom = true;        // this build is the bear's gym: its build button opens FitnessUpgradeUI
        ui.buyConfig.transform.SetParent(ui.buyBtn.transform, false);           // the price shows and hides with its button
        ui.videoTipText.transform.SetParent(ui.videoRoleBtn.transform, false);
        Carry(ui.coinTrans.gameObject, typeof(DG.Tweening.DOTweenAnimation));   // the coin counter bounces as a workout's coins land
        ui.evolveUIs = new EvolveBaseUI[2];
        for (int i = 0; i < 2; i++)
        {
            var page = Filled("EvolveSportUI" + (i + 2), go, typeof(EvolveSportUI)).GetComponent<EvolveSportUI>();
            page.pageId = i + 2;
            page.sceneId = 301 + i;
            page.fitnessPos = new PosInfo[5];     // the workout spots: the gym's 0..2, the park's 3 and 4
            for (int j = 0; j < 5; j++) page.fitnessPos[j] = new PosInfo();
            page.pocket.AddComponent<Animator>();     // the coin pocket hides by its animation
            page.flyCoin.AddComponent<UnityEngine.UI.Image>();     // a workout's coins fly to the pocket
            Carry(page.flyCoin, typeof(FlyCoin2DManager));
            page.flyCoin.SetActive(false);
            page.remainTimeText.transform.SetParent(Obj("RemainTime", page.gameObject).transform, false);   // the countdown shows and hides with its box
            LockTexts(page.lockPanel);
            page.gameObject.SetActive(false);
            ui.evolveUIs[i] = page;
        }
    }

    // A lock's message a locked scene from 302: the park's first.
    static void LockTexts(LockPanel panel) => panel.texts[0] = "Complete the last building to unlock.";

    static void RewardSlot(GameObject slot)
    {
        var item = Obj("item", slot);
        Obj("Image", item, typeof(UnityEngine.UI.Image));
        Obj("Text", item, typeof(UnityEngine.UI.Text));
        Obj("fangsheguang", slot);
    }

    // A digit-sprite number copies one Image prefab a character.
    static void Digits(params HowinImageNum[] nums)
    {
        foreach (var num in nums) num.imagePrefab = Resources.Load<UnityEngine.UI.Image>("UIPrefabs/NumImage").gameObject;
    }

    // A template object of a prefab gets the component its copies are asked for.
    static Component Carry(GameObject template, Type t)
    {
        var c = template.AddComponent(t);
        EngineHost.Fill(c);
        return c;
    }

    // A row template: out of the panel into a prefab asset of its own (in no screen), that the panel copies.
    static Component Template(GameObject blank, Type t) => Carry(EngineHost.Asset(blank), t);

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
        Obj("FX_libaocaidai_02", Obj("TreasureBox", null, typeof(UnityEngine.UI.Image), typeof(Animator)), typeof(ParticleSystem));
    }

    // The run: the player (runner, flower power-up, skills, ships with its model containers), the managers,
    // the camera, the game's UIInterface and the UI scene with the fade's root and the tip root.
    static void Game()
    {
        var player = Filled("Player", null, typeof(PlayerControl), typeof(SkillControl), typeof(AutoHealthy));
        player.tag = "Player";
        var ships = Filled("Ships", Obj("Body", player), typeof(Healthy), typeof(ShipsControl));
        ships.GetComponent<ShipsControl>().healthy = ships.GetComponent<Healthy>();
        var managers = Obj("Managers", null, typeof(GameControl), typeof(GroundManager), typeof(LevelModelManager), typeof(AssetManager),
            typeof(QualityManager), typeof(TutorialManager));
        managers.GetComponent<LevelModelManager>().allowMount = true;     // the run's levels are ridden on the chosen mount
        Obj("PlebManager", managers, typeof(PlebManager));
        // Coins of the gold lines turn into the daily task's item and into a chest (id 120), each line with its defaults.
        Obj("GoldLineManager", managers, typeof(GoldLineManager)).GetComponent<GoldLineManager>().lineData = new[] {
            new GoldLineVO { type = ReplaceType.每日任务, dataList = new[] { new ReplaceVO() } },
            new GoldLineVO { type = ReplaceType.宝箱, pickupID = 120, dataList = new[] { new ReplaceVO() } } };
        var over = Obj("NormalOver", managers, typeof(NormalOver));
        Filled("Win", over, typeof(NormalOverItem)).GetComponent<NormalOverItem>().overType = NormalOverType.胜利;
        Filled("Fail", over, typeof(NormalOverItem)).GetComponent<NormalOverItem>().overType = NormalOverType.失败;
        Filled("Main Camera", null, typeof(Camera), typeof(CameraFollow)).tag = "MainCamera";
        Obj("GameInterfaceForUI", null, typeof(GameInterfaceForUI));
        var canvas = Obj("Canvas", Obj("UIScene", null), typeof(Canvas));
        Obj("_CameraFade", canvas);
        Obj("_TipRoot", canvas);
        Filled("HitMonsterUI", canvas, typeof(HitMonsterUI));
    }
}
