/*
 * Shows the next NPC to beat and how many points remain. InitNpcInfo slides the content in from
 * local x 200 and fills the icon, name and gap. UpdateScore compares the player score with the
 * NPC's. Once it reaches the NPC's score, the item shows maxObj, waits stayTime, slides out and
 * re-inits with LocalRankManager's next target for that score. isInScreen stops either slide from
 * being started twice.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RankNpcItem : MonoBehaviour
{
    public Transform contentTr;
    public Image icon;
    public Text rankId;
    public Text scoreDis;
    public GameObject maxObj;

    private RankInfo npcInfo;
    private bool isInScreen = false;
    public float stayTime = 1.5f;
    private int score = 0;

    public void InitNpcInfo(RankInfo _npcInfo, bool isFirst = false)
    {
        npcInfo = _npcInfo;
        contentTr.transform.localPosition = new Vector3(200, 0, 0);
        contentTr.transform.DOLocalMoveX(0, 0.8f);
        isInScreen = true;
        ImageUtil.SetSprite(icon, npcInfo.headIcon);
        rankId.text = npcInfo.nickName;
        // Uses the score from the last UpdateScore call, which starts at 0.
        scoreDis.text = (npcInfo.score - score).ToString();
        maxObj.SetActive(false);
    }

    public void UpdateScore(int _score)
    {
        this.score = _score;
        // Cast to float so the ratio isn't truncated, e.g. 450 against an NPC's 500 gives 0.9 and
        // shows 50 left; 500 gives 1.0 and starts the swap.
        float ratio = (float)score / npcInfo.score;

        if(ratio >= 1)
        {
            if(isInScreen == true)
            {
                this.maxObj.SetActive(true);
                // The lambda reads score when it runs, after the delay and slide, so an update
                // during that time picks the next target.
                contentTr.transform.DOLocalMoveX(200, 0.8f).SetDelay(stayTime).OnComplete(() =>
                {
                    this.InitNpcInfo(LocalRankManager.instance.GetTargetNpc(score));
                });
                // Cleared at once so further updates at or above the NPC's score don't queue
                // another slide-out.
                isInScreen = false;
            }
            scoreDis.text = 0.ToString();
        }
        else if(ratio < 1)
        {
            // A score that falls below the NPC's again while the item is out slides it back in.
            if(isInScreen == false)
            {
                contentTr.transform.DOLocalMoveX(0, 0.8f);
                isInScreen = true;
            }
            scoreDis.text = (npcInfo.score - score).ToString();
        }
    }
}
