using System.Collections.Generic;
using UnityEngine;

// Game core: the level being played across scenes: entering it, its table row, and the result
// with its stars, rewards and the next level opened.
public class ModelLevelManager
{
    public static readonly ModelLevelManager instance = new ModelLevelManager();

    public int CurLevelID;
    public bool isWin;

    public void EnterLevel(int level)
    {
        CurLevelID = level;
        isWin = false;
        Master.GameState = GameState.Start;
        LTUIInterface.instance.GoToLevelModelScene();
    }

    public UDataLevelConfig getModelLevelMessage()
    {
        return DataManagerLevel.getDataByID(CurLevelID - 1 + DataManagerLevel.getIDStart());
    }

    // star < 0: stars from this run's score against the level's thresholds (none on a loss).
    public GameOverMessage gameOverAndGetReward(int star, bool getReward, bool save, bool openNext)
    {
        GameOverMessage m = new GameOverMessage();
        UDataLevelConfig level = getModelLevelMessage();
        m.levelId = CurLevelID;
        m.isWin = isWin;
        m.score = (int)DynamicData.RunScore - GameData.curGamePickScore;
        m.coin = UGameDataManager.getVali(GameData.PickUp_Id) - GameData.curGamePickCoin;
        m.distance = DynamicData.RunDistance;
        m.star = star >= 0 ? star : (isWin && level != null ? level.getResultStarNum(m.score) : 0);
        if (level == null) return m;
        if (getReward && m.star > 0)
        {
            List<UDataItem> rewards = level.getStarReward();
            for (int i = 0; i < rewards.Count && i < m.star; i++)
            {
                DataManager.addCount(rewards[i].id, rewards[i].value);
                m.rewards.Add(rewards[i]);
            }
        }
        if (save && m.star > UPlayerUtils.GetInt(level.id + "LevelStar", 0)) UPlayerUtils.Save(level.id + "LevelStar", m.star);
        if (openNext && isWin && CurLevelID >= LevelModelInterface.GetGameLevelId()) DataManagerLevel.setLevel(CurLevelID + 1);
        return m;
    }
}
