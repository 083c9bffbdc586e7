/*
 * Builds and serves a simulated local leaderboard. A persisted top score grows with elapsed days,
 * rival entries decay from it by a fixed ratio per rank with random noise, and the player's saved
 * high score is placed at a rank taken from tiered configs or from the inverse of that decay.
 * Awake stores the component in the static instance and runs setup in a fixed order: names load
 * first so rivals can be named, then the top score so rivals can be scored, then the first page is
 * built and the player placed. Later calls extend the list a page at a time, create entries past
 * its end and pick a target opponent above a given score, which GetLastNPC returns afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LocalRankManager : MonoBehaviour
{
    /// <summary>
    /// //所有的数据
    /// </summary>
    public List<RankInfo> rankInfos;
    public string FirstOneName ="Joyboy";
    /// <summary>
    /// Rows per page: the first page and each AddNextPageInfo call add this many entries.
    /// </summary>
    public int frontCount = 10;
    private string[] nameArry;
    public List<string> frontNamArry;
    public List<string> iconArray;
    public static LocalRankManager instance;
    public List<NameLanguageConfig> lanuageConfig;
    private int maxScore =0;
    private int nameTotal=0;
    private RankInfo myRank;
    public int[] scoreStage = new int[] {50000,100000,200000,300000,400000,500000} ;
    private void Awake()
    {
        instance = this;
        InitRankInfo();
    }


    private void InitRankInfo()
    {
        if (rankInfos != null)
            return;
        ReadNameLibrary();
        GetMaxScore();
        GetFrontRandkInfo();
        GetMyRank();
    }

    private void GetFrontRandkInfo()
    {
        RankInfo info = new RankInfo();
        info.nickName = FirstOneName;
        info.score = maxScore;
        // The leader uses the icon at index 11, so iconArray needs at least twelve entries.
        info.headIcon = iconArray[11];
        info.randkId = 1;
        rankInfos = new List<RankInfo>();
        rankInfos.Add(info);
        for (int i = 1; i < frontCount; i++)
        {
            RankInfo rival = new RankInfo();
            rival.randkId = i+1;
            // Rank i+1 scores maxScore × 0.993^i minus 0 to 4,999; with maxScore 1,000,000, rank 2
            // lands at about 988,001 to 993,000.
            rival.score = (int)(maxScore * Mathf.Pow(0.993f, i) - UnityEngine.Random.Range(0, 5000));
            rival.nickName = GetFrontRandomName();
            rival.headIcon = GetRandomIcon();
            rankInfos.Add(rival);
        }
    }

    public void AddNextPageInfo()
    {
        for (int i = 0; i < frontCount; i++)
        {
            AddNextRankInfo();
        }
        // Appending can bring the player's rank into range, so their entry replaces the generated
        // one in that slot.
        if (myRank.randkId <= rankInfos.Count)
        {
            rankInfos[myRank.randkId - 1] = myRank;
        }
    }

    void AddNextRankInfo()
    {
        RankInfo rival = new RankInfo();
        rival.randkId = rankInfos.Count+1;
        rival.score = (int)(maxScore * Mathf.Pow(0.993f, rival.randkId - 1) - UnityEngine.Random.Range(0, 5000));
        rival.nickName = GetFrontRandomName();
        rival.headIcon = GetRandomIcon();
        rankInfos.Add(rival);
    }
    private void GetMaxScore()
    {
        string lastScoreAndDay = LastScoreAndDay;
        string[] values = lastScoreAndDay.Split(',');
        DateTime lastTime = Convert.ToDateTime(values[1]);
        maxScore = int.Parse(values[0]);
        // Counts whole days since the stored date, which is saved only when at least one day has
        // passed, so growth compounds from the last save; 1,000,000 after two days becomes
        // 1,030,225 plus 1 to 2,999.
        int day = (DateTime.Now - lastTime).Days;
        if (day >= 1)
        {
            maxScore = (int)(maxScore * Mathf.Pow(1.015f, day) + UnityEngine.Random.Range(1, 3000));
            // The date is written in the current culture's short form and read back by
            // Convert.ToDateTime, which also uses the current culture.
            lastScoreAndDay = maxScore + "," + DateTime.Now.ToShortDateString().ToString();
            LastScoreAndDay = lastScoreAndDay;
        }
    }


    string LastScoreAndDay
    {
        get { return UPlayerUtils.GetString("LastScoreAndDay", "1000000,2018-5-1"); }
        set { UPlayerUtils.Save("LastScoreAndDay",value); }
    }


    /// <summary>
    /// Loads each language's name file from Resources, splits it into one name per line and sums
    /// the selection weights into nameTotal for GetRandomName.
    /// </summary>
    [ContextMenu("读取姓名表")] 

    void ReadNameLibrary()
    {
        for (int i = 0; i < lanuageConfig.Count; i++)
        {
            TextAsset nameFile = Resources.Load<TextAsset>(lanuageConfig[i].FileName);
            lanuageConfig[i].nameArry = nameFile.text.Split('\n');
            nameTotal += lanuageConfig[i].selectPer;
        }
    }

    string GetRandomName()
    {
        // Weighted pick: with weights 60 and 40, a draw of 70 exceeds 60, leaves 10, and 10 falls
        // within 40, so the second language is used; a draw equal to a weight stays on that
        // language.
        int value =  UnityEngine.Random.Range(0,nameTotal);
        for (int i = 0; i < lanuageConfig.Count; i++)
        {
            if (value > lanuageConfig[i].selectPer)
            {
                value = value - lanuageConfig[i].selectPer;
                continue;
            }
            else
            {
                int index = UnityEngine.Random.Range(0, lanuageConfig[i].nameArry.Length);
                return lanuageConfig[i].nameArry[index];
            }
        
        }
        // Reached when no language is picked, for example with an empty lanuageConfig.
        return "NameError";
    }

    string GetFrontRandomName()
    {
        if (frontNamArry == null || frontNamArry.Count ==0)
            return GetRandomName();
        int selectIndex = UnityEngine.Random.Range(0, frontNamArry.Count);
        string name = frontNamArry[selectIndex];
        // Each name is used only once; when the list runs out, the weighted language libraries
        // supply names.
        frontNamArry.RemoveAt(selectIndex);
        return name;
    }

    string GetRandomIcon()
    {
        int selectIndex = UnityEngine.Random.Range(0, iconArray.Count);
        return iconArray[selectIndex];
    }


    public List<RankInfo> RankInfos
    {
        get { return rankInfos; }
    }

    public RankInfo GetMyRank()
    {
        RankInfo info = new RankInfo();

        info.score = UPlayerUtils.GetInt("HIGHSCORE", 0);

        info.randkId = GetRankIdByScore(info.score);

        info.nickName = MyNickName;

        info.headIcon = MyHeadIcon;

        // The player's earlier slot, when it moves, goes back to a generated rival.
        if (myRank != null && myRank.randkId != info.randkId && myRank.randkId <= rankInfos.Count)
        {
            RankInfo rival = new RankInfo();
            rival.randkId = myRank.randkId;
            rival.score = (int)(maxScore * Mathf.Pow(0.993f, rival.randkId - 1) - UnityEngine.Random.Range(0, 5000));
            rival.nickName = GetFrontRandomName();
            rival.headIcon = GetRandomIcon();
            rankInfos[rival.randkId - 1] = rival;
        }

        myRank = info;

        // Ranks beyond the built list are returned but not stored; AddNextPageInfo places them
        // once the list grows.
        if (info.randkId <= rankInfos.Count)
        {
            rankInfos[info.randkId - 1] = info;
        }
        return info;
    }
    
    public int GetRankIdByScore(int score)
    {
        // The first stage whose stageScore exceeds the score wins, so stages need ascending
        // stageScore; with the defaults, 40,000 gives 300 + 10,000 / 50 = 500.
        for (int i = 0; i < npcConfigs.Length; i++)
        {
            if (score < npcConfigs[i].stageScore)
            {
                return npcConfigs[i].stageRole + (npcConfigs[i].stageScore - score) / npcConfigs[i].rankGap;
            }
        }
        // Inverts the rival decay: a score equal to maxScore gives log 0, so rank 1, and higher
        // scores give negative logs that are clamped to 1.
        return (int)Mathf.Max((Mathf.Log((float)score / maxScore, 0.993f) + 1), 1);
    }

    public RankInfo GetTargetNpc(int score = -1)
    {
        // A negative argument means the player's saved high score is used.
        int myScore = score < 0 ? UPlayerUtils.GetInt("HIGHSCORE", 0) : score;
        RankInfo info = new RankInfo();
        RankNpcConfig config = GetRankConfigByScore(myScore);
        info.nickName = GetFrontRandomName();
        info.headIcon = GetRandomIcon();
        if (config == null)
        {
            // Above every stage, the target is 60,000 points up; if that reaches the built list, a
            // real entry near that score is borrowed so the opponent matches a visible row.
            if (myScore + 60000 >= rankInfos[rankInfos.Count - 1].score)
            {
                // A copy, so the list's own entry keeps its rank, score, name and icon.
                RankInfo near = GetRnkInfoByScore(myScore + 60000);
                info = new RankInfo { nickName = near.nickName, headIcon = near.headIcon, score = near.score };
                if (myScore >= rankInfos[0].score)
                {
                    // When the player already beats the leader, the target is 200,000 above the
                    // leader's score and carries the player's own name and icon.
                    info.score += 200000;
                    info.headIcon = myRank.headIcon;
                    info.nickName = myRank.nickName;
                }
            }
            else
                info.score = myScore + 60000;
        }
        else
        {
            info.score = myScore+ config.npcGap;
        }
        
        info.randkId = GetRankIdByScore(info.score);
        // Kept for GetLastNPC.
        lastNpc = info;
        return info;
    }

    private RankInfo GetRnkInfoByScore(int score)
    {
        // Returns the entry just above the first one, from index 1, scoring at or below the
        // target: scores 1,000,000, 993,000, 986,000 with target 990,000 give the 993,000 entry.
        for (int i = 1; i < rankInfos.Count; i++)
        {
            if (rankInfos[i].score <= score)
                return rankInfos[i - 1];
        }
        return null;
    }

    public RankInfo GetRankInfoById(int id)
    {
        // Ids inside the list return the stored object; others get a new entry that is not stored,
        // so repeated calls give different random scores.
        if(rankInfos.Count >= id)
           return rankInfos[id - 1];
        else
        {
            RankInfo info = new RankInfo();
            info.nickName = GetFrontRandomName(); 
            info.headIcon = GetRandomIcon();
            info.randkId = id;
            // With maxScore 1,000,000, id 101 starts at about 495,000 before the deduction below.
            info.score = (int)(maxScore * Mathf.Pow(0.993f, info.randkId - 1));
            if (info.score < 1000)
            {
                // Where decay drops below 1,000, scores scale from the player's high score by
                // 0.993 per rank below the player; GetMyRank also refreshes the player's slot in
                // the list.
                int myRankId = GetMyRank().randkId;
                info.score = (int)(UPlayerUtils.GetInt("HIGHSCORE", 0) * Mathf.Pow(0.993f, id - myRankId));
            }
            else if (info.score < 5000)
            {
                info.score = (int)(info.score * 0.9f);
            }
            else
                info.score = info.score - UnityEngine.Random.Range(0, 5000);
            return info;
        }
    }


    private RankInfo lastNpc;

    public RankInfo GetLastNPC()
    {
        return lastNpc;
    }

    public RankNpcConfig[] npcConfigs;

  
    private RankNpcConfig GetRankConfigByScore(int score)
    {
        for (int i = 0; i < npcConfigs.Length; i++)
        {
            if (score < npcConfigs[i].stageScore)
            {
                return npcConfigs[i];
            }
        }
        return null;
    }


    public string GetIconByIndex(int index)
    {
        if(index >=0  && index <iconArray.Count)
            return iconArray[index];
        Debug.LogError("indx out iconArry :" + index);
        return "";
    }


    public string MyNickName
    {
        get { return UPlayerUtils.GetString("MyNickName", "myName"); }
        set { UPlayerUtils.Save("MyNickName",value); }
    }

    public string MyHeadIcon
    {
        get { return UPlayerUtils.GetString("MyHeadIcon", "head01"); }
        set { UPlayerUtils.Save("MyHeadIcon",value); }
    }

    public int GetTopScore()
    {
        return maxScore;
    }
    public int testScore =10000;
    [ContextMenu("测试最大分数")]
    public void TestMaxScore()
    {
        // Overwrites the saved high score so ranking can be tried with testScore.
        UPlayerUtils.Save("HIGHSCORE",testScore);
    }
}


[Serializable]
public class NameLanguageConfig
{
    public string FileName;
    public string[] nameArry;
    /// <summary>
    /// Relative weight for picking this language in GetRandomName.
    /// </summary>
    public int selectPer;
}

/// <summary>
/// randkId is a 1-based position, so entry n sits at rankInfos[n - 1].
/// </summary>
public class RankInfo
{
    /// <summary>
    /// //排名id
    /// </summary>
    public int randkId;

    public string nickName;

    public int score;

    public string headIcon;

}

[Serializable]
public class RankNpcConfig
{
    /// <summary>
    /// //分数阶段
    /// </summary>
    public int stageScore = 50000;
    /// <summary>
    /// Rank given to a score just below stageScore.
    /// </summary>
    public int stageRole = 300;
    /// <summary>
    /// Points added to the player's score to set the target opponent inside this stage.
    /// </summary>
    public int npcGap = 2000;
    /// <summary>
    /// Points per rank below stageScore.
    /// </summary>
    public int rankGap = 50;
}
