/*
 * Drives the shop, task, video, pack, wing, level, guide, help and speech panels from a booted
 * menu, then checks panel state, labels and saved counts. Panels are reached through
 * UPanelBase<T>.Instance or a type's own instance field, and Boot.Open reports whether one is
 * shown. Paid purchases go through Sdk.BillingService; a test sets it to succeed only inside a try
 * block and resets it in finally, so later tests again see payments fail. Frames are advanced
 * after clicks that start animations, moves or scene loads, so positions and scenes have settled
 * before asserting.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Part 004-d: the shop, daily tasks, video and pack panels, wings, level items, guide and help, and the speech bubble.
public class MenuDTests
{


    /// <summary>
    /// Finds the shop row whose name label equals the configured name of good `id`. First throws
    /// when no row matches, so a missing good fails the test.
    /// </summary>
    static ShopItem Good(int id)
    {
        return UPanelBase<ShopUI>.Instance.shopGridParent.GetComponentsInChildren<ShopItem>()
            .First(i => i.goodInfoText.text == DataManagerShop.getDataByID(id).name);
    }


    [Fact]
    public void ShopListsEveryGoodWithItsPriceAndPagesStopAtTheEnds()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickStoreBtn");
        ShopUI shop = UPanelBase<ShopUI>.Instance;
        Assert.True(Boot.Open(shop));
        // A fresh save shows 100 diamonds, and there is one row for every configured good.
        Assert.Equal("100", shop.dimonCountText.text);
        Assert.Equal(DataManagerShop.getDataByCondition(s => true).Count, shop.shopGridParent.GetComponentsInChildren<ShopItem>().Length);
        Assert.Equal("$4.99", Good(5001).priceText.text);
        // Five right presses, 30 frames each, stop at -1600, so pages sit at 0, -800 and -1600 and
        // the grid stops at the last page; one left press returns to -800.
        for (int i = 0; i < 5; i++) { Boot.Click<ShopUI>("OnClickRightBtn"); EngineHost.Frames(30); }
        Assert.Equal(-1600f, shop.shopGridParent.localPosition.x, 1);
        Boot.Click<ShopUI>("OnClickLeftBtn");
        EngineHost.Frames(30);
        Assert.Equal(-800f, shop.shopGridParent.localPosition.x, 1);
        Boot.Click<ShopUI>("OnCloseBtnClick");
        EngineHost.Frames(30);
        Assert.False(Boot.Open(shop));
    }

    [Fact]
    public void AnUnpaidShopBuyGivesNothingAndAPaidVipBuyGivesDiamondsAndShowsOwned()
    {
        Boot.ToRoleUI();
        ShopUI.Show();
        EngineHost.Frame();
        Boot.Click<ShopItem>("OnStoreItemBtnClick");     // the first good: the VIP
        // Payments fail by default, so the first press leaves isVIP false and diamonds at 100.
        Assert.False(GameHelper.isVIP);
        Assert.Equal(100, DataManager.getCount(1));
        // With billing set to succeed, buying 5001 makes the player VIP, adds 100 diamonds,
        // updates the label and relabels the price Owned. The finally resets billing even if the
        // buy throws.
        Sdk.BillingService.TestSetResult(true);
        try { Good(5001).OnStoreItemBtnClick(); }
        finally { Sdk.BillingService.TestSetResult(false); }
        Assert.True(GameHelper.isVIP);
        Assert.Equal(200, DataManager.getCount(1));
        Assert.Equal("200", UPanelBase<ShopUI>.Instance.dimonCountText.text);
        Assert.Equal("Owned", Good(5001).priceText.text);
    }

    [Fact]
    public void DailyTasksShowThreeRowsAndOnceAllAreDoneTheRewardPaysCoinsOnce()
    {
        Boot.ToRoleUI();
        UPlayerUtils.Save("speak_system_level13004", 1);
        Boot.Click<RoleUI>("OnClickTaskBtn");
        Boot.Click<AchivementUI>("OnClickDailyTask");
        TaskPanelUI panel = TaskPanelUI.Instance;
        Assert.True(Boot.Open(panel));
        Assert.Equal(3, panel.tasks.GetComponentsInChildren<TaskItem>().Length);
        Assert.True(panel.collectBtn.activeSelf);
        Assert.False(panel.rewardBtn.activeSelf);
        // The three daily task ids are read back from LASTTASKID0 to LASTTASKID2, and each count
        // is raised by its goal. Init is then called again so the panel rebuilds from the new
        // counts.
        for (int i = 0; i < 3; i++)
        {
            UDataTaskConfig task = DataManagerTask.GetDataById(UPlayerUtils.GetInt("LASTTASKID" + i, -1));
            DataManager.addCount(task, DataManagerTask.GetGoalCount(task));
        }
        panel.Init();
        Assert.True(panel.rewardBtn.activeSelf);
        UDataTaskConfig last = DataManagerTask.GetDataById(UPlayerUtils.GetInt("LASTTASKID2", -1));
        // The reward goes to id 2 when rewardType is Coin and to id 1 otherwise. Only the third
        // task's reward is checked; a second Init shows finishImg with no reward button, so the
        // reward pays once.
        int id = last.rewardType == "Coin" ? 2 : 1, had = DataManager.getCount(id);
        Boot.Click<TaskPanelUI>("OnClickRewardBtn");
        Assert.Equal(had + last.GetRewards(), DataManager.getCount(id));
        panel.Init();
        Assert.False(panel.rewardBtn.activeSelf);
        Assert.True(panel.finishImg.activeSelf);
    }

    [Fact]
    public void TheRabbitIsWonByFiveWatchedVideos()
    {
        Boot.ToRoleUI();
        for (int i = 0; i < 5; i++) Boot.Click<RoleUI>("OnClickNextRole");
        // Role 1005 is not owned, so start asks first; after OK and 150 frames, VideoRoleUI is
        // showing.
        Boot.Click<RoleUI>("OnClickStartGameBtn");
        Boot.Click<TwiceConfirmUI>("OnClickOK");
        EngineHost.Frames(150);
        Assert.True(Boot.Open(UPanelBase<VideoRoleUI>.Instance));
        // Five watched videos reach the goal without granting the role and change the tip. A sixth
        // press grants 1005 and opens NewRoleUI.
        for (int i = 0; i < 5; i++) { Boot.Click<VideoRoleUI>("OnClickVideo"); EngineHost.Frames(2); }
        Assert.Equal(0, DataManager.getCount(1005));
        Assert.Equal("You can get me Now!", UPanelBase<VideoRoleUI>.Instance.tipText.text);
        Boot.Click<VideoRoleUI>("OnClickVideo");
        Assert.Equal(1, DataManager.getCount(1005));
        Assert.True(Boot.Open(UPanelBase<NewRoleUI>.Instance));
    }

    [Fact]
    public void TheBoxVideoPaysShardsCoinsAndDiamondsAndUsesABox()
    {
        Boot.ToRoleUI();
        // One box is put under id 120. The video pays 15 of id 4, leaves 8000 coins and 115
        // diamonds, and uses up the box, after which the panel closes.
        DataManager.addCount(120, 1);
        BoxVideoUI.Show();
        EngineHost.Frame();
        Assert.Equal("X5000", UPanelBase<BoxVideoUI>.Instance.countArry[1].text);
        Boot.Click<BoxVideoUI>("OnClickVideo");
        EngineHost.Frames(5);
        Assert.Equal(15, DataManager.getCount(4));
        Assert.Equal(8000, DataManager.getCount(2));
        Assert.Equal(115, DataManager.getCount(1));
        Assert.Equal(0, DataManager.getCount(120));
        Assert.False(Boot.Open(UPanelBase<BoxVideoUI>.Instance));
    }

    [Fact]
    public void HelpShowsTheUserIdAndCloses()
    {
        // Boot.Start stops at the main menu. The help panel shows the UID exactly as USDKUtils
        // reports it.
        Boot.Start();
        Boot.Click<MainUI>("OnSetHelpClick");
        Assert.True(Boot.Open(UPanelBase<UIHelp>.Instance));
        Assert.Equal(USDKUtils.UUser.UID, UPanelBase<UIHelp>.Instance.uidText.text);
        Boot.Click<UIHelp>("OnClose");
        Assert.False(Boot.Open(UPanelBase<UIHelp>.Instance));
    }

    [Fact]
    public void AGuideShowsOnlyItsPictureIgnoresTheBackKeyAndCallsBackOnClose()
    {
        Boot.ToRoleUI();
        bool closed = false;
        // Index 11 selects the picture, and only showObjs[11] is active. The back key leaves the
        // guide open; only its close button shuts it, and that runs the callback.
        UIGuide.Show(11, () => closed = true);
        EngineHost.Frame();
        Assert.Equal(new[] { UIGuide.instance.showObjs[11] }, UIGuide.instance.showObjs.Where(o => o.activeSelf));
        USingletonMono<UPanelManager>.Instance.OnBackKey();
        Assert.True(Boot.Open(UIGuide.instance));
        Boot.Click<UIGuide>("OnCloseBtn");
        Assert.True(closed);
        Assert.False(Boot.Open(UIGuide.instance));
    }

    [Fact]
    public void ASpeechLineShowsItsSpeakerAndTextAndTheLastTapSavesItHeard()
    {
        Boot.ToRoleUI();
        // A fresh hub opens with the speech panel showing Bear. Up to five taps step through the
        // lines; the last closes it and saves speak_system_level13002 as 1.
        UISpeak speak = UPanelBase<UISpeak>.Instance;
        Assert.True(Boot.Open(speak));
        Assert.Equal("Bear", speak.roleNameText.text);
        for (int i = 0; i < 5 && Boot.Open(speak); i++) Boot.Click<UISpeak>("OnClickNext");
        Assert.False(Boot.Open(speak));
        Assert.Equal(1, UPlayerUtils.GetInt("speak_system_level13002", 0));
    }

    [Fact]
    public void AWingIsBoughtWithDiamondsThenUpgradedWithCoins()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickWingBtn");
        EngineHost.Frames(30);
        WarWingUI ui = UPanelBase<WarWingUI>.Instance;
        // The wing checked is the one for the role shown in the hub. Buying it spends a fresh
        // save's diamonds down to 0 and swaps the buy button for the upgrade button.
        UDataWingsConfig wing = DataManagerRole.getWing(DataManagerRole.getDataByID(RoleUI.Instance.curRoleId));
        Assert.Equal(wing.name, ui.warWingNameText.text);
        Assert.True(ui.BuyBtnObj.activeSelf);
        Boot.Click<WarWingUI>("OnBuyBtnClick");
        Assert.True(DataManager.isGet(wing));
        Assert.Equal(0, DataManager.getCount(1));
        Assert.True(ui.UpGradeBtnObj.activeSelf && !ui.BuyBtnObj.activeSelf);
        int level = DataManager.getLevel(wing);
        string power = ui.fightText.text;
        // One upgrade raises the level by one, fight power by 100 and leaves 2700 coins. getAttack
        // then equals the base attack plus one attackInc.
        Boot.Click<WarWingUI>("OnUpGradeBtnClick");
        Assert.Equal(level + 1, DataManager.getLevel(wing));
        Assert.Equal(int.Parse(power) + 100, int.Parse(ui.fightText.text));
        Assert.Equal(2700, DataManager.getCount(2));
        Assert.Equal("等级.1", ui.lifeLevelText.text);
        Assert.Equal("1/4", ui.lifeAttrLevelItem.levelText.text);
        Assert.Equal(wing.attack + wing.attackInc, DataManagerWing.getAttack(wing));
        // With 100 diamonds, one-key upgrade fills the attack level to 4/4 and the defense slider
        // to 1.
        DataManager.setCount(1, 100);
        Boot.Click<WarWingUI>("OnOnekeyUpGradeBtnClick");
        Assert.Equal("4/4", ui.AttackAttrLevelItem.levelText.text);
        Assert.Equal(1f, ui.defenseSlider.value);
    }

    [Fact]
    public void ANextWingMovesTheRoleAlongAndCloseGoesBackToTheRoleScreen()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickWingBtn");
        EngineHost.Frames(30);
        int role = RoleUI.Instance.curRoleId;
        // The next wing moves the hub's curRoleId on by one and shows that role's wing name.
        Boot.Click<WarWingUI>("OnNextWingClick");
        Assert.Equal(role + 1, RoleUI.Instance.curRoleId);
        Assert.Equal(DataManagerRole.getWing(DataManagerRole.getDataByID(role + 1)).name, UPanelBase<WarWingUI>.Instance.warWingNameText.text);
        // Close only sets WarWingMoveOut to start the move-out animation. The panel goes away when
        // OnClose runs, and then the hub shows.
        Boot.Click<WarWingUI>("OnCloseBtnClick");
        Assert.True(UPanelBase<WarWingUI>.Instance.selfAnim.GetBool("WarWingMoveOut"));
        Boot.Click<WarWingUI>("OnClose");     // the move-out animation's end event
        Assert.False(Boot.Open(UPanelBase<WarWingUI>.Instance));
        Assert.True(Boot.Open(RoleUI.Instance));
    }

    [Fact]
    public void ALevelTileSavesItsLevelAndStartsTheRun()
    {
        Boot.ToRoleUI();
        Boot.ToFoodLevel(0);     // stage 2 is not open yet: the map alone
        EngineHost.Frames(10);
        // Tiles come in level order, and level 2's start button is disabled. Clicking the first
        // tile saves level 1, and after 60 frames the run is in scene 2 with the level builder
        // closed.
        UILevelItem[] tiles = UPanelBase<LevelBuilderUI>.Instance.levelItemParent.GetComponentsInChildren<UILevelItem>();
        Assert.Equal("1", tiles[0].levelCountText.text);
        Assert.Equal("2", tiles[1].levelCountText.text);
        Assert.False(tiles[1].StartLevelBtn.enabled);     // level 2 is locked
        Boot.Click<UILevelItem>("OnLevelBtnClick");
        EngineHost.Frames(60);
        Assert.Equal(1, UGameDataManager.getVali(GameData.GameLevel_Id));
        Assert.True(GameHelper.isGame);
        Assert.False(Boot.Open(UPanelBase<LevelBuilderUI>.Instance));
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheRoleGiftCostsFiveThousandCoinsAndGivesTheRoleAndDiamondsThenCloses()
    {
        Boot.ToRoleUI();
        UIPackageRole.Show();
        EngineHost.Frame();
        // Without enough coins the gift gives nothing and stays open. With 6000 coins it gives
        // 1001, leaves 1000 coins and 150 diamonds, and closes.
        Boot.Click<UIPackageRole>("OnBuyBtnClick");
        Assert.Equal(0, DataManager.getCount(1001));
        Assert.True(Boot.Open(UIPackageRole.instance));
        DataManager.setCount(2, 6000);
        Boot.Click<UIPackageRole>("OnBuyBtnClick");
        Assert.Equal(1, DataManager.getCount(1001));
        Assert.Equal(150, DataManager.getCount(1));
        Assert.Equal(1000, DataManager.getCount(2));
        Assert.False(Boot.Open(UIPackageRole.instance));
    }

    [Fact]
    public void ANoticeCancelledPicksAnOwnedRoleAgain()
    {
        Boot.ToRoleUI();
        for (int i = 0; i < 5; i++) Boot.Click<RoleUI>("OnClickNextRole");
        Boot.Click<RoleUI>("OnClickStartGameBtn");
        Assert.True(Boot.Open(UPanelBase<TwiceConfirmUI>.Instance));
        // Declining the prompt for unowned 1005 sets the hub back to 1000, which is owned.
        Boot.Click<TwiceConfirmUI>("OnClose");
        EngineHost.Frames(30);
        Assert.False(Boot.Open(UPanelBase<TwiceConfirmUI>.Instance));
        Assert.Equal(1000, RoleUI.Instance.curRoleId);
    }

    [Fact]
    public void TheArmorHeroPackIsRealMoneyAndOnlyAPaidBuyGivesTheRoleAndWeapons()
    {
        Boot.ToRoleUI();
        UIPackageArmorHero.Show();
        EngineHost.Frame();
        // An unpaid press gives nothing. A paid one gives role 1001 and ids 4003 and 4004 once
        // each, and closes the pack.
        Boot.Click<UIPackageArmorHero>("OnBuyBtnClick");
        Assert.Equal(0, DataManager.getCount(1001));
        Assert.True(Boot.Open(UPanelBase<UIPackageArmorHero>.Instance));
        Sdk.BillingService.TestSetResult(true);
        try { Boot.Click<UIPackageArmorHero>("OnBuyBtnClick"); }
        finally { Sdk.BillingService.TestSetResult(false); }
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 1001, 4003, 4004 }.Select(DataManager.getCount));
        Assert.False(Boot.Open(UPanelBase<UIPackageArmorHero>.Instance));
    }

    [Fact]
    public void StartPlaysTheRolesOpeningAndItsEndEventEntersTheRunWithItsLevelAndRole()
    {
        Boot.ToRoleUI();
        // Start stays in scene 1 and plays kaichang on the model. The run begins only on
        // OnOpenShowOver: scene 2, role 1000, the level of config 11003, and no RoleUI or MainUI
        // left.
        Boot.Click<RoleUI>("OnClickStartGameBtn");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Animator model = ModelShow.Instance.roleAnim.GetComponentInChildren<Animator>();
        Assert.True(model.GetCurrentAnimatorStateInfo(0).IsName("kaichang"));
        Boot.Click<UIPlayerAniListener>("OnOpenShowOver");     // the opening animation's end event
        EngineHost.Frames(30);
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.True(GameHelper.isGame);
        Assert.Equal(1000, UGameDataManager.getVali(GameData.Role_Id));
        Assert.Equal(DataManagerLevel.getDataByID(11003).level, UGameDataManager.getVali(GameData.GameLevel_Id));
        Assert.Null(Object.FindObjectOfType<RoleUI>());
        Assert.Null(Object.FindObjectOfType<MainUI>());
        Assert.True(Boot.Open(UPanelBase<GameRunUI>.Instance));
    }

    [Fact]
    public void ThePauseMenuEndsTheRunIntoAResultThatPaysTheScoreAndCoinsKeepsTheBestAndRestartGoesBackToTheMenu()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickStartGameBtn");
        Boot.Click<UIPlayerAniListener>("OnOpenShowOver");
        EngineHost.Frames(400);
        // After 400 frames of running, the expected score and picked coins subtract GameData's
        // curGamePickScore and curGamePickCoin from the totals.
        int score = (int)DynamicData.RunScore - GameData.curGamePickScore, coins = DataManager.getCount(2);
        int picked = UGameDataManager.getVali(GameData.PickUp_Id) - GameData.curGamePickCoin;
        Assert.True(score > 0 && picked > 0);
        Boot.Click<GameRunUI>("OnClickPauseBtn");
        Boot.Click<PauseUI>("OnClickMenu");
        EngineHost.Frames(10);
        Assert.False(Boot.Open(PauseUI.Instance));
        Assert.True(Boot.Open(UPanelBase<UIGameResult>.Instance));
        Assert.Equal(score, DataManager.getCount(DataManagerAchivement.GetIdByType("积分")));
        Assert.Equal(score, UPlayerUtils.GetInt("HIGHSCORE", 0));
        // Coins paid are picked times (1 + buff 19102 / 100), truncated to int; for example, 40
        // picked with buff 25 gives 50.
        Assert.Equal(coins + (int)(picked * (DataManagerRole.GetBuffByRole(DataManagerRole.getDataByID(1000), 19102) * 0.01f + 1)), DataManager.getCount(2));
        // Restart on the result screen goes back to scene 1 and closes the result.
        Boot.Click<TaskSuccessUI>("OnRestartBtnClick");
        EngineHost.Frames(60);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.False(Boot.Open(UPanelBase<UIGameResult>.Instance));
    }

    [Fact]
    public void ASwipeLeftShowsTheNextPageAndASwipeDuringTheMoveIsIgnored()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickStoreBtn");
        SlideShopPage page = UPanelBase<ShopUI>.Instance.GetComponentInChildren<SlideShopPage>();
        // A swipe is a begin-drag at one x and an end-drag at another; moving from 500 to 100
        // slides one page left.
        System.Action<float, float> swipe = (from, to) =>
        {
            page.OnBeginDrag(new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(from, 0) });
            page.OnEndDrag(new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(to, 0) });
        };
        swipe(500, 100);
        // The second swipe comes before any frame passes, while the move is still running, so it
        // is ignored and the grid stops at -800 rather than -1600. Swiping back returns it to 0.
        swipe(500, 100);
        EngineHost.Frames(30);
        Assert.Equal(-800f, UPanelBase<ShopUI>.Instance.shopGridParent.localPosition.x, 1);
        swipe(100, 500);
        EngineHost.Frames(30);
        Assert.Equal(0f, UPanelBase<ShopUI>.Instance.shopGridParent.localPosition.x, 1);
    }
}
