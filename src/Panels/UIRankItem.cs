using UnityEngine;
using UnityEngine.UI;

// One row of the leaderboard: rank, nickname, score and head icon.
public class UIRankItem : MonoBehaviour
{
    public Text rankText;
    public Text nameText;
    public Text scoreText;
    public Image headIcon;

    public void Init(RankInfo info)
    {
        rankText.text = info.randkId.ToString();
        nameText.text = info.nickName;
        scoreText.text = info.score.ToString();
        ImageUtil.SetSprite(headIcon, info.headIcon);
    }
}
