using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Shows the player's new rank and how many places were gained since lastScore.
/// </summary>
public class RankUpUI : UPanelBase<RankUpUI>
{
    public const string c_name = "RankUpUI";

    public UIRankItem myRank;
    public UIRankItem[] otherRank;

    private int lastScore,curScore;

    private RankInfo myInfo, nextInfo;

    public UITextAdd rankAdd;
    public Text lastRankText;
    public Text curRankText;

    /// <summary>
    /// The scores are assigned after OpenPanel, so the UI is filled again once they are set.
    /// </summary>
    public static void Show(int _lastScore, int _curScore)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(RankUpUI.c_name);
        RankUpUI.Instance.lastScore = _lastScore;
        RankUpUI.Instance.curScore = _curScore;
        RankUpUI.Instance.InitUI();
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        transform.setLocalZ(-1000);
        base.specialBackFunction = new UnityAction(this.OnClose);
        InitUI();
    }

    void InitUI()
    {
        myInfo = LocalRankManager.instance.GetMyRank();
        curRankText.text = myInfo.randkId.ToString();

        var lastScoreRankId = LocalRankManager.instance.GetRankIdByScore(lastScore);
        var rankDis = LocalRankManager.instance.GetRankIdByScore(lastScore) - myInfo.randkId;
        // When the old score was already at or above the top score, the old rank shown and the
        // gain are forced to 1.
        if (lastScore >= LocalRankManager.instance.GetTopScore())
        {
            lastScoreRankId = 1;
            rankDis = 1;
        }
        lastRankText.text = lastScoreRankId.ToString();

        myRank.Init(myInfo);
        rankAdd.init(rankDis);
    }

    public void OnClose()
    {
        this.HidePanelSelf();
    }
}
