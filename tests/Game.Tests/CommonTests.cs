using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CommonTests
{
    static int Diamonds { get { return DataManager.getCount((int)UResourceType.Diamond); } }
    static int Coins { get { return DataManager.getCount((int)UResourceType.Cash); } }
    static bool TipShown(string text) { return Object.FindObjectsOfType<Text>().Any(t => t.text.StartsWith(text)); }

    static void OpenRoleSelect()
    {
        Boot.Start();
        Boot.Click<MainUI>("OnStartGameClick");
        EngineHost.Frames(30);
        Boot.Click<RoleUI>("OnClickRoleBtn");
        EngineHost.Frames(30);
    }

    [Fact]
    public void ConfirmUIShowsItsTextsAndTheBackKeyClosesItLeavingRoleSelectOpen()
    {
        OpenRoleSelect();
        Boot.Click<RoleSelectUI>("OnClickLockArea");
        Assert.True(ConfirmUI.Instance.gameObject.activeInHierarchy);
        Assert.Equal("提示", ConfirmUI.Instance.m_labelTitle.text);
        Assert.StartsWith("是否购买", ConfirmUI.Instance.m_labelInfo.text);
        Assert.Equal("取 消", ConfirmUI.Instance.m_labelCancel.text);
        USingletonMono<UPanelManager>.Instance.OnBackKey();
        EngineHost.Frame();
        Assert.False(ConfirmUI.Instance.gameObject.activeInHierarchy);
        Assert.True(RoleSelectUI.Instance.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ConfirmingABuyWithoutThePriceShowsATipThatFadesAndKeepsTheRoleLocked()
    {
        OpenRoleSelect();
        Boot.Click<RoleSelectUI>("OnClickRightRoleBtn");
        int role = RoleSelectUI.Instance.curRoleId, coins = Coins, diamonds = Diamonds;
        Boot.Click<RoleSelectUI>("OnClickLockArea");
        Boot.Click<ConfirmUI>("OnClickOK");
        Assert.True(TipShown("Not enough "));
        Assert.False(ConfirmUI.Instance.gameObject.activeInHierarchy);
        EngineHost.Frames(110);
        Assert.False(TipShown("Not enough "));
        Assert.Equal(coins, Coins);
        Assert.Equal(diamonds, Diamonds);
        Assert.Equal(0, DataManager.getCount(role));
    }

    [Fact]
    public void CoinVideoConfirmGivesThousandCoinsAfterTheAdAndShowsTheReward()
    {
        Boot.Start();
        int coins = Coins;
        ConfirmUI.ShowVideo("", "Watch a video?", null, "OK", "", null, false, false, -1, TypeVideo.Coin);
        Assert.Equal("Hint", ConfirmUI.Instance.m_labelTitle.text);
        ConfirmUI.Instance.OnClickOK();
        EngineHost.Frames(2);
        Assert.Equal(coins + 1000, Coins);
        Assert.True(RewardConfirmUI.Instance.gameObject.activeInHierarchy);
        Assert.Equal("Congratulations", RewardConfirmUI.Instance.tipText.text);
    }

    [Fact]
    public void VideoButtonGivesItsDiamondRewardOnceTheAdWasWatched()
    {
        Boot.Start();
        int diamonds = Diamonds;
        var button = new GameObject("VideoButton").AddComponent<IOSVideoHelper>();    // as a panel's video button carries it
        button.OnClick();
        Assert.Equal(diamonds, Diamonds);
        EngineHost.Frames(2);
        Assert.Equal(diamonds + GameHelper.VideoRewardDiamonds, Diamonds);
        Assert.True(TipShown("Congratulations you get " + GameHelper.VideoRewardDiamonds + " diamonds"));
    }

    [Fact]
    public void FlyInTweenMovesFromItsStartToItsRestAndThenCompletes()
    {
        Boot.Start();
        var go = new GameObject("Panel");
        go.SetActive(false);
        go.transform.localPosition = new Vector3(0, 100, 0);
        var tween = go.AddComponent<TweenPosition>();    // as a panel's fly-in carries it
        int completed = 0;
        tween.m_eventStart = new UnityEngine.Events.UnityEvent();
        tween.m_eventComplete = new UnityEngine.Events.UnityEvent();
        tween.m_eventComplete.AddListener(() => completed++);
        go.SetActive(true);
        EngineHost.Frames(2);
        float early = go.transform.localPosition.y;
        Assert.True(early < 0, "starts near " + tween.m_vec3From + ", was " + early);
        EngineHost.Frames(20);
        Assert.NotEqual(early, go.transform.localPosition.y);
        Assert.Equal(0, completed);
        EngineHost.Frames(30);
        Assert.Equal(100f, go.transform.localPosition.y, 3);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void AClaimableAchievementChestShakesAndALockedOneStaysStill()
    {
        Boot.Start();
        DataManager.addCount(100, DataManagerAchivement.GetTargetNumByLv(DataManagerAchivement.AchivesList.First(a => a.Target == "成就"), 0));
        AchivementUI.Show(false);
        EngineHost.Frames(30);
        var shakes = AchivementUI.Instance.pointParent.GetComponentsInChildren<PointItem>().Select(p => p.shakeAnim).ToList();
        var before = shakes.Select(s => s.transform.localEulerAngles).ToList();
        EngineHost.Frames(10);
        Assert.NotEqual(before[0], shakes[0].transform.localEulerAngles);
        Assert.Equal(before[1], shakes[1].transform.localEulerAngles);
    }

    [Fact]
    public void EveryMinuteOfPlayCountsTowardTheTotalAndTheRunsTimeIsSaved()
    {
        Boot.Start();
        int total = TimeClass.Instance.GetTotalPlayTime();
        EngineHost.Frames(3000);
        Assert.Equal(total + 1, TimeClass.Instance.GetTotalPlayTime());
        Assert.Equal(1, UPlayerUtils.GetInt("singleTime", 0));
    }

    [Fact]
    public void TheSavedHighScoreTakesItsPlaceOnTheLeaderboard()
    {
        Boot.Start();
        LocalRankManager rank = LocalRankManager.instance;
        UPlayerUtils.Save("HIGHSCORE", rank.GetTopScore());
        Assert.Equal(1, rank.GetMyRank().randkId);
        Assert.Equal(rank.MyNickName, rank.RankInfos[0].nickName);
        UPlayerUtils.Save("HIGHSCORE", rank.RankInfos[rank.RankInfos.Count - 1].score / 2);
        Assert.True(rank.GetMyRank().randkId > rank.RankInfos.Count);
    }
}
