/*
 * Shows a price either as an item icon with a count or as a free state when the count is zero. The
 * int overload switches the free text, the free button, the icon and the label so that only one of
 * these appears. The pay-item overload picks which price to show and passes it to the int
 * overload.
 */
using UnityEngine;
using UnityEngine.UI;
using UTools;

public class ItemPriceObj : MonoBehaviour
{
    public Image priceIcon;
    public Text priceLabel;
    public GameObject free;
    public GameObject freeUpgradeBtn;
    public void Refresh(int itemId, int count, bool isVideo = false)
    {
        this.gameObject.SetActive(true);
        // A zero count means free. A video offer shows the button instead of the text. Missing
        // free objects are logged as errors rather than thrown.
        if (count == 0) {
            if (isVideo) {
                if (free != null)
                    free.SetActive(false);
                if (freeUpgradeBtn)
                    freeUpgradeBtn.SetActive(true);
                else
                    HowinLog.Error("缺少免费按钮");
            }
            else
            {
                if (freeUpgradeBtn)
                    freeUpgradeBtn.SetActive(false);
                if (free != null)
                {
                    free.SetActive(true);
                }
                else
                    HowinLog.Error("缺少免费字样");
            }
            priceIcon.gameObject.SetActive(false);
            priceLabel.gameObject.SetActive(false);
        }
        else
        {
            if(freeUpgradeBtn)
                freeUpgradeBtn.SetActive(false);
            if (free != null)
            {
                free.SetActive(false);
            }
            ImageUtil.SetSprite(priceIcon, DataManagerItem.getDataByID(itemId).icon);
            priceLabel.text = count.ToString();
            priceIcon.gameObject.SetActive(true);
            priceLabel.gameObject.SetActive(true);
        }
    }

    public void Refresh(UPayItem payItem){
        if (freeUpgradeBtn)
            freeUpgradeBtn.SetActive(false);
        // A positive diamond price takes precedence. Otherwise a coin price of 0 goes to the free
        // branch. If neither condition matches, only the free button is hidden and the rest of the
        // display stays as it was.
        if (payItem.priceInDiamond > 0) {
            Refresh(1, payItem.priceInDiamond);
        } else if (payItem.priceInCoin >= 0) {
            Refresh(2, payItem.priceInCoin);
        }

    }
}
