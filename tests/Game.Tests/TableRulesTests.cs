/*
 * Checks two table rules on a fresh boot: the start level's score-to-star thresholds with its
 * first star reward pair, and that the coin achievement keeps a positive record but ignores a
 * negative one.
 */
using Xunit;

public class TableRulesTests
{
    [Fact]
    public void StarsFollowTheLevelThresholdsAndRewardsParsePairs()
    {
        Boot.Fresh();
        UDataLevelConfig level = DataManagerLevel.getDataByID(DataManagerLevel.getIDStart());
        Assert.Equal(0, level.getResultStarNum(499));
        Assert.Equal(2, level.getResultStarNum(1500));
        Assert.Equal(3, level.getResultStarNum(5000));
        UDataItem first = level.getStarReward()[0];
        Assert.Equal(2, first.id);
        Assert.Equal(100, first.value);
    }

    [Fact]
    public void CoinsCountTowardTheCoinAchievementAndNegativeCountsAreDropped()
    {
        Boot.Fresh();
        int coinAchievement = DataManagerAchivement.GetIdByType("金币");
        DataManagerAchivement.RecordAchieve(2, 250);
        // The count stays at 250 rather than dropping to 210.
        DataManagerAchivement.RecordAchieve(2, -40);
        Assert.Equal(250, DataManager.getCount(coinAchievement));
    }
}
