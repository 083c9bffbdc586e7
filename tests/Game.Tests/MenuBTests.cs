/*
 * Drives the build upgrade panel, the lottery, the rating prompt, the run HUD, the level map and
 * the gym chest through xUnit facts, each class with a small helper that boots the game to its
 * screen. Facts seed state through DataManager, UPlayerUtils, UGameDataManager or DynamicData, and
 * invoke handlers either directly or through Boot.Click. They advance frames with EngineHost and
 * assert on counts, levels, saved keys, texts and active objects. LotteryTests checks granted
 * counts against the bonus panel's static bonusId and bonusCount lists, so what the panel shows
 * and what was granted must agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu's upgrade panel (FitnessUpgradeUI), reached from RoleUI's build button as the player would.
public class FitnessUpgradeTests
{
    /// <summary>
    /// Opens the panel from RoleUI's build button, then calls OnAnimaOver as the end of the intro
    /// unless introOver is false. The page facts pass false.
    /// </summary>
    static FitnessUpgradeUI Open(bool introOver = true)
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickBuildBtn");
        if (introOver) Boot.Click<FitnessUpgradeUI>("OnAnimaOver");
        return FitnessUpgradeUI.Instance;
    }

    [Fact]
    public void UpgradePaysCoinsLevelsTheItemRaisesTheScoreMultiplierAndOpensTheBuildPanel()
    {
        var ui = Open();
        int coins = DataManager.GetCoinCount(), multiply = GameData.scoreMultiply;
        // Upgrading the first banner (fitness 201) costs 100, lifts it to level 2 and raises the
        // saved SCOREMULITYPLYKEY by 1. BuildUI is still closed right after the click and is open
        // only after 600 frames.
        ui.OnClickUpgrade(0);
        Assert.False(Boot.Open(BuildUI.Instance));
        EngineHost.Frames(600);
        Assert.Equal(coins - 100, DataManager.GetCoinCount());
        Assert.Equal(2, DataManager.getLevel(201));
        Assert.Equal(multiply + 1, UPlayerUtils.GetInt("SCOREMULITYPLYKEY", 0));
        Assert.True(Boot.Open(BuildUI.Instance));
        Boot.Click<BuildUI>("OnClose");
        Assert.False(Boot.Open(BuildUI.Instance));
        // The next upgrades show and charge the pay table's price at the gear's new level.
        foreach (int price in new[] { 200, 400 })
        {
            // Round one runs with 201 at level 2 and must show and charge 200; round two, at level
            // 3, charges 400.
            coins = DataManager.GetCoinCount();
            Boot.Click<RoleUI>("OnClickBuildBtn");
            Boot.Click<FitnessUpgradeUI>("OnAnimaOver");
            Assert.Equal(price.ToString(), ui.banners[0].priceObj.priceLabel.text);
            Boot.Click<FitnessUpgradeUI>("OnClickUpgrade", 0);
            EngineHost.Frames(600);
            Assert.Equal(coins - price, DataManager.GetCoinCount());
        }
    }

    [Fact]
    public void TooFewCoinsLeavesTheLevelAndLetsThePlayerTryAgain()
    {
        var ui = Open();
        // 50 cash is short of the 100 price, so the level stays 1 and no coins are spent. At
        // exactly 100 the same call succeeds, so the refused try does not block a retry.
        DataManager.setCount((int)UResourceType.Cash, 50);
        ui.OnClickUpgrade(0);
        Assert.Equal(1, DataManager.getLevel(201));
        Assert.Equal(50, DataManager.GetCoinCount());
        DataManager.setCount((int)UResourceType.Cash, 100);
        ui.OnClickUpgrade(0);
        Assert.Equal(2, DataManager.getLevel(201));
    }

    [Fact]
    public void TheFreeVideoBannerLevelsWithoutCoins()
    {
        Boot.Start();
        // Fitness 206 at level 3, the guide key 13004, Video建造详情 as 1, today's date under the
        // page's lastTimeLogin and RANDOMINDEX 0 set up the video banner. The date is written with
        // the invariant culture.
        DataManager.setLevel(206, 3);
        UPlayerUtils.Save("speak_system_level13004", 1);
        UPlayerUtils.Save("Video建造详情", 1);
        UPlayerUtils.Save(PagesId.建造详情 + "lastTimeLogin", DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture));
        UPlayerUtils.Save(PagesId.建造详情 + "RANDOMINDEX", 0);
        Boot.Click<MainUI>("OnStartGameClick");
        EngineHost.Frames(30);
        Boot.Click<RoleUI>("OnClickBuildBtn");
        Boot.Click<FitnessUpgradeUI>("OnAnimaOver");
        int coins = DataManager.GetCoinCount();
        // The upgrade lifts 201 to level 2 within two frames, costs no coins and saves the page's
        // RandomAD as 1.
        FitnessUpgradeUI.Instance.OnClickUpgrade(0);
        EngineHost.Frames(2);
        Assert.Equal(2, DataManager.getLevel(201));
        Assert.Equal(coins, DataManager.GetCoinCount());
        Assert.Equal(1, UPlayerUtils.GetInt(PagesId.建造详情 + "RandomAD", 0));
    }

    [Fact]
    public void FinishingTheGymUnlocksTheParkScene()
    {
        Boot.Start();
        // Every scene-2 fitness is set to 6 except 201, which is left one below at 5. One upgrade
        // of the first banner then grants count 302 straight away.
        foreach (var f in DataManagerFitness.FitnessList)
            if (f.sceneIndex == 2) DataManager.setLevel(f, f.id == 201 ? 5 : 6);
        Boot.Click<MainUI>("OnStartGameClick");
        EngineHost.Frames(30);
        Assert.Equal(0, DataManager.getCount(302));
        Boot.Click<RoleUI>("OnClickBuildBtn");
        Boot.Click<FitnessUpgradeUI>("OnAnimaOver");
        FitnessUpgradeUI.Instance.OnClickUpgrade(0);
        Assert.Equal(1, DataManager.getCount(302));
    }

    [Fact]
    public void PagesCycleAndCloseHidesThePanel()
    {
        // Without the intro end, one Next goes to page 3, whose idList holds 9 ids. Another Next
        // returns to page 2 and Previous goes back to 3. The back key and 30 frames then hide the
        // panel with pageID at 2.
        var ui = Open(false);
        ui.OnClickNextBtn();
        Assert.Equal(3, ui.pageID);
        Assert.Equal(9, ui.idList.Count);
        ui.OnClickNextBtn();
        Assert.Equal(2, ui.pageID);
        ui.OnClickPreBtn();
        Assert.Equal(3, ui.pageID);
        USingletonMono<UPanelManager>.Instance.OnBackKey();
        EngineHost.Frames(30);
        Assert.False(ui.gameObject.activeSelf);
        Assert.Equal(2, ui.pageID);
    }

    [Fact]
    public void TheLockedParkPageSellsItsSceneForDiamonds()
    {
        var ui = Open(false);
        // Page 3 is the locked park. 99 diamonds buy nothing and the lock stays. Exactly 100 buy
        // scene 302, leave 0 diamonds and hide the lock.
        ui.OnClickNextBtn();
        Assert.True(ui.lockPanel.gameObject.activeSelf);
        Assert.Equal("Complete the last building to unlock.", ui.lockPanel.text.text);
        DataManager.setCount((int)UResourceType.Diamond, 99);
        ui.lockPanel.OnClickBuy();
        Assert.Equal(0, DataManager.getCount(302));
        Assert.True(ui.lockPanel.gameObject.activeSelf);
        DataManager.setCount((int)UResourceType.Diamond, 100);
        ui.lockPanel.OnClickBuy();
        Assert.Equal(1, DataManager.getCount(302));
        Assert.Equal(0, DataManager.GetDiamondCount());
        Assert.False(ui.lockPanel.gameObject.activeSelf);
    }
}

// The lottery (LotteryUI, LotteryBonusPanelUI) opened from RoleUI, on a day with no free draw left.
public class LotteryTests
{
    /// <summary>
    /// Boots with today's date saved as the last lottery login and WatchTimeforLottery at 4, then
    /// opens LotteryUI from RoleUI. It returns each distinct reward id's count, taken before any
    /// draw.
    /// </summary>
    static Dictionary<int, int> Open()
    {
        Boot.Start();
        UPlayerUtils.Save("lastTimeLoginLottery", DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture));
        UPlayerUtils.Save("WatchTimeforLottery", 4);
        Boot.Click<MainUI>("OnStartGameClick");
        Boot.Click<RoleUI>("OnClickOpenLotteryUI");
        return DataManagerLottery.LotteryList.Select(r => r.rewardid).Distinct().ToDictionary(id => id, id => DataManager.getCount(id));
    }

    // What the bonus panel shows it gave, added to the counts before the draw.
    static Dictionary<int, int> Expected(Dictionary<int, int> before)
    {
        // Copies the snapshot and, for each shown entry i, adds bonusCount[i] to the count of the
        // reward that GetDataId resolves bonusId[i] to. Repeats of one reward add up. The
        // dictionary's indexer throws if a shown reward is not in the snapshot.
        var now = new Dictionary<int, int>(before);
        for (int i = 0; i < LotteryBonusPanelUI.bonusId.Count; i++)
            now[DataManagerLottery.GetDataId(LotteryBonusPanelUI.bonusId[i]).rewardid] += LotteryBonusPanelUI.bonusCount[i];
        return now;
    }

    [Fact]
    public void ACoinDrawCostsItsPriceAndGrantsTheRewardShown()
    {
        var before = Open();
        // The snapshot's count 2 is lowered by the 1888 price first, so Expected covers both the
        // cost and the rewards. Exactly one reward is shown, and the cost text reads 1888.
        before[2] -= 1888;
        Boot.Click<LotteryUI>("OnClickLotteryOnceByCoin");
        Assert.Single(LotteryBonusPanelUI.bonusId);
        foreach (var kv in Expected(before)) Assert.Equal(kv.Value, DataManager.getCount(kv.Key));
        Assert.Equal("1888", LotteryBonusPanelUI.Instance.costNum.text);
    }

    [Fact]
    public void TheSixDrawNeedsItsDiamondsThenGrantsSixRewards()
    {
        var before = Open();
        // With 100 diamonds the six draw is refused: no bonus panel appears and the count is
        // unchanged. At 150, before[1] = 0 stands for spending all 150, and six rewards must be
        // shown and granted.
        Boot.Click<LotteryUI>("OnClickTenLottery");
        Assert.Null(UnityEngine.Object.FindObjectOfType<LotteryBonusPanelUI>());
        Assert.Equal(100, DataManager.GetDiamondCount());
        DataManager.setCount((int)UResourceType.Diamond, 150);
        before[1] = 0;
        Boot.Click<LotteryUI>("OnClickTenLottery");
        Assert.Equal(6, LotteryBonusPanelUI.bonusId.Count);
        foreach (var kv in Expected(before)) Assert.Equal(kv.Value, DataManager.getCount(kv.Key));
    }

    [Fact]
    public void DrawAgainPaysAgainAndClosingReturnsToRoleUI()
    {
        var before = Open();
        // The single diamond draw is charged in the snapshot as 60. first holds the counts after
        // that draw, and Expected(first) adds the rewards the panel shows after OnClickAgain.
        before[1] -= 60;
        Boot.Click<LotteryUI>("OnClickLotteryOnceByDiamond");
        EngineHost.Frames(120);
        var first = Expected(before);
        Boot.Click<LotteryBonusPanelUI>("OnClickAgain");
        foreach (var kv in Expected(first)) Assert.Equal(kv.Value, DataManager.getCount(kv.Key));
        EngineHost.Frames(120);
        // The bonus panel and then the lottery are closed, each followed by 60 frames. Afterwards
        // no LotteryUI is found while RoleUI remains.
        Boot.Click<LotteryBonusPanelUI>("OnClose");
        EngineHost.Frames(60);
        Boot.Click<LotteryUI>("OnClose");
        EngineHost.Frames(60);
        Assert.Null(UnityEngine.Object.FindObjectOfType<LotteryUI>());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<RoleUI>());
    }
}

// The rating prompt opened from RoleUI's rating bubble.
public class RatingTests
{
    [Fact]
    public void RatingOpensTheStoreOnceHidesTheBubbleAndTheBackKeyCloses()
    {
        Boot.ToRoleUI();
        // Show must save GetLocalTime within the last minute, parsed here with the current
        // culture. Commenting saves NeverRateAgain as 1 and hides the bubble. After the back key
        // no active GPCommentUI is found.
        var bubble = RoleUI.Instance.EvaluteBubble;
        bubble.SetActive(true);
        GPCommentUI.Show(bubble);
        Assert.True(DateTime.Parse(UPlayerUtils.GetString("GetLocalTime", "")) > DateTime.Now.AddMinutes(-1));
        Boot.Click<GPCommentUI>("OnCommentClick");
        Assert.Equal(1, UPlayerUtils.GetInt("NeverRateAgain", 0));
        Assert.False(bubble.activeSelf);
        USingletonMono<UPanelManager>.Instance.OnBackKey();
        EngineHost.Frames(30);
        Assert.Null(UnityEngine.Object.FindObjectOfType<GPCommentUI>());
    }

    // The third visit after the tutorial shows the bubble, whatever culture wrote the last prompt's time.
    [Fact]
    public void TheThirdVisitShowsTheBubbleAfterATimeWrittenOnAGermanDevice()
    {
        Boot.Start();
        // IsTutorial 0, EnterGameTimes 3 and a day-first stored prompt time set up the third
        // visit. After 150 frames the bubble must be active, even though the current culture may
        // not read that time string.
        UnityEngine.PlayerPrefs.SetInt("IsTutorial", 0);
        UPlayerUtils.Save("EnterGameTimes", 3);
        UPlayerUtils.Save("GetLocalTime", "25.12.2024 14:00:00");
        Boot.Click<MainUI>("OnStartGameClick");
        EngineHost.Frames(150);
        Assert.True(RoleUI.Instance.EvaluteBubble.activeSelf);
    }
}

// The run's HUD (GameNormalUI) in scene 2, the level entered from the level detail screen.
public class RunHudTests
{
    /// <summary>
    /// Seeds earlierCoins as the saved pick-up value and earlierScore as RunScore, then starts food
    /// level 1 from its detail screen. It returns the HUD after 10 frames, and the seeds let facts
    /// check that the HUD counts only this run's gains.
    /// </summary>
    static GameNormalUI EnterLevel(int earlierCoins = 0, int earlierScore = 0)
    {
        Boot.Start();
        UGameDataManager.setVal(GameData.PickUp_Id, earlierCoins);
        DynamicData.RunScore = earlierScore;
        Boot.Click<MainUI>("OnStartGameClick");
        Boot.ToFoodLevel(1);
        Boot.Click<LevelDetailUI>("OnStartBtnClick");
        EngineHost.Frames(10);
        return GameRunUI.Instance.m_normalUI;
    }

    [Fact]
    public void TheHudCountsOnlyThisRunsCoinsAndScore()
    {
        var hud = EnterLevel(500, 700);
        Assert.Equal("0", hud.coinNum.mText);
        EngineHost.Frames(400);
        // This run's gains are the totals minus the 500 and 700 seeded. The HUD must show them,
        // and the score uses one Image per digit, so a score of 135 needs 3.
        int coins = UGameDataManager.getVali(GameData.PickUp_Id) - 500, score = (int)DynamicData.RunScore - 700;
        Assert.True(coins > 0 && score > 0);
        Assert.Equal(coins.ToString(), hud.coinNum.mText);
        Assert.Equal(score.ToString(), hud.scoreNum.mText);
        Assert.Equal(score.ToString().Length, hud.scoreNum.GetComponentsInChildren<UnityEngine.UI.Image>().Length);
    }

    [Fact]
    public void TheHpBarFollowsThePlayersHealth()
    {
        var hud = EnterLevel();
        // Full health shows a fill of 1. A left swipe and 300 frames must cost health, and the
        // fill must match HealthyValue / maxHealthy to two decimals, e.g. 60 of 100 gives 0.6.
        Assert.Equal(1f, hud.hpImgList[0].fillAmount, 3);
        Boot.Click<PlayerControl>("HandleControl", SwipeDir.Left);
        EngineHost.Frames(300);
        var health = PlayerControl.Instance.character.healthy;
        Assert.True(health.HealthyValue < health.maxHealthy);
        Assert.Equal((float)health.HealthyValue / health.maxHealthy, hud.hpImgList[0].fillAmount, 2);
    }

    [Fact]
    public void AChestPickedOnTheRoadFliesToTheHudCounter()
    {
        var hud = EnterLevel();
        // Runs up to 2600 single frames, stopping once count 120 is non-zero. The chest first
        // appears under itemParent; after 60 frames the counter reads 1 and the item is gone.
        for (int i = 0; i < 2600 && DataManager.getCount(120) == 0; i++) EngineHost.Frame();
        Assert.Equal(1, DataManager.getCount(120));
        Assert.Equal(1, hud.itemParent.childCount);
        EngineHost.Frames(60);
        Assert.Equal("1", hud.taskItemNum.mText);
        Assert.Equal(0, hud.itemParent.childCount);
    }

    [Fact]
    public void TheFlowerBarRunsUpToTheShareTheFlowerHasEaten()
    {
        EnterLevel();
        var bar = GameRunUI.Instance.flowerUI;
        bar.Show(true);
        bar.ShowSmallPro(true);
        // SetSmallPro(0.5) animates: one frame in, the fill lies between 0.01 and 0.49. After 30
        // more it rests at 0.5 with smallProData[1]'s icon.
        bar.SetSmallPro(0.5f);
        EngineHost.Frames(1);
        Assert.InRange(bar.smallProBar.fillAmount, 0.01f, 0.49f);
        EngineHost.Frames(30);
        Assert.Equal(0.5f, bar.smallProBar.fillAmount, 3);
        Assert.Equal(bar.smallProData[1].icon, bar.smallProIconImg.sprite);
    }
}

// The level map (LevelBuilderUI) and a level's detail screen (LevelDetailUI), opened as the mount-food screen does.
public class LevelMapTests
{
    static LevelBuilderUI OpenMap()
    {
        Boot.ToRoleUI();
        LevelBuilderUI.Show(true, -1);
        return UPanelBase<LevelBuilderUI>.Instance;
    }

    [Fact]
    public void TheMapListsEveryLevelSpeaksAndClosesBackToRoleUI()
    {
        var map = OpenMap();
        EngineHost.Frames(2);
        // The map needs one child for each level row. The speech bubble shows the first content of
        // speak 13001, and closing the map hides it and leaves RoleUI active.
        Assert.Equal(DataManagerLevel.getDataByCondition(l => true).Count, map.levelItemParent.childCount);
        Assert.Equal(DataManagerSpeak.getDataByID(13001).GetSpeakContents()[0].content, UISpeak.Instance.contentText.text);
        Boot.Click<LevelBuilderUI>("OnCloseBtnClick");
        Assert.False(map.gameObject.activeSelf);
        Assert.True(RoleUI.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void ALockedLevelOpensNoDetailAndAnOpenOneStartsItsRun()
    {
        Boot.ToRoleUI();
        Boot.ToFoodLevel(0);     // stage 2, not yet open
        // No LevelDetailUI exists for the unopened stage. Level 1 opens its detail under the
        // level's name, and starting it sets GameLevel_Id to 1 and loads build index 2 with no map
        // left.
        Assert.Null(UnityEngine.Object.FindObjectOfType<LevelDetailUI>());
        var level = DataManagerLevel.getDataByLevel(1);
        Boot.ToRoleUI();
        Boot.ToFoodLevel(1);
        Assert.Equal(level.name, LevelDetailUI.Instance.levelNumText.text);
        Boot.Click<LevelDetailUI>("OnStartBtnClick");
        EngineHost.Frames(10);
        Assert.Equal(1, UGameDataManager.getVali(GameData.GameLevel_Id));
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Null(UnityEngine.Object.FindObjectOfType<LevelBuilderUI>());
    }

    [Fact]
    public void TheBuyButtonBuysTheItemTheDetailScreenPushes()
    {
        Boot.ToRoleUI();
        Boot.ToFoodLevel(1);
        // Both currencies are set high so that price is not the limit. The pushed name must match
        // exactly one row across pets, mounts, wings and equipment, unowned before the buy and
        // owned after, with coins or diamonds spent.
        DataManager.setCount((int)UResourceType.Cash, 100000);
        DataManager.setCount((int)UResourceType.Diamond, 100000);
        string pushed = LevelDetailUI.Instance.pushItemNameText.text;
        var rows = UDataManager.Find<UDataPetConfig>().Cast<UDataBase>().Concat(UDataManager.Find<UDataMountConfig>())
            .Concat(UDataManager.Find<UDataWingsConfig>()).Concat(UDataManager.Find<UDataEquip>()).Where(r => Name(r) == pushed).ToList();
        Assert.Single(rows);
        Assert.False(DataManager.isGet(rows[0]));
        Boot.Click<LevelDetailUI>("OnBuyBtnClick");
        Assert.True(DataManager.isGet(rows[0]));
        Assert.True(DataManager.GetCoinCount() < 100000 || DataManager.GetDiamondCount() < 100000);
    }

    [Fact]
    public void TheMapScrollsToTheSamePlaceEachTimeItOpens()
    {
        Boot.ToRoleUI();
        // With level progress set to 5, the map's grid sits left of zero. Closing the detail and
        // the map and reopening must land on the same x to three decimals.
        DataManagerLevel.setLevel(5);
        Boot.ToFoodLevel(1);
        EngineHost.Frames(60);
        var grid = UPanelBase<LevelBuilderUI>.Instance.levelItemParent;
        float x = grid.localPosition.x;
        Assert.True(x < 0);
        Boot.Click<LevelDetailUI>("OnCloseBtnClick");
        Boot.Click<LevelBuilderUI>("OnCloseBtnClick");
        Boot.ToFoodLevel(1);
        EngineHost.Frames(60);
        Assert.Equal(x, grid.localPosition.x, 3);
    }

    static string Name(UDataBase r)
    {
        // Reads each config row's public name field by reflection, so rows of the four types
        // compare the same way. GetField returns null for a type without that field, and the
        // GetValue call then throws.
        return (string)r.GetType().GetField("name").GetValue(r);
    }
}

// The chest a run brought (item 120) stands in the menu's gym (IosADBox); a tap offers its video.
public class ChestBoxTests
{
    [Fact]
    public void TappingTheChestOpensItsVideoOffer()
    {
        Boot.Start();
        // One chest in count 120 makes ModelShow's ADBox active in the menu after 30 frames, and a
        // mouse-down on it opens BoxVideoUI.
        DataManager.setCount(120, 1);
        Boot.Click<MainUI>("OnStartGameClick");
        EngineHost.Frames(30);
        Assert.True(ModelShow.Instance.ADBox.activeInHierarchy);
        Boot.Click<IosADBox>("OnMouseDown");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<BoxVideoUI>());
    }
}
