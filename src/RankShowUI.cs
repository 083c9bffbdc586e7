/*
 * Paged leaderboard panel. _OnEnable takes the RankInfos list from LocalRankManager and calls
 * RefreshPage. RefreshPage shows the player's own entry, fills the first rankPageCount items from
 * rankInfos starting at pageId * rankPageCount, and hides any extra items. OnClickRight asks
 * LocalRankManager for another page when fewer than two pages remain ahead, and only then
 * refreshes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RankShowUI : UPanelBase<RankShowUI>
{
    public const string c_name = "RankShowUI";

    public int rankPageCount = 5;
    private int pageId = 0;

    private List<RankInfo> rankInfos;

    public List<UIRankItem> showItems;
    public UIRankItem myRank;

    public GameObject leftBtn;
    public GameObject rightBtn;

    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(RankShowUI.c_name);
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        base.specialBackFunction = new UnityAction(this.OnClose);
        rankInfos = LocalRankManager.instance.RankInfos;
        this.RefreshPage();
        GameHelper.ShowDomobAd(TypeVideoAD.LevelComplete);
    }

    public void RefreshPage()
    {
        myRank.Init(LocalRankManager.instance.GetMyRank());

        // Left is hidden on page 0 and right on page 19; both come from the page id alone.
        this.leftBtn.SetActive(pageId != 0);
        this.rightBtn.SetActive(pageId != 19);

        for (int i = 0; i < showItems.Count; i++)
        {
            if(i < rankPageCount)
            {
                this.showItems[i].gameObject.SetActive(true);
                // Index example: with rankPageCount 5, page 2 shows entries 10 to 14.
                this.showItems[i].Init(rankInfos[pageId * rankPageCount + i]);
            }
            else
            {
                this.showItems[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnClickLeft()
    {
        if(pageId > 0)
        {
            pageId--;
            RefreshPage();
        }
    }

    public void OnClickRight()
    {
        // With rankPageCount 5 the bound is 100 / 5 - 1 = 19, so pages run from 0 to 19.
        if(pageId < 100 / rankPageCount - 1)
        {
            pageId++;
            // Example: 25 loaded entries make 5 whole pages; moving to page 4 leaves 5 - 4 = 1,
            // below 2, so the next page is requested. Integer division leaves out a partial page.
            if (rankInfos.Count / rankPageCount - pageId < 2)
            {
                LocalRankManager.instance.AddNextPageInfo();
            }
            RefreshPage();
        }
    }

    public void OnClickMyRank()
    {
        RankNameUI.Show();
    }

    public void OnClose()
    {
        this.HidePanelSelf();
    }
}
