/*
 * Runs the success screen after a run. Show reads the selected role and places its UI model under
 * roleTrans. SaveGameReward then computes the run's score and coins, adds them to stored counts,
 * updates the saved high score and rank text, and sends end-of-run logs. Each button handler
 * closes the result panel, saves the IsNeedPlayBgm flag and passes its own codes to OnGameOver.
 */
using GMGSDK;
using UnityEngine;
using UnityEngine.UI;
using UTools;
using USDKUtils;
using DG.Tweening;

/// <summary>
/// 任务成功界面
/// </summary>
public class TaskSuccessUI : UPanelBase<TaskSuccessUI>
{

#pragma warning disable 0649
    /// <summary>
    /// 分数
    /// </summary>
    public UITextAdd gradeText;
    /// <summary>
    /// 金币
    /// </summary>
    public UITextAdd coinText;
    /// <summary>
    /// 等级
    /// </summary>
    public UITextAdd rankText;
    /// <summary>
    /// 最高纪录
    /// </summary>
    public GameObject newRecord;

    public Transform roleTrans;
    private int m_roleId;

    private UDataRole m_roleData;
    private int finalScore; //分数
    private int finalCoin;  //金币

	private UDataFitnessConfig lockedItem;//需要解开的item
	
    public void Show()
    {
        this.gameObject.SetActive(true);
        // The role id feeds both the model path and the buff lookup in GetBuffAdd, so it is read
        // before ShowModel and SaveGameReward.
        m_roleId = UGameDataManager.getVali(GameData.Role_Id);
        m_roleData = DataManagerRole.getDataByID(m_roleId);
        ShowModel();
        SaveGameReward();

        var distance = DynamicData.RunScore - GameData.curGamePickScore;
    }


     // 创建角色
    private void ShowModel()
    {
        // 删除先前角色
        for (int i = 0; i < roleTrans.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount does not shrink during
            // the loop and every earlier model is removed.
            GameObject.Destroy(roleTrans.GetChild(i).gameObject);
        }

        // 角色id
        string strName = "Players/Model/UI/Player_" + (m_roleId - 1000 + 1) + "_UI";
        // Role ids map to model numbers as id minus 999, so role 1000 loads
        // Players/Model/UI/Player_1_UI; the same number picks the animator controller below.
        GameObject go = Resources.Load(strName) as GameObject;
        // 设置层级
        HowinMonoUtil.SetLayer(go, 5);
        GameObject obj = GameObject.Instantiate(go);
        // 将角色模型添加到界面上
        obj.transform.SetParent(roleTrans);
        obj.transform.localScale = Vector3.one;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localPosition = Vector3.zero;


        // 加载不同的控制器
        int roleType = m_roleId - 1000 + 1;
        obj.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("AnimatorController/UI/Player_gameResult_" + roleType) as RuntimeAnimatorController;

    }

    private void SaveGameReward()
    {
        //最终分数与金币
        finalScore = (int)DynamicData.RunScore - GameData.curGamePickScore;

        // 分数增加
        DataManager.addCount(DataManagerAchivement.GetIdByType("积分"), finalScore);

        // Coins earned this run are the current pickup count minus the count at run start: 120
        // against 40 gives 80.
        int coin = UGameDataManager.getVali(GameData.PickUp_Id) - GameData.curGamePickCoin;
        // With a coin buff of 25 the multiplier is 1.25, so 80 coins become 100; the int cast
        // drops any fraction.
        finalCoin = (int)(coin * GetBuffAdd((int)ItemIDCustom.CoinsId));

        USoundManager.Play(new string[] { "分数结算" });
        gradeText.init(finalScore);
        coinText.init(finalCoin);
        //金币
        DataManager.addCount((int)ItemIDCustom.Coin, finalCoin);
        DataManagerAchivement.RecordAchieve(2, finalCoin);

        //排名
        float oldHighScore = UPlayerUtils.GetInt("HIGHSCORE", 0);
        // originNum receives the rank for the previous best; init below then gets the rank for the
        // new best or, without a record, the same old rank.
        rankText.originNum =  LocalRankManager.instance.GetRankIdByScore((int)oldHighScore);

        //历史最高纪录
        if (finalScore > oldHighScore)//有新纪录
        {
            newRecord.SetActive(true);
            //评分
            ShowComment();
            // The high score is saved only when beaten, and RankUpUI receives both the old and the
            // new value.
            UPlayerUtils.Save("HIGHSCORE", finalScore);

            //判断当前得分是否大于排行榜上的某个门槛
            RankUpUI.Show((int)oldHighScore, finalScore);

            rankText.init(LocalRankManager.instance.GetRankIdByScore(finalScore));

        }
        else
        {
            rankText.init(LocalRankManager.instance.GetRankIdByScore((int)oldHighScore));
            newRecord.SetActive(false);
        }

        //埋点数据上传log
        ULogSender.SendGameOverLog(true, UPlayerUtils.GetInt("KaiJiaResurrection", 0), DynamicData.RunDistance, finalScore, (int)DynamicData.RunTime, coin);
        Debug.LogError("发送死亡日志 ");
        ULogSender.SendPageLog(false, "总游戏时间", TimeClass.Instance.GetTotalPlayTime().ToString(), "");
        
    }

    /// <summary>
    /// 自评提示 暂时不用
    /// </summary>
    private void ShowComment()
    {
    }

    // 计算buff加成
    private float GetBuffAdd(int buffId)
    {
        float add = DataManagerRole.GetBuffByRole(m_roleData, buffId);

        // Buff values are percentages added to 1: 0 gives 1.0 and 50 gives 1.5.
        return add * 0.01f + 1;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

	public void OnJumpToUnLockBtnClick()
	{
		print("clickbtn");
		UPanelBase<UIGameResult>.Instance.HidePanelSelf(true);
		UPlayerUtils.Save("IsNeedPlayBgm", 1);
		ModelLevelUIController.ModelLevelImpl.OnGameOver(5, lockedItem.sceneIndex);
	}

    public void OnRestartBtnClick()
    {
        UPanelBase<UIGameResult>.Instance.HidePanelSelf(true);
          UPlayerUtils.Save("IsNeedPlayBgm", 1);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(0, 2);
        

    }

    public void OnNextLevelBtnClick()
    {
        UPanelBase<UIGameResult>.Instance.HidePanelSelf(true);
         UPlayerUtils.Save("IsNeedPlayBgm", 1);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(4, 2);
    }

#pragma warning restore 0649
}
