/*
 * Plays the menu screens reached from RoleUI through xUnit facts: weapons, achievements, mounts
 * and their gift, rating, the gym pages and the role badges. Each fact begins with Boot.ToRoleUI
 * or Boot.Start. It then seeds counts, levels and saved keys through DataManager and UPlayerUtils,
 * and drives handlers by name with Boot.Click, advancing frames with EngineHost where a panel
 * animates. It asserts on counts, levels, saved keys, UI text and active flags read straight off
 * each panel's Instance fields. The singletons hold shared static game state, so every value a
 * fact checks is one it set up itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Part 004-a: weapons, achievements, mounts, rating, the gym pages and the build panel, reached from RoleUI.
public class MenuATests
{


    [Fact]
    public void WeaponBuyPaysCoinsOwnsTheWeaponAndShowsItsPower()
    {
        Boot.ToRoleUI();
        // The fact starts with 2000 in count 2. After the buy the coin text reads 500, a
        // difference of 1500, and count 4001 goes from 0 to 1.
        DataManager.setCount(2, 2000);
        Boot.Click<RoleUI>("OnClickWeaponBtn");
        Assert.Equal(0, DataManager.getCount(4001));
        Boot.Click<WeaponUI>("OnCurBuyBtnClick");
        Assert.Equal(1, DataManager.getCount(4001));
        Assert.Equal("500", WeaponUI.Instance.coinCountText.text);
        // The expected power is (700 + 100 * 2) = 900 multiplied by
        // DataController.instance.FightValue and turned into text with ToString. The check
        // therefore follows whatever FightValue holds.
        Assert.Equal(((700 + 100 * 2) * DataController.instance.FightValue).ToString(), WeaponUI.Instance.fightText.text);
        // getWeaponShowObj must be active right after the buy, with no frames passing.
        Assert.True(WeaponUI.Instance.getWeaponShowObj.activeSelf);
    }

    [Fact]
    public void WeaponUpgradeNeedsCoinsAndEvolveMovesToTheNextStage()
    {
        Boot.ToRoleUI();
        DataManager.setCount(4001, 1);
        // With count 2 at 0 the first upgrade is refused and the level stays 1. 3200 then pays for
        // one upgrade to level 2. The final count of 0 shows that the upgrade and the evolve
        // together used all 3200.
        DataManager.setCount(2, 0);
        Boot.Click<RoleUI>("OnClickWeaponBtn");
        Boot.Click<WeaponUI>("OnUpGradeBtnClick");
        Assert.Equal(1, DataManager.getLevel(4001));
        DataManager.setCount(2, 3200);
        Boot.Click<WeaponUI>("OnUpGradeBtnClick");
        Assert.Equal(2, DataManager.getLevel(4001));
        // Evolving from 4001 owns 4002 and switches the panel's curWeaponId to it.
        Boot.Click<WeaponUI>("OneKeyEvelutionBtnClick");
        Assert.Equal(1, DataManager.getCount(4002));
        Assert.Equal(4002, WeaponUI.Instance.curWeaponId);
        Assert.Equal(0, DataManager.getCount(2));
    }

    [Fact]
    public void WeaponOneKeyMaxPaysDiamondsAndOffersTheEvolution()
    {
        Boot.ToRoleUI();
        DataManager.setCount(4001, 1);
        // Exactly 50 in count 1 covers the one-key max: the level goes from 1 to 5 and the count
        // ends at 0.
        DataManager.setCount(1, 50);
        Boot.Click<RoleUI>("OnClickWeaponBtn");
        Boot.Click<WeaponUI>("OnOneKeyUpGradeBtnClick");
        Assert.Equal(5, DataManager.getLevel(4001));
        Assert.Equal(0, DataManager.getCount(1));
        // At level 5 the first evolution button shows and the first one-key upgrade button is
        // hidden.
        Assert.True(WeaponUI.Instance.oneKeyEvelutionBtnObjLst[0].activeSelf);
        Assert.False(WeaponUI.Instance.oneKeyUpGradeBtnObj[0].activeSelf);
    }

    [Fact]
    public void WeaponNextMovesRoleAndWeaponTogetherAndCloseReturnsToRoleUI()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickWeaponBtn");
        // One Next step moves the weapon to 4003 and RoleUI's curRoleId to 1001 together.
        Boot.Click<WeaponUI>("OnNextWeaponBtnClick");
        Assert.Equal(4003, WeaponUI.Instance.curWeaponId);
        Assert.Equal(1001, RoleUI.Instance.curRoleId);
        // The store opens over the weapon screen. One back key and 30 frames close it, and RoleUI
        // is still not open, so the weapon screen stays in front.
        Boot.Click<WeaponUI>("OnClickStoreBtn");
        Assert.True(Boot.Open(ShopUI.Instance));
        USingletonMono<UPanelManager>.Instance.OnBackKey();
        EngineHost.Frames(30);
        Assert.False(Boot.Open(ShopUI.Instance));
        Assert.False(Boot.Open(RoleUI.Instance));
        // The second back key is aimed at the weapon screen itself. The closing checks hold only
        // once OnClose has run.
        USingletonMono<UPanelManager>.Instance.OnBackKey();
        Boot.Click<WeaponUI>("OnClose");      // the move-out animation's end event
        Assert.False(Boot.Open(WeaponUI.Instance));
        Assert.True(Boot.Open(RoleUI.Instance));
    }

    [Fact]
    public void WeaponNextFromAMaxedLastStageToAMaxedFirstStageHidesTheMaxBadge()
    {
        Boot.ToRoleUI();
        // 4002 and 4003 are both owned at level 5, and the screen opens with the max badge up.
        // Moving to 4003 must hide the badge even though 4003 also sits at level 5.
        foreach (int id in new[] { 4002, 4003 }) { DataManager.setCount(id, 1); DataManager.setLevel(id, 5); }
        Boot.Click<RoleUI>("OnClickWeaponBtn");
        Assert.True(WeaponUI.Instance.alreadyMaxlevelbtnObj.activeSelf);
        Boot.Click<WeaponUI>("OnNextWeaponBtnClick");
        Assert.Equal(4003, WeaponUI.Instance.curWeaponId);
        Assert.False(WeaponUI.Instance.alreadyMaxlevelbtnObj.activeSelf);
    }

    [Fact]
    public void AchievementsListOneRowPerGoalAndARewardPaysItemAndPoints()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickTaskBtn");
        // The achievement panel is checked only after 60 frames.
        EngineHost.Frames(60);
        Assert.True(Boot.Open(AchivementUI.Instance));
        var rows = AchivementUI.Instance.content.GetComponentsInChildren<AcheivementItem>();
        // Expects one row for each entry of AchivesList whose Target is not the literal 成就;
        // entries with that Target get no row.
        Assert.Equal(DataManagerAchivement.AchivesList.Count(a => a.Target != "成就"), rows.Length);
        Boot.Click<AcheivementItem>("OnClickReward");     // the first row
        // Claiming before the goal is met pays nothing, so count 100 stays 0.
        Assert.Equal(0, DataManager.getCount(100));
        // RecordAchieve(2, 1000) lets the second claim succeed. That claim adds 200 to count 2 and
        // 10 to count 100, and raises the first achievement to level 1.
        DataManagerAchivement.RecordAchieve(2, 1000);
        int coins = DataManager.getCount(2);
        Boot.Click<AcheivementItem>("OnClickReward");
        EngineHost.Frames(30);
        Assert.Equal(coins + 200, DataManager.getCount(2));
        Assert.Equal(10, DataManager.getCount(100));
        Assert.Equal(1, DataManagerAchivement.AchivesList[0].GetLevel());
        // The daily task tab swaps panels: after 30 frames TaskPanelUI is open and the achievement
        // panel is closed.
        Boot.Click<AchivementUI>("OnClickDailyTask");
        EngineHost.Frames(30);
        Assert.True(Boot.Open(TaskPanelUI.Instance));
        Assert.False(Boot.Open(AchivementUI.Instance));
    }

    [Fact]
    public void AchievementPointsPastTheLastMarkGiveTheAchievementRoleOnce()
    {
        Boot.ToRoleUI();
        // 200 in count 100 is the seeded total. Opening the panel sets count 1002 to exactly 1,
        // saves hasNewAcheiveRole as 1 and shows NewRoleUI.
        DataManager.setCount(100, 200);
        Boot.Click<RoleUI>("OnClickTaskBtn");
        EngineHost.Frames(60);
        Assert.Equal(1, DataManager.getCount(1002));
        Assert.Equal(1, UPlayerUtils.GetInt("hasNewAcheiveRole", 0));
        Assert.True(Boot.Open(NewRoleUI.Instance));
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // OnClose runs with CurrentCulture set to ar-SA, so the close path is exercised with that
        // culture's formatting and calendar. The finally restores the previous culture even if the
        // click throws, because CurrentCulture stays in effect for whatever runs next on the
        // thread.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
        try { Boot.Click<NewRoleUI>("OnClose"); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        Assert.False(Boot.Open(NewRoleUI.Instance));
    }

    [Fact]
    public void MountBuyNeedsCoinsThenOwnsAndRidesIt()
    {
        Boot.ToRoleUI();
        // With no coins the buy is refused and the shown mount stays unowned. 10000 coins then buy
        // it, make it the current MOUNT and hide the buy button.
        DataManager.setCount(2, 0);
        Boot.Click<RoleUI>("OnClickMountBtn");
        int id = DriverUI.Instance.curMountId;
        Boot.Click<DriverUI>("OnClickBuyBtn");
        Assert.Equal(0, DataManager.getCount(id));
        DataManager.setCount(2, 10000);
        Boot.Click<DriverUI>("OnClickBuyBtn");
        Assert.Equal(1, DataManager.getCount(id));
        Assert.Equal(id, DataManager.getDataCurrent(UDataType.MOUNT));
        Assert.False(DriverUI.Instance.buyBtnObj.activeSelf);
    }

    [Fact]
    public void MountFeedSpendsEachRowsFoodAndAllThreeStatsRaiseItsFightLevel()
    {
        Boot.ToRoleUI();
        foreach (var m in DataManagerMount.getDataByCondition(x => true)) DataManager.setCount(m, 1);     // all owned (the mount gift): the screen opens on the first
        Boot.Click<RoleUI>("OnClickMountBtn");
        DriverUI ui = DriverUI.Instance;
        UDataMountConfig mount = ui.curMountData;
        // Each feed row is pressed twice. The asserts then expect 1 of each of the three foods
        // left and every level text at "2".
        foreach (var feed in ui.driverFeedItemLst) { feed.OnClickFeedBtn(); feed.OnClickFeedBtn(); }
        Assert.Equal(1, DataManager.getCount(mount.hpFood));
        Assert.Equal(1, DataManager.getCount(mount.atkFood));
        Assert.Equal(1, DataManager.getCount(mount.defFood));
        Assert.Equal(new[] { "2", "2", "2" }, ui.curLevelTextLst.Select(t => t.text));
        // Next and then Previous returns to the same mount and redraws it. The power text must
        // then read (600 + 100 * 2) = 800 times FightValue.
        Boot.Click<DriverUI>("OnClickNextMount");
        Boot.Click<DriverUI>("OnClickPreMount");
        Assert.Equal(((600 + 100 * 2) * DataController.instance.FightValue).ToString(), ui.fightText.text);
    }

    [Fact]
    public void MountNextWrapsToTheFirstAndFightRidesAnOwnedMount()
    {
        Boot.ToRoleUI();
        // Only 8007 is added to the owned set, while 8001 is the ridden mount. Previous from the
        // opening mount lands on 8007, which shows the fight button because it is owned.
        DataManager.setCount(8007, 1);
        DataManager.setDataCurrent(UDataType.MOUNT, 8001);
        Boot.Click<RoleUI>("OnClickMountBtn");
        Boot.Click<DriverUI>("OnClickPreMount");
        Assert.Equal(8007, DriverUI.Instance.curMountId);
        Assert.True(DriverUI.Instance.fightBtnOBj.activeSelf);
        // Riding 8007 makes it the current MOUNT, and Next from 8007 wraps back to 8001.
        Boot.Click<DriverUI>("OnFightBtnClick");
        Assert.Equal(8007, DataManager.getDataCurrent(UDataType.MOUNT));
        Boot.Click<DriverUI>("OnClickNextMount");
        Assert.Equal(8001, DriverUI.Instance.curMountId);
    }

    [Fact]
    public void AMountWithNoTurnDelayTurnsAtOnce()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickMountBtn");
        var turn = ModelShow.Instance.driverDotween;
        // The model's tween is forced to LocalRotate and every entry of delayDotweenAnimTime is
        // set to 0. After Next the tween must already be playing in the same call, with no frames
        // advanced.
        turn.animationType = DG.Tweening.DOTweenAnimationType.LocalRotate;
        var delays = DriverUI.Instance.delayDotweenAnimTime;
        for (int i = 0; i < delays.Count; i++) delays[i] = 0;
        Boot.Click<DriverUI>("OnClickNextMount");
        Assert.True(DG.Tweening.TweenExtensions.IsPlaying(turn.tween));
    }

    [Fact]
    public void LackOfFoodPanelFeedsAllForDiamondsOrSendsToALevel()
    {
        Boot.ToRoleUI();
        foreach (var m in DataManagerMount.getDataByCondition(x => true)) DataManager.setCount(m, 1);     // all owned (the mount gift): the screen opens on the first
        Boot.Click<RoleUI>("OnClickMountBtn");
        UDataMountConfig mount = DriverUI.Instance.curMountData;
        // Pressing the short row opens DriverLackFoodUI. The defence food count staying at 1 shows
        // that the refused press spent none.
        DataManager.setCount(mount.defFood, 1);
        DriverUI.Instance.driverFeedItemLst[1].OnClickFeedBtn();     // the defence row: its food short
        Assert.True(Boot.Open(DriverLackFoodUI.Instance));
        Assert.Equal(1, DataManager.getCount(mount.defFood));
        // 100 in count 1 covers the one-key feed exactly: the mount reaches levelMax, the count
        // ends at 0 and the first row's feed button is disabled.
        DataManager.setCount(1, 100);
        Boot.Click<DriverLackFoodUI>("OnOneKeyFeedBtnClick");
        Assert.True(DataManager.isMaxLevel(mount));
        Assert.Equal(mount.levelMax, DataManager.getLevel(mount));
        Assert.Equal(0, DataManager.getCount(1));
        Assert.False(DriverUI.Instance.driverFeedItemLst[0].feedBtn.enabled);
        Boot.Click<DriverLackFoodUI>("MoveToLevel");     // stage 1 gives the defence food
        // Sending the player to the level closes the mount screen and opens LevelDetailUI after 30
        // frames.
        EngineHost.Frames(30);
        Assert.True(Boot.Open(LevelDetailUI.Instance));
        Assert.False(Boot.Open(DriverUI.Instance));
    }

    [Fact]
    public void MountGiftIsRealMoneyOnlyAPaidBuyGivesEveryMount()
    {
        Boot.ToRoleUI();
        DriveGiftUI.Show();
        // Before any purchase result is set, the first buy grants nothing, not even 8001.
        Boot.Click<DriveGiftUI>("OnBuyBtnClick");
        Assert.Equal(0, DataManager.getCount(8001));
        // TestSetResult(true) makes the billing service report success for the second buy. The
        // finally sets it back to false even if the click throws.
        Sdk.BillingService.TestSetResult(true);
        try { Boot.Click<DriveGiftUI>("OnBuyBtnClick"); EngineHost.Frames(5); }
        finally { Sdk.BillingService.TestSetResult(false); }
        // Every mount from getDataByCondition is owned afterwards, the current MOUNT lies within
        // 8001 to 8007, and the gift closes. Reopening it shows 已购买 on its button.
        Assert.All(DataManagerMount.getDataByCondition(m => true), m => Assert.True(DataManager.isGet(m)));
        Assert.InRange(DataManager.getDataCurrent(UDataType.MOUNT), 8001, 8007);
        Assert.False(Boot.Open(DriveGiftUI.Instance));
        DriveGiftUI.Show();
        Assert.Equal("已购买", DriveGiftUI.Instance.btnText.text);
    }

    [Fact]
    public void MountGiftModelsTakeTurnsShowingTheirEffect()
    {
        Boot.ToRoleUI();
        DriveGiftUI.Show();
        var effects = DriveGiftUI.Instance.modelEffectDic;
        // Entry 0's first effect starts active and entry 1's starts inactive. RefeshEffect moves
        // the active effect from entry 0 to entry 1, and HideEffect turns entry 1's off.
        Assert.True(effects[0][0].activeSelf);
        Assert.False(effects[1][0].activeSelf);
        Boot.Click<DriveGiftEffect>("RefeshEffect");
        Assert.False(effects[0][0].activeSelf);
        Assert.True(effects[1][0].activeSelf);
        Boot.Click<DriveGiftEffect>("HideEffect");
        Assert.False(effects[1][0].activeSelf);
    }

    [Fact]
    public void RatingBubbleOpensTheCommentPanelAndAComplaintNeverAsksAgain()
    {
        Boot.ToRoleUI();
        RoleUI.Instance.EvaluteBubble.SetActive(true);
        // Tapping the bubble opens GPCommentUI and saves isDisplayEvaluate as 1.
        Boot.Click<BubbleEvaluateUI>("OnClickEvalute");
        Assert.True(Boot.Open(GPCommentUI.Instance));
        Assert.Equal(1, UPlayerUtils.GetInt("isDisplayEvaluate", 0));
        Boot.Click<GPCommentUI>("OnClickAdvice");
        // OnClickFiveStar takes a star index: index 1 lights brightStar[1] and index 3 sets
        // currentIndex to 3. Submitting then saves NeverRateAgain as 1 and closes GPCommentUI.
        Boot.Click<EvaluateComplaintUI>("OnClickFiveStar", 1);
        EngineHost.Frames(30);
        Assert.True(EvaluateComplaintUI.Instance.brightStar[1].enabled);
        Boot.Click<EvaluateComplaintUI>("OnClickFiveStar", 3);
        EngineHost.Frames(30);
        Assert.Equal(3, EvaluateComplaintUI.Instance.currentIndex);
        Boot.Click<EvaluateComplaintUI>("OnClickSubmit");
        EngineHost.Frames(30);
        Assert.Equal(1, UPlayerUtils.GetInt("NeverRateAgain", 0));
        Assert.False(Boot.Open(GPCommentUI.Instance));
    }

    [Fact]
    public void GymExerciseWalksToAMachineSavesTheEndTimeAndItsCoinsFlyAway()
    {
        Boot.ToRoleUI();
        Assert.True(Boot.Open(EvolveSportUI.Instance));
        // After 150 frames the exercise has saved a non-empty EXERCISETIMEKEY2 and the state is
        // 锻炼中. Coin objects exist at that point. 80 frames later every one compares equal to null
        // under Unity's overloaded == operator, which means it was destroyed.
        Boot.Click<EvolveSportUI>("OnExercise");
        EngineHost.Frames(150);
        Assert.NotEqual("", UPlayerUtils.GetString("EXERCISETIMEKEY2", ""));
        Assert.Equal(FitnessState.锻炼中, EvolveSportUI.Instance.curState);
        var coins = UnityEngine.Object.FindObjectsOfType<FlyCoin2DManager>();
        Assert.NotEmpty(coins);
        EngineHost.Frames(80);
        Assert.All(coins, c => Assert.True(c == null));
    }

    [Fact]
    public void GymCollectAfterARestartPaysTheFullReward()
    {
        Boot.Start();
        // The saved end time is 5 seconds in the past, in DateTime ticks, and index 1 is saved.
        // Entering from MainUI therefore finds the state 锻炼结束.
        UPlayerUtils.Save("EXERCISETIMEKEY2", System.DateTime.Now.AddSeconds(-5).Ticks.ToString());
        UPlayerUtils.Save("2EXERCISEINDEX", 1);
        Boot.Click<MainUI>("OnStartGameClick");
        EngineHost.Frames(30);
        Assert.Equal(FitnessState.锻炼结束, EvolveSportUI.Instance.curState);
        int coins = DataManager.getCount(2);
        Boot.Click<EvolveSportUI>("OnExercise");
        EngineHost.Frames(120);
        // Collecting pays GetUpgraeTime for the machine's fitness level times 6, and leaves
        // EXERCISETIMEKEY2 without a time.
        Assert.Equal(coins + DataManagerFitness.GetUpgraeTime(DataManagerFitness.GetFitnessLevel(EvolveSportUI.Instance.fitnessId)) * 6, DataManager.getCount(2));
        Assert.Equal("", UPlayerUtils.GetString("EXERCISETIMEKEY2", ""));
    }

    [Fact]
    public void AParkWorkoutStartsAtAParkSpotAndItsCoinsAreCollectedWithoutAnError()
    {
        Boot.ToRoleUI();
        DataManager.setCount(302, 1);     // the park is bought
        Boot.Click<RoleUI>("OnClickNextBtn");
        // Console output goes into log for the whole workout and is restored in finally. The last
        // assert checks that nothing written contains "Exception".
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            Boot.Click<EvolveSportUI>("OnExercise");
            EngineHost.Frames(150);
            // The park workout must run at fitness index 3 or 4.
            Assert.Contains(EvolveSportUI.Instance.curFitnessIndex, new[] { 3, 4 });
            UPlayerUtils.Save("EXERCISETIMEKEY3", System.DateTime.Now.AddSeconds(-5).Ticks.ToString());     // its time is up
            // Two Next presses leave the park page and return to it before OnExercise collects.
            // 300 frames later the coin count must have grown.
            Boot.Click<RoleUI>("OnClickNextBtn");
            Boot.Click<RoleUI>("OnClickNextBtn");
            int coins = DataManager.getCount(2);
            Boot.Click<EvolveSportUI>("OnExercise");
            EngineHost.Frames(300);
            Assert.True(DataManager.getCount(2) > coins);
        }
        finally { System.Console.SetOut(console); }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ParkPageIsLockedUntilItsSceneIsOwned()
    {
        Boot.ToRoleUI();
        // One Next from RoleUI shows page 3, which stays locked with the given text while 302 is
        // unowned. Once 302 is owned, leaving and coming back hides the lock and saves
        // hasEnterScene3 as 1.
        Boot.Click<RoleUI>("OnClickNextBtn");
        Assert.Equal(3, RoleUI.Instance.pageID);
        Assert.True(EvolveSportUI.Instance.lockPanel.gameObject.activeSelf);
        Assert.Equal("Complete the last building to unlock.", EvolveSportUI.Instance.lockPanel.text.text);
        Boot.Click<RoleUI>("OnClickNextBtn");
        DataManager.setCount(302, 1);
        Boot.Click<RoleUI>("OnClickNextBtn");
        Assert.False(EvolveSportUI.Instance.lockPanel.gameObject.activeSelf);
        Assert.Equal(1, UPlayerUtils.GetInt("hasEnterScene3", 0));
    }

    [Fact]
    public void UpgradeBannerShowsTheNextPriceOrTheMaxBadge()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickBuildBtn");
        EngineHost.Frames(10);
        var banner = FitnessUpgradeUI.Instance.banners[0];
        // The first banner's price is the pay table's priceInCoin for fitness 201, and the max
        // badge is hidden. Once 201 is at levelMax, paging away and back shows the badge and hides
        // the price.
        Assert.Equal(DataManager.getPayItem(DataManagerFitness.GetDataById(201)).priceInCoin.ToString(), banner.priceObj.priceLabel.text);
        Assert.False(banner.maxObj.activeSelf);
        DataManager.setLevel(201, DataManagerFitness.GetDataById(201).levelMax);
        Boot.Click<FitnessUpgradeUI>("OnClickNextBtn");
        Boot.Click<FitnessUpgradeUI>("OnClickPreBtn");
        Assert.True(banner.maxObj.activeSelf);
        Assert.False(banner.priceObj.gameObject.activeSelf);
    }

    [Fact]
    public void RoleButtonBadgeShowsWhenCoinsCoverTheCheapestUpgradeAndLotteryBadgeForAFreeDraw()
    {
        Boot.ToRoleUI();
        // The saved minimum costs are 500 and 50, with 40 in count 1 and 400 in count 2. Below
        // both, the role button's dot stays off. Raising count 2 to exactly 500 turns it on, so
        // the comparison includes equality.
        UPlayerUtils.Save("ROLEUPMINCOSTC", 500);
        UPlayerUtils.Save("ROLEUPMINCOSTD", 50);
        DataManager.setCount(1, 40);
        DataManager.setCount(2, 400);
        RoleUI.Instance.RefeshBtnEffect();
        Assert.False(RoleUI.Instance.btnEffectShowLst[1].potObj.activeSelf);
        DataManager.setCount(2, 500);
        RoleUI.Instance.RefeshBtnEffect();
        Assert.True(RoleUI.Instance.btnEffectShowLst[1].potObj.activeSelf);
        // With both free-ad flags at 0 the lottery's FreeAdPot stays off. Setting
        // isFreeADCoinLottery alone to 1 turns it on.
        UPlayerUtils.Save("isFreeADCoinLottery", 0);
        UPlayerUtils.Save("isFreeADDiamondLottery", 0);
        UPlayerUtils.Save("isFirstShowLotteryUI", 1);
        RoleUI.Instance.RefeshLotteryPot();
        Assert.False(RoleUI.Instance.btnEffectShowLst[2].FreeAdPot.activeSelf);
        UPlayerUtils.Save("isFreeADCoinLottery", 1);
        RoleUI.Instance.RefeshLotteryPot();
        Assert.True(RoleUI.Instance.btnEffectShowLst[2].FreeAdPot.activeSelf);
    }

    [Fact]
    public void TheTaskButtonBreathesFromItsOwnSizeAfterItStopped()
    {
        Boot.Start();
        UPlayerUtils.Save("speak_system_level13004", 1);     // the guide is over: the task button shows
        Boot.Click<MainUI>("OnStartGameClick");
        var task = DataManagerTask.GetCurTask();
        // Filling the current task's count marks it done. After a role switch and 25 frames the
        // task button has scaled past 1.05.
        DataManager.setCount(task, 100000);     // its task is done
        Boot.Click<RoleUI>("OnClickNextRole");
        EngineHost.Frames(25);
        var button = RoleUI.Instance.taskBtn.transform;
        Assert.True(button.localScale.x > 1.05f);
        // Clearing the count and switching again must bring the scale back to 1, to three
        // decimals, at once with no frames advanced.
        DataManager.setCount(task, 0);
        Boot.Click<RoleUI>("OnClickNextRole");
        Assert.Equal(1f, button.localScale.x, 3);
    }
}
