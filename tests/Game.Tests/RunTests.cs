using UnityEngine;
using Xunit;

// A level run in scene 2, entered from the level detail screen as the player would.
public class RunTests
{
    static Healthy Health { get { return PlayerControl.Instance.character.healthy; } }

    static void EnterLevel(int level)
    {
        Boot.Start();
        Enter(level);
    }

    // From the role page (which sets the current role), the level's detail screen and its start button.
    static void Enter(int level)
    {
        Boot.Click<MainUI>("OnStartGameClick");
        LevelDetailUI.Show(DataManagerLevel.getDataByLevel(level));
        Boot.Click<LevelDetailUI>("OnStartBtnClick");
        EngineHost.Frames(10);
    }

    // Steers into the left lane, where the even road pieces hold their obstacles, until the player dies.
    static void DieInLevelOne()
    {
        EnterLevel(1);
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
        EnterLevel(1);
        Assert.Equal(GameState.Running, Master.GameState);
        EngineHost.Frames(400);
        Assert.True(DynamicData.RunDistance > 50 && DynamicData.RunScore - GameData.curGamePickScore >= 50);
        Assert.True(Health.HealthyValue < Health.maxHealthy);
        Assert.True(UGameDataManager.getVali(GameData.PickUp_Id) > 0);
        EngineHost.Frames(2200);
        // One point a metre plus the 100 the roadside pleb carries when it reaches the player.
        Assert.Equal(Mathf.FloorToInt(DynamicData.RunDistance) + 100, (int)DynamicData.RunScore - GameData.curGamePickScore);
        Assert.True(UIGameResult.Instance.gameObject.activeSelf);
        Assert.True(ModelLevelManager.instance.isWin);
        Assert.Equal(2, DataManagerLevel.getLevel());
        Assert.True(DataManager.getCount(120) > 0);
    }

    [Fact]
    public void NoChestJoinsTheGoldLinesWhileOneIsUnopened()
    {
        Boot.Start();
        DataManager.addCount(120, 1);
        Enter(1);
        EngineHost.Frames(1200);
        Assert.Equal(1, DataManager.getCount(120));
        Assert.Equal(0, UPlayerUtils.GetInt(System.DateTime.Now.ToShortDateString() + "TodayBoxCount", 0));
    }

    [Fact]
    public void TheDailyTasksItemOnTheGoldLinesCountsTowardTheTask()
    {
        Boot.Start();
        UPlayerUtils.Save("speak_system_level13004", 1);
        Enter(1);
        EngineHost.Frames(1200);
        Assert.True(DataManager.getCount(DataManagerTask.GetCurTaskID()) > 0);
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
