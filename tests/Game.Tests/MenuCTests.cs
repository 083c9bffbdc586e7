/*
 * Drives the menu and run screens through Boot and EngineHost, then checks which panels exist and
 * what the saved data holds. Each test starts from a prepared state (Boot.ToRoleUI, Boot.Fresh or
 * EnterRun) and presses buttons by handler name with Boot.Click. It advances the engine with
 * EngineHost.Frame or Frames so that animations, coroutines and panel swaps finish before it
 * asserts. The tests read DataManager counts by id: id 2 is what they treat as coins and id 1 as
 * diamonds. A panel counts as open only while an active object of its type can be found.
 */
using UnityEngine;
using Xunit;

// Jobs of part 004-c: the main menu, the role hub and role upgrades, pets, revive/pause, new role, rank.
public class MenuCTests
{
    /// <summary>
    /// Object.FindObjectOfType skips inactive objects, so a panel that is hidden but not destroyed
    /// still reads as closed here.
    /// </summary>
    static bool IsOpen<T>() where T : Component { return Object.FindObjectOfType<T>() != null; }


    /// <summary>
    /// Leaves the role hub for a run: press start, wait 60 frames, call the opening animation's end
    /// handler OpenAniOver directly, then wait 60 more frames for the run to load. The revive,
    /// pause and rival tests call it first.
    /// </summary>
    static void EnterRun()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickStartGameBtn");
        EngineHost.Frames(60);
        Boot.Click<RoleUI>("OpenAniOver");
        EngineHost.Frames(60);
    }

    [Fact]
    public void FirstLaunchGivesTheFirstRoleAndStartOpensTheRoleHubWhichBackLeaves()
    {
        Boot.ToRoleUI();
        // MainUI.Instance is still read here although no active MainUI is found just below, so the
        // main menu object outlives being hidden.
        Assert.Equal("ID: " + USDKUtils.UUser.UID, MainUI.Instance.userId.text);
        // A fresh save already owns role 1000, shown as Bear, so the hub can start a run without a
        // purchase.
        Assert.Equal(1, DataManager.getCount(1000));
        Assert.True(IsOpen<RoleUI>() && IsOpen<ModelShow>());
        Assert.False(IsOpen<MainUI>());
        Assert.Equal("Bear", RoleUI.Instance.roleName.text);
        RoleUI.Instance.OnClickClose();
        EngineHost.Frame();
        Assert.True(IsOpen<MainUI>());
        Assert.False(IsOpen<RoleUI>() || IsOpen<ModelShow>());
    }

    [Fact]
    public void RolesWrapFromFirstToLastAndTheShownRoleIsSaved()
    {
        Boot.ToRoleUI();
        // Stepping back from the first role wraps to the last one, 1006, and saves it as the
        // current role at once; the display model is swapped as well, its name starting with
        // Player_7_UI.
        Boot.Click<RoleUI>("OnCickPreRole");
        Assert.Equal(1006, DataManager.getDataCurrent(UDataType.ROLE));
        Assert.Equal("Wolf", RoleUI.Instance.roleName.text);
        Assert.StartsWith("Player_7_UI", ModelShow.Instance.roleUIModel.m_model.name);
        // Stepping forward from the last role wraps back to 1000.
        Boot.Click<RoleUI>("OnClickNextRole");
        Assert.Equal(1000, DataManager.getDataCurrent(UDataType.ROLE));
    }

    [Fact]
    public void StartingWithARoleNotOwnedAsksToBuyItFirst()
    {
        Boot.ToRoleUI();
        // One step forward shows role 1001, which a fresh save does not own, so start opens the
        // buy prompt and inGame stays false.
        Boot.Click<RoleUI>("OnClickNextRole");
        Boot.Click<RoleUI>("OnClickStartGameBtn");
        Assert.True(IsOpen<TwiceConfirmUI>());
        Assert.False(RoleUI.Instance.inGame);
        // Diamonds are set to 1000 before OK so the purchase can be paid; once it goes through,
        // the role is owned and inGame turns true, so buying continues straight into the start.
        DataManager.setCount(1, 1000);
        Boot.Click<TwiceConfirmUI>("OnClickOK");
        Assert.Equal(1, DataManager.getCount(1001));
        Assert.False(IsOpen<TwiceConfirmUI>());
        Assert.True(RoleUI.Instance.inGame);
    }

    [Fact]
    public void TheVideoRoleIsGivenAfterEnoughWatchedVideos()
    {
        Boot.ToRoleUI();
        // Five steps from 1000 reach 1005, the role unlocked by watching videos.
        for (int i = 0; i < 5; i++) Boot.Click<RoleUI>("OnClickNextRole");
        Assert.Equal(1005, RoleUI.Instance.curRoleId);
        // The threshold comes from LTUIInterface, not a fixed number. After `needed` presses the
        // role is still not owned and UnlockRoleVideoCount equals `needed`; only the press after
        // that grants it.
        int needed = LTUIInterface.instance.lookVideoCount;
        for (int i = 0; i < needed; i++) { Boot.Click<RoleUI>("OnClickRoleVideo"); EngineHost.Frames(2); }
        Assert.Equal(0, DataManager.getCount(1005));
        Assert.Equal(needed, LTUIInterface.instance.UnlockRoleVideoCount);
        Boot.Click<RoleUI>("OnClickRoleVideo");
        Assert.Equal(1, DataManager.getCount(1005));
    }

    [Fact]
    public void RoleUpgradesFirstHpIsFreeThenCoinsPayAndCloseReturnsToTheHub()
    {
        Boot.ToRoleUI();
        // The role button replaces the hub with RoleSelectUI rather than opening it on top.
        Boot.Click<RoleUI>("OnClickRoleBtn");
        Assert.True(IsOpen<RoleSelectUI>());
        Assert.False(IsOpen<RoleUI>());
        UDataRole bear = DataManagerRole.getDataByID(1000);
        // 19103 is the buff the test treats as hp. It is read on the same UDataRole object the
        // screen changes, so later reads see each upgrade.
        int hp = bear.GetBuffLevel(19103), coins = DataManager.getCount(2);
        // The first hp upgrade raises the level by one and leaves coins unchanged; the second
        // raises it again and does cost coins.
        Boot.Click<RoleSelectUI>("OnClickHpUpgrade");
        Assert.Equal(hp + 1, bear.GetBuffLevel(19103));
        Assert.Equal(coins, DataManager.getCount(2));
        Boot.Click<RoleSelectUI>("OnClickHpUpgrade");
        Assert.Equal(hp + 2, bear.GetBuffLevel(19103));
        Assert.True(DataManager.getCount(2) < coins);
        // Closing the upgrade screen brings the hub back.
        Boot.Click<RoleSelectUI>("OnClickClose");
        Assert.True(IsOpen<RoleUI>());
        Assert.False(IsOpen<RoleSelectUI>());
    }

    [Fact]
    public void BonusUpgradeWithoutScoreCoinsOffersTheLotteryAndChangesNothing()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickRoleBtn");
        UDataRole bear = DataManagerRole.getDataByID(1000);
        int bonus = bear.GetBuffLevel(19101);
        // With no bonus coins the press changes no level and opens ConfirmUI instead.
        Boot.Click<RoleSelectUI>("OnClickBonusUpgrade");
        Assert.Equal(bonus, bear.GetBuffLevel(19101));
        Assert.True(IsOpen<ConfirmUI>());
        // After 1000 bonus coins are added, the same press raises buff 19101 by one level and
        // spends part of them.
        DataManager.ChangeBonusCoinCount(1000);
        Boot.Click<RoleSelectUI>("OnClickBonusUpgrade");
        Assert.Equal(bonus + 1, bear.GetBuffLevel(19101));
        Assert.True(DataManager.GetBonusCoinCount() < 1000);
    }

    [Fact]
    public void BuyingARoleOnTheUpgradeScreenShowsTheNewRole()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickRoleBtn");
        Boot.Click<RoleSelectUI>("OnClickRightRoleBtn");  // Tiger
        // The upgrade screen keeps its own curRoleId, separate from the hub's.
        Assert.Equal(1001, RoleSelectUI.Instance.curRoleId);
        // Diamonds are set to 1000 so the buy succeeds. Role 1001 becomes owned and NewRoleUI
        // opens with the name Tiger.
        DataManager.setCount(1, 1000);
        Boot.Click<RoleSelectUI>("OnClickBuyRoleBtn");
        Assert.Equal(1, DataManager.getCount(1001));
        Assert.True(IsOpen<NewRoleUI>());
        Assert.Equal("Tiger", NewRoleUI.Instance.roleText.text);
        Boot.Click<NewRoleUI>("OnClose");
        Assert.False(IsOpen<NewRoleUI>());
        // Closing the upgrade screen makes the role shown there, 1001, the current role.
        Boot.Click<RoleSelectUI>("OnClickClose");
        Assert.Equal(1001, DataManager.getDataCurrent(UDataType.ROLE));
    }

    [Fact]
    public void RankPagesThroughTheBoardAndANameOfUpToTenLettersIsSaved()
    {
        Boot.ToRoleUI();
        // On this first visit the rank button opens the board with the name entry on top of it.
        Boot.Click<RoleUI>("OnClickRank");
        Assert.True(IsOpen<RankShowUI>() && IsOpen<RankNameUI>());
        Assert.True(RankNameUI.Instance.icons[0].isSelect);     // the default head is the first
        // Eleven letters exceed the limit, so confirm keeps the nickname myName and the entry
        // stays open; the six-letter Runner is saved and closes it.
        RankNameUI.Instance.inputCode.text = "ElevenChars";
        Boot.Click<RankNameUI>("OnClickConfirm");
        Assert.Equal("myName", LocalRankManager.instance.MyNickName);
        RankNameUI.Instance.inputCode.text = "Runner";
        Boot.Click<RankNameUI>("OnClickConfirm");
        Assert.Equal("Runner", LocalRankManager.instance.MyNickName);
        Assert.False(IsOpen<RankNameUI>());
        // The first page shows no left button. One right press shows it, and the fifth row then
        // reads 10: with five rows a page, page two holds ranks 6 to 10.
        Assert.False(RankShowUI.Instance.leftBtn.activeSelf);
        Boot.Click<RankShowUI>("OnClickRight");
        Assert.True(RankShowUI.Instance.leftBtn.activeSelf);
        Assert.Equal("10", RankShowUI.Instance.showItems[4].rankText.text);     // five a page
    }

    [Fact]
    public void PetsAreBoughtWithCoinsAndUpgradedALevel()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickPetBtn");
        // Five frames let PetUI build its view. The pet checked is whichever PetUI shows first,
        // and a fresh save owns none of it.
        EngineHost.Frames(5);
        UDataPetConfig pet = PetUI.Instance.petData;
        Assert.False(IsOpen<RoleUI>());
        Assert.Same(PetUI.Instance.rendererObj, PreviewSkillScene.screen);     // the menu shows the pet's skill clip
        Assert.Equal(0, DataManager.getCount(pet));
        // 5000 coins are added. The buy gives one of the pet, makes it the current pet and costs
        // coins; one upgrade then takes it from level 1 to 2.
        DataManager.addCount(2, 5000);
        int coins = DataManager.getCount(2);
        Boot.Click<PetUI>("OnBuyPetBtnClick");
        Assert.Equal(1, DataManager.getCount(pet));
        Assert.Equal(pet.id, DataManager.getDataCurrent(UDataType.PET));
        Assert.True(DataManager.getCount(2) < coins);
        Boot.Click<PetUI>("UpGradeBtnClick");
        Assert.Equal(2, DataManager.getLevel(pet));
        // Closing the pet screen returns to the hub.
        Boot.Click<PetUI>("OnCloseBtnClick");
        Assert.True(IsOpen<RoleUI>());
    }

    [Fact]
    public void TheFirstReviveIsFreeAndLaterOnesSpendDiamonds()
    {
        EnterRun();
        // 1000 diamonds make sure a paid revive could be afforded.
        DataManager.setCount(1, 1000);
        // The revive page is opened directly; five frames let it appear.
        PushUI.Show(PushPageType.Resurrect, PushType.Random, -1);
        EngineHost.Frames(5);
        Assert.True(IsOpen<PushUI>());
        int diamonds = DataManager.getCount(1);
        // The first continue closes the page, sets the KaiJiaResurrection counter to 1 and spends
        // no diamonds.
        Boot.Click<PushUI>("OnClickContinue");
        Assert.False(IsOpen<PushUI>());
        Assert.Equal(1, UPlayerUtils.GetInt("KaiJiaResurrection", 0));
        Assert.Equal(diamonds, DataManager.getCount(1));
        // The second revive sets the counter to 2 and costs exactly 10 diamonds.
        PushUI.Show(PushPageType.Resurrect, PushType.Random, -1);
        EngineHost.Frames(5);
        Boot.Click<PushUI>("OnClickContinue");
        Assert.Equal(2, UPlayerUtils.GetInt("KaiJiaResurrection", 0));
        Assert.True(DataManager.getCount(1) < diamonds);
        Assert.Equal(diamonds - 10, DataManager.getCount(1));     // the first paid revive costs the base price
    }

    [Fact]
    public void TheHubButtonsOpenTheLotteryTheAchievementsTheShopAndTheBackKeyLeavesTheHub()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickOpenLotteryUI");
        Assert.True(IsOpen<LotteryUI>());
        Boot.Click<RoleUI>("OnClickTaskBtn");
        Assert.True(IsOpen<AchivementUI>());
        Boot.Click<RoleUI>("OnClickStoreBtn");
        Assert.True(IsOpen<ShopUI>());
        // Up to eight back presses, 30 frames apart, stopping as soon as the hub is gone, leave
        // room for the three panels opened above it to close first. The main menu is expected
        // after that.
        for (int i = 0; i < 8 && IsOpen<RoleUI>(); i++) { USingletonMono<UPanelManager>.Instance.OnBackKey(); EngineHost.Frames(30); }
        Assert.False(IsOpen<RoleUI>());
        Assert.True(IsOpen<MainUI>());
    }

    [Fact]
    public void OnlyAReachedAchievementChestOpensAndGivesItsReward()
    {
        Boot.ToRoleUI();
        // 60 points under id 100 pass the chest with target 50 but not the one with target 100.
        DataManager.addCount(100, 60);
        Boot.Click<RoleUI>("OnClickTaskBtn");
        EngineHost.Frames(30);
        PointItem[] chests = AchivementUI.Instance.pointParent.GetComponentsInChildren<PointItem>();
        // Four chests are laid out, and they are told apart by their target text rather than by
        // position.
        Assert.Equal(4, chests.Length);
        PointItem first = System.Array.Find(chests, c => c.targetNum.text == "50");
        Assert.True(first.closePara.GetComponent<UnityEngine.UI.Button>().enabled);
        Assert.False(System.Array.Find(chests, c => c.targetNum.text == "100").closePara.GetComponent<UnityEngine.UI.Button>().enabled);
        int coins = DataManager.getCount(2);
        // Opening a chest marks reward level 1 as taken before its confirm is accepted; receiving
        // then adds exactly 500 coins.
        Boot.Click<PointItem>("OnClickReward");     // the first chest
        Assert.True(DataManagerAchivement.RewardIsGotByLv(1));
        Assert.True(IsOpen<RewardConfirmUI>());
        Boot.Click<RewardConfirmUI>("OnClickRecieve");
        Assert.Equal(coins + 500, DataManager.getCount(2));
    }

    [Fact]
    public void RankUpShowsThePlacesGainedFromTheOldScore()
    {
        Boot.ToRoleUI();
        // The best score is saved as 40000 before the rank-up is shown from 1000 to 40000. Both
        // labels must match LocalRankManager's rank for those two scores.
        UPlayerUtils.Save("HIGHSCORE", 40000);
        RankUpUI.Show(1000, 40000);
        LocalRankManager rank = LocalRankManager.instance;
        Assert.Equal(rank.GetRankIdByScore(1000).ToString(), RankUpUI.Instance.lastRankText.text);
        Assert.Equal(rank.GetRankIdByScore(40000).ToString(), RankUpUI.Instance.curRankText.text);
    }

    [Fact]
    public void ARoleUpgradeVideoSlotIsOfferedAtMostTwiceADay()
    {
        Boot.Fresh();
        // otherBanner is set to 1, and the build page is given two used offers and a stored index
        // of -1, before the role page is queried.
        UPlayerUtils.Save("otherBanner", 1);
        UPlayerUtils.Save(PagesId.建造详情 + "RandomAD", 2);      // the build page's two used up on an earlier day
        UPlayerUtils.Save(PagesId.建造详情 + "RANDOMINDEX", -1);
        Assert.False(RandomAD.JudgeIndex(0, PagesId.人物));      // the first look only arms it
        // A second look on the same page picks one of indexes 0, 1 or 2.
        Assert.True(RandomAD.JudgeIndex(0, PagesId.人物) || RandomAD.JudgeIndex(1, PagesId.人物) || RandomAD.JudgeIndex(2, PagesId.人物));
        // Two refreshes use up the role page's two offers for the day, so afterwards none of the
        // indexes matches.
        RandomAD.RefreshIndex(PagesId.人物);
        RandomAD.RefreshIndex(PagesId.人物);
        for (int i = 0; i < 3; i++) Assert.False(RandomAD.JudgeIndex(i, PagesId.人物));
        RandomAD.RefreshIndex(PagesId.建造详情);     // a new day for that page too: one used, a new draw
        // For the build page, the refresh turns the stored index from -1 into -2.
        Assert.Equal(-2, UPlayerUtils.GetInt(PagesId.建造详情 + "RANDOMINDEX", 0));
    }

    [Fact]
    public void FromTheReviveScreenUpgradesOpenAndClosingThemInTheRunComesBackToIt()
    {
        EnterRun();
        PushUI.Show(PushPageType.Resurrect, PushType.Random, -1);
        EngineHost.Frames(5);
        // The upgrade button swaps the revive page for RoleSelectUI. Closing that inside a run
        // reopens the revive page instead of the hub, and closing the revive page leads on to
        // UIGameResult.
        Boot.Click<PushUI>("OnClickUpgradeBtn");
        Assert.True(IsOpen<RoleSelectUI>());
        Assert.False(IsOpen<PushUI>());
        Boot.Click<RoleSelectUI>("OnClickClose");
        Assert.True(IsOpen<PushUI>());
        Boot.Click<PushUI>("OnClose");
        EngineHost.Frames(5);
        Assert.True(IsOpen<UIGameResult>());
    }

    // The HUD's pause button (and the back key) freeze the run; closing the pause (or the back key on it) resumes it.
    [Fact]
    public void PausingFreezesTheRunAndClosingThePauseResumesIt()
    {
        EnterRun();
        Boot.Click<GameRunUI>("OnClickPauseBtn");
        Assert.True(IsOpen<PauseUI>());
        // RunDistance must stay exactly equal over 100 paused frames. After the pause closes, five
        // frames are enough for it to grow.
        float distance = DynamicData.RunDistance;
        EngineHost.Frames(100);
        Assert.Equal(distance, DynamicData.RunDistance);
        Boot.Click<PauseUI>("OnClose");
        EngineHost.Frames(5);
        Assert.False(IsOpen<PauseUI>());
        Assert.True(DynamicData.RunDistance > distance);
        // Back is pressed up to three times, one frame apart, until the pause shows. The state
        // becomes Pause while GameRunUI stays open underneath.
        for (int i = 0; i < 3 && !IsOpen<PauseUI>(); i++) { USingletonMono<UPanelManager>.Instance.OnBackKey(); EngineHost.Frame(); }
        Assert.Equal(GameState.Pause, Master.GameState);
        Assert.True(IsOpen<GameRunUI>());
        USingletonMono<UPanelManager>.Instance.OnBackKey();     // on the pause screen it resumes
        EngineHost.Frame();
        Assert.Equal(GameState.Running, Master.GameState);
    }

    [Fact]
    public void ARevivePaidWithMissingDiamondsFailsAndKeepsTheReviveScreen()
    {
        EnterRun();
        // firstTimeResurrect set to 1 and every diamond spent make this continue a paid one that
        // cannot be paid. The page stays open and the counter stays 0.
        UPlayerUtils.Save("firstTimeResurrect", 1);
        DataManager.useCount(1, DataManager.getCount(1));
        PushUI.Show(PushPageType.Resurrect, PushType.Random, -1);
        EngineHost.Frames(5);
        Boot.Click<PushUI>("OnClickContinue");
        EngineHost.Frames(5);
        Assert.True(IsOpen<PushUI>());
        Assert.Equal(0, UPlayerUtils.GetInt("KaiJiaResurrection", 0));
        Boot.Click<PushUI>("OnClickResurrectionIOS");   // a watched video revives for free
        EngineHost.Frames(5);
        Assert.False(IsOpen<PushUI>());
        Assert.Equal(1, UPlayerUtils.GetInt("KaiJiaResurrection", 0));
    }

    [Fact]
    public void TheRivalCardCountsDownAndMovesOnToTheNextRivalOnceReached()
    {
        EnterRun();
        // The card shows the score gap to the next rival. Adding exactly that gap makes it read 0
        // with maxObj shown; 150 frames later it has moved to a new rival with a positive gap.
        RankNpcItem card = GameRunUI.Instance.m_normalUI.npcItem;
        int gap = int.Parse(card.scoreDis.text);
        Assert.True(gap > 0);
        DynamicData.RunScore += gap;
        EngineHost.Frame();
        Assert.Equal("0", card.scoreDis.text);
        Assert.True(card.maxObj.activeSelf);
        EngineHost.Frames(150);
        Assert.False(card.maxObj.activeSelf);
        Assert.True(int.Parse(card.scoreDis.text) > 0);
    }

    [Fact]
    public void AnOwnedPetEvolvesToItsNextStageWhichGoesToFight()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickPetBtn");
        EngineHost.Frames(5);
        // Coins and diamonds are topped up so both the buy and the one-key evolution can pay.
        // Evolution replaces petData with the next stage, which is owned and becomes the current
        // pet.
        DataManager.addCount(2, 10000);
        DataManager.addCount(1, 1000);
        Boot.Click<PetUI>("OnBuyPetBtnClick");
        UDataPetConfig first = PetUI.Instance.petData;
        Boot.Click<PetUI>("OnOneKeyEvelutionBtnClick");
        UDataPetConfig next = PetUI.Instance.petData;
        Assert.Equal(first.evolution + 1, next.evolution);
        Assert.Equal(1, DataManager.getCount(next));
        Assert.Equal(next.id, DataManager.getDataCurrent(UDataType.PET));
    }

    [Fact]
    public void TheUpgradeScreenGuideLeadsToTheFreeHpUpgradeOnce()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickRoleBtn");
        // OnAnimaOver is the screen's animation end. The first time, it shows UIGuide; closing the
        // guide saves otherBanner and firstTimeupgradeHP as 1, so a second OnAnimaOver shows no
        // guide.
        Boot.Click<RoleSelectUI>("OnAnimaOver");
        Assert.True(IsOpen<UIGuide>());
        Boot.Click<UIGuide>("OnCloseBtn");
        Assert.Equal(1, UPlayerUtils.GetInt("otherBanner", 0));
        Assert.Equal(1, UPlayerUtils.GetInt("firstTimeupgradeHP", 0));
        Assert.True(IsOpen<RoleSelectUI>());
        Boot.Click<RoleSelectUI>("OnAnimaOver");
        Assert.False(IsOpen<UIGuide>());
    }

    [Fact]
    public void OneKeyUpgradeTakesTheRoleToItsTopLevelOnce()
    {
        Boot.ToRoleUI();
        UDataRole bear = DataManagerRole.getDataByID(1000);
        // Diamonds are set to exactly the one-key price: the role reaches levelMax and diamonds
        // reach 0. A second press at the top level spends none of a fresh 100.
        DataManager.setCount(1, DataManager.getPayItem(bear, UDealPayReason.UPGRADE).priceInDiamond);
        Boot.Click<RoleUI>("OnOneKeyUpGradeBtnClick");
        Assert.Equal(bear.levelMax, DataManager.getLevel(bear));
        Assert.Equal(0, DataManager.getCount(1));
        DataManager.setCount(1, 100);
        Boot.Click<RoleUI>("OnOneKeyUpGradeBtnClick");
        Assert.Equal(100, DataManager.getCount(1));
    }

    [Fact]
    public void PetBrowsingWrapsAroundTheFiveGroupsBothWays()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickPetBtn");
        EngineHost.Frames(5);
        // Five next presses, and separately five previous presses, come back to the starting pet,
        // so the cycle has five groups. One more previous press leaves it, and the name label
        // follows petData.
        int first = PetUI.Instance.curPetId;
        for (int i = 0; i < 5; i++) Boot.Click<PetUI>("OnNextPetClick");
        Assert.Equal(first, PetUI.Instance.curPetId);
        for (int i = 0; i < 5; i++) Boot.Click<PetUI>("OnPrePetClick");
        Assert.Equal(first, PetUI.Instance.curPetId);
        Boot.Click<PetUI>("OnPrePetClick");
        Assert.NotEqual(first, PetUI.Instance.curPetId);
        Assert.Equal(PetUI.Instance.petData.name, PetUI.Instance.petNameText.text);
    }
}
