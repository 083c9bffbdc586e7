/*
 * Shows one UI slot per entry that both m_listItem and m_listRedPer have, and hides any extra
 * slots. It runs on enable and again from the refresh click handler. The refresh button is shown
 * only when the local streak count is above 3. getEndlessType turns the current game result type
 * into an endless-mode integer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Serializable, so the inspector can fill in one set of UI references per slot.
/// </summary>
[System.Serializable]
public class RedPaperItemData
{
    public Text m_labelDescription;
    public Image m_spriteIcon;
    public GameObject m_objectItem;
    public Text m_labelName;
}


public class ModelLevelResultHelper : MonoBehaviour
{
    public List<RedPaperItemData> m_listItem;
    public List<RedPaperItem> m_listRedPer;
    public Button btnRefresh;

	public void OnEnable ()
    {
        refresh();
	}

    void refresh()
    {
        int selfWinStreak = 0;

        // Only as many slots as both lists cover are shown. For example, 5 slots and 3 entries
        // show slots 0 to 2.
        int len = Mathf.Min(m_listItem.Count, m_listRedPer.Count);
        int i = 0;
        for (; i < len; i++)
        {
            RedPaperItem redPaper = m_listRedPer[i];
            RedPaperItemData redPaperItem = m_listItem[i];

            redPaperItem.m_objectItem.SetActive(true);
        }

        // i carries on from the first loop, so this loop hides only the slots past the paired
        // count, such as slots 3 and 4 in the example above.
        len = m_listItem.Count;
        for (; i < len; i++)
        {
            RedPaperItemData redPaperItem = m_listItem[i];
            redPaperItem.m_objectItem.SetActive(false);
        }

        if (btnRefresh != null)
        {
            btnRefresh.gameObject.SetActive(selfWinStreak > 3);
        }
    }

    public void onClickRefresh()
    {
        refresh();
    }

    public void onClickWheels0()
    {
    }

    public void onClickWheels1()
    {
    }
    
    /// <summary>
    /// Both victory types listed here map to EndlessT0. Any other result type is cast straight to
    /// its int value. The starting EndlessT3 is replaced on every path.
    /// </summary>
    int getEndlessType()
    {
        int endlessType = (int)HMongooseGame.EndlessType.EndlessT3;
        switch (UIGameResult.instance.getType())
        {
            case GameResultInfo.GameResultType.Victory_Training:
            case GameResultInfo.GameResultType.Victory_Emerald:
                endlessType = (int)HMongooseGame.EndlessType.EndlessT0;
                break;
            default :
                endlessType = (int)UIGameResult.instance.getType();
                break;
        }

        return endlessType;
    }

    public void onClickWheels2()
    {
    }

    void OnPayResult(bool result, int param1, int parma2)
    {
        if (result)
        {
        }
    }

}
