using UnityEngine;
using Xunit;

// A level run in scene 2, entered from the level detail screen as the player would.
public class RunTests
{
    static Healthy Health { get { return PlayerControl.Instance.character.healthy; } }

    static void EnterLevel()
    {
        Boot.Start();
        Enter();
    }

    // From the role page (which sets the current role), stage 1's detail screen (the fish's level) and its start button.
    static void Enter()
    {
        Boot.Click<MainUI>("OnStartGameClick");
        Boot.ToFoodLevel(1);
        Boot.Click<LevelDetailUI>("OnStartBtnClick");
        EngineHost.Frames(10);
    }

    // Steers into the left lane, where the even road pieces hold their obstacles, until the player dies.
    static void DieInLevelOne()
    {
        EnterLevel();
        Die();
    }

    static void Die()
    {
        Boot.Click<PlayerControl>("HandleControl", SwipeDir.Left);
        EngineHost.Frames(600);
    }

    // Death, then the revive offer declined: the run ends into its result.
    static void LoseLevelOne()
    {
        DieInLevelOne();
        Boot.Click<PushUI>("OnClose");
    }

    [Fact]
    public void ALevelRunsToItsEndAndItsResult()
    {
        EnterLevel();
        Assert.Equal(GameState.Running, Master.GameState);
        EngineHost.Frames(400);
        Assert.True(DynamicData.RunDistance > 50 && DynamicData.RunScore - GameData.curGamePickScore >= 50);
        Assert.True(UGameDataManager.getVali(GameData.PickUp_Id) > 0);
        EngineHost.Frames(2200);
        // One point a metre plus the 100 the roadside pleb carries when it reaches the player.
        int score = (int)DynamicData.RunScore - GameData.curGamePickScore;
        Assert.Equal(Mathf.FloorToInt(DynamicData.RunDistance) + 100, score);
        Assert.True(UIGameResult.Instance.gameObject.activeSelf);
        // The page shows the score, the coins it paid (which count toward the coin achievement) and the rank.
        TaskSuccessUI page = UIGameResult.Instance.taskSuccessUI;
        Assert.Equal(score.ToString(), page.gradeText.GetComponent<UnityEngine.UI.Text>().text);
        int coins = int.Parse(page.coinText.GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(coins > 0);
        Assert.Equal(coins, DataManager.getCount(DataManagerAchivement.GetIdByType("金币")));
        Assert.Equal(LocalRankManager.instance.GetRankIdByScore(score).ToString(), page.rankText.GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(ModelLevelManager.instance.isWin);
        Assert.Equal(2, DataManagerLevel.getLevel());
        Assert.True(DataManager.getCount(120) > 0);
    }

    [Fact]
    public void NoChestJoinsTheGoldLinesWhileOneIsUnopened()
    {
        Boot.Start();
        DataManager.addCount(120, 1);
        Enter();
        EngineHost.Frames(1200);
        Assert.Equal(1, DataManager.getCount(120));
        Assert.Equal(0, UPlayerUtils.GetInt(System.DateTime.Now.ToShortDateString() + "TodayBoxCount", 0));
    }

    [Fact]
    public void TheDailyTasksItemOnTheGoldLinesCountsTowardTheTask()
    {
        Boot.Start();
        UPlayerUtils.Save("speak_system_level13004", 1);
        Enter();
        EngineHost.Frames(1200);
        Assert.True(DataManager.getCount(DataManagerTask.GetCurTaskID()) > 0);
        Assert.Equal(DataManager.getCount(DataManagerTask.GetCurTaskID()), DataManager.getCount(DataManagerAchivement.GetIdByType("玩具")));
    }

    [Fact]
    public void TheLoadingScreenShowsUntilTheLevelIsLoaded()
    {
        Boot.Start();
        Boot.Click<MainUI>("OnStartGameClick");
        Boot.ToFoodLevel(1);
        Boot.Click<LevelDetailUI>("OnStartBtnClick");
        Assert.True(Boot.Open(LoadingUI.Instance));
        EngineHost.Frames(10);
        Assert.False(Boot.Open(LoadingUI.Instance));
        Assert.Equal(GameState.Running, Master.GameState);
    }

    // The first run is the tutorial: no health drains for 20 s; once the tutorial is over it does.
    [Fact]
    public void OnlyTheTutorialRunKeepsFullHealth()
    {
        EnterLevel();
        EngineHost.Frames(1000);
        Assert.Equal(Health.maxHealthy, Health.HealthyValue);
        Boot.Start();
        PlayerPrefs.SetInt("IsTutorial", 0);
        Enter();
        EngineHost.Frames(1000);
        Assert.True(Health.HealthyValue < Health.maxHealthy);
        // Past the grace time an obstacle hurts more than at the start.
        Assert.True(AutoHealthy.instance.GetObsDamage() > AutoHealthy.instance.obsDamageMin);
    }

    // A mount owned and chosen (as the mount screen saves it) is ridden in the run.
    [Fact]
    public void TheChosenMountIsRidden()
    {
        Boot.Start();
        DataManager.setCount(8001, 1);
        DataManager.setDataCurrent(UDataType.MOUNT, 8001);
        UGameDataManager.setVal(GameData.Driver_Id, 8001);
        Enter();
        Assert.True(PlayerControl.Instance.shipsContrl.isHaveDriver);
        Assert.True(PlayerControl.Instance.character.isRide);
        // The level's end takes the player off the mount at the player's own scale.
        EngineHost.Frames(2500);
        Assert.False(PlayerControl.Instance.shipsContrl.isHaveDriver);
        Assert.Equal(Vector3.one, PlayerControl.Instance.shipsContrl.PlayerContainer.transform.localScale);
    }

    [Fact]
    public void ObstaclesKillThePlayerWhoMayReviveAndRunOn()
    {
        DieInLevelOne();
        Assert.True(Health.ifDie);
        Assert.Equal(GameState.Die, Master.GameState);
        Boot.Click<PushUI>("OnClickContinue");
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Equal(Health.maxHealthy, Health.HealthyValue);
        float distance = DynamicData.RunDistance;
        EngineHost.Frames(20);
        Assert.True(DynamicData.RunDistance > distance);
    }

    [Fact]
    public void DecliningTheReviveEndsTheRunAndTheTutorialAndOpensNoNextLevel()
    {
        LoseLevelOne();
        Assert.True(UIGameResult.Instance.gameObject.activeSelf);
        Assert.Equal(1, DataManagerLevel.getLevel());
        Assert.Equal(0, PlayerPrefs.GetInt("IsTutorial", 1));
        Assert.False(TutorialUI.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void TheResultsRoleButtonGoesBackToTheMenu()
    {
        LoseLevelOne();
        Boot.Click<RankUpUI>("OnClose");
        Boot.Click<ResulrBottomBtn>("OnClickRoleSelect");
        EngineHost.Frames(60);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.True(Boot.Open(UPanelBase<RoleSelectUI>.Instance));
        Assert.False(Boot.Open(UIGameResult.Instance));
    }

    // The gym opens over the role page, which it hands back to when it closes.
    [Fact]
    public void TheResultsBuildingButtonOpensTheGymOverTheRolePage()
    {
        LoseLevelOne();
        Boot.Click<RankUpUI>("OnClose");
        Boot.Click<ResulrBottomBtn>("OnClickBuilding");
        EngineHost.Frames(120);
        Assert.False(Boot.Open(UIGameResult.Instance));
        Assert.True(Boot.Open(FitnessUpgradeUI.Instance));
        int coins = DataManager.GetCoinCount();
        Boot.Click<FitnessUpgradeUI>("OnAnimaOver");
        Boot.Click<FitnessUpgradeUI>("OnClickUpgrade", 0);
        EngineHost.Frames(300);
        Assert.Equal(coins - 100, DataManager.GetCoinCount());
        Boot.Click<FitnessUpgradeUI>("OnClose");
        EngineHost.Frames(60);
        Assert.True(Boot.Open(RoleUI.Instance));
        Assert.False(Boot.Open(FitnessUpgradeUI.Instance));
    }

    // After the tutorial and more than four runs, a result asks for a rating, once within the hour.
    [Fact]
    public void TheFifthRunsResultAsksForARatingOnce()
    {
        Boot.Start();
        UPlayerUtils.Save("EnterGameTimes", 4);
        UPlayerUtils.Save("GetLocalTime", "25.12.2024 14:00:00");     // a time written on a German device
        Enter();
        Die();
        Boot.Click<PushUI>("OnClose");
        Assert.True(Boot.Open(GPCommentUI.Instance));
        Assert.Equal(1, UPlayerUtils.GetInt("EvaluteUIShowCount", 0));
        Boot.Click<GPCommentUI>("OnClose");
        Boot.Click<RankUpUI>("OnClose");
        Boot.Click<ResulrBottomBtn>("OnStartGame");
        EngineHost.Frames(10);
        Die();
        Boot.Click<PushUI>("OnClose");
        Assert.False(Boot.Open(GPCommentUI.Instance));
    }

    [Fact]
    public void ClosingRoleSelectInTheMenuAfterARunGoesBackToTheRolePage()
    {
        LoseLevelOne();
        Boot.Click<TaskSuccessUI>("OnRestartBtnClick");
        EngineHost.Frames(120);
        Boot.Click<RoleUI>("OnClickRoleBtn");
        Boot.Click<RoleSelectUI>("OnClickClose");
        Assert.True(RoleUI.Instance.gameObject.activeSelf);
        Assert.True(PushUI.instance == null || !PushUI.instance.gameObject.activeSelf);
    }
}
