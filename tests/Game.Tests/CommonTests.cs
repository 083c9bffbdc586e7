/*
 * Drives the common panels and the local leaderboard the way a player would. Each test boots
 * through Boot, clicks panel methods and runs frames, then checks the live panel objects, tip
 * boxes and saved counts. The Diamonds and Coins helpers read the live inventory, so a test can
 * compare balances before and after an action.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CommonTests
{
    static int Diamonds { get { return DataManager.getCount((int)UResourceType.Diamond); } }
    static int Coins { get { return DataManager.getCount((int)UResourceType.Cash); } }
    /// <summary>
    /// A tip counts as shown while any TipBox's text starts with the given text, so a prefix such
    /// as "Not enough " matches whatever the rest of the message says.
    /// </summary>
    static bool TipShown(string text) { return Object.FindObjectsOfType<TipBox>().Any(t => t.tipText.text.StartsWith(text)); }

    static void OpenRoleSelect()
    {
        Boot.ToRoleUI();
        Boot.Click<RoleUI>("OnClickRoleBtn");
        EngineHost.Frames(30);
    }

    [Fact]
    public void ConfirmUIShowsItsTextsAndTheBackKeyClosesItLeavingRoleSelectOpen()
    {
        OpenRoleSelect();
        Boot.Click<RoleSelectUI>("OnClickLockArea");
        Assert.True(ConfirmUI.Instance.gameObject.activeInHierarchy);
        Assert.NotNull(ConfirmUI.Instance.GetComponent<Popup>().m_background.GetComponent<Image>());     // its first open dims the screen behind it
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
        // The role and both balances are read before the buy is tried, so the end of the test can
        // prove that nothing was spent or gained.
        int role = RoleSelectUI.Instance.curRoleId, coins = Coins, diamonds = Diamonds;
        Boot.Click<RoleSelectUI>("OnClickLockArea");
        Boot.Click<ConfirmUI>("OnClickOK");
        Assert.True(TipShown("Not enough "));
        Assert.False(ConfirmUI.Instance.gameObject.activeInHierarchy);
        // 110 frames must be enough for the tip to fade out and be gone.
        EngineHost.Frames(110);
        Assert.False(TipShown("Not enough "));
        Assert.Equal(coins, Coins);
        Assert.Equal(diamonds, Diamonds);
        Assert.Equal(0, DataManager.getCount(role));
    }

    [Fact]
    public void AClaimableAchievementChestShakesAndALockedOneStaysStill()
    {
        Boot.Start();
        // Adds to item 100 exactly the level-0 target of the first achievement with that Target,
        // which the test expects to make the first chest claimable and leave the second locked.
        DataManager.addCount(100, DataManagerAchivement.GetTargetNumByLv(DataManagerAchivement.AchivesList.First(a => a.Target == "成就"), 0));
        AchivementUI.Show(false);
        EngineHost.Frames(30);
        var shakes = AchivementUI.Instance.pointParent.GetComponentsInChildren<PointItem>().Select(p => p.shakeAnim).ToList();
        var before = shakes.Select(s => s.transform.localEulerAngles).ToList();
        // Ten frames on, the claimable chest must have turned and the locked one must not.
        EngineHost.Frames(10);
        Assert.NotEqual(before[0], shakes[0].transform.localEulerAngles);
        Assert.Equal(before[1], shakes[1].transform.localEulerAngles);
    }

    [Fact]
    public void EveryMinuteOfPlayCountsTowardTheTotalAndTheRunsTimeIsSaved()
    {
        Boot.Start();
        int total = TimeClass.Instance.GetTotalPlayTime();
        // 3000 frames are expected to add exactly one minute to the total and to save a run time
        // of 1 under singleTime.
        EngineHost.Frames(3000);
        Assert.Equal(total + 1, TimeClass.Instance.GetTotalPlayTime());
        Assert.Equal(1, UPlayerUtils.GetInt("singleTime", 0));
    }

    [Fact]
    public void TheSavedHighScoreTakesItsPlaceOnTheLeaderboard()
    {
        Boot.Start();
        LocalRankManager rank = LocalRankManager.instance;
        // Saving exactly the top score must rank the player first, named by MyNickName. Half of
        // the last row's score must rank below every row on the board.
        UPlayerUtils.Save("HIGHSCORE", rank.GetTopScore());
        Assert.Equal(1, rank.GetMyRank().randkId);
        Assert.Equal(rank.MyNickName, rank.RankInfos[0].nickName);
        UPlayerUtils.Save("HIGHSCORE", rank.RankInfos[rank.RankInfos.Count - 1].score / 2);
        Assert.True(rank.GetMyRank().randkId > rank.RankInfos.Count);
    }

    [Fact]
    public void ARisingHighScoreLeavesThePlayerOnceOnTheLeaderboardAndItsTargetLeavesTheBoardAsItWas()
    {
        Boot.Start();
        LocalRankManager rank = LocalRankManager.instance;
        UPlayerUtils.Save("HIGHSCORE", rank.RankInfos[5].score);
        int was = rank.GetMyRank().randkId;
        UPlayerUtils.Save("HIGHSCORE", rank.RankInfos[2].score);
        Assert.True(rank.GetMyRank().randkId < was);
        Assert.Single(rank.RankInfos, r => r.nickName == rank.MyNickName);
        // A score just under the top, for example 999,000 from a top of 1,000,000, must put the
        // player first with that score and set the target NPC at that score plus 200000.
        int high = rank.GetTopScore() - rank.GetTopScore() / 1000;     // at the top of the board
        UPlayerUtils.Save("HIGHSCORE", high);
        Assert.Equal(1, rank.GetMyRank().randkId);
        Assert.Equal(high + 200000, rank.GetTargetNpc().score);
        Assert.Equal(high, rank.RankInfos[0].score);
    }
}
