using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{

    public Image storeItemImg;
    public Text priceText;
    UDataShop storeData;
    UPayItem payItem;
    public Text goodInfoText;
    public Text btnText;

    /// <summary>
    /// Must run before Refesh or a click, since both read storeData and payItem.
    /// </summary>
    public void Init(UDataShop _storeData)
    {
        storeData = _storeData;
        payItem = DataManager.getPayItem(storeData, UDealPayReason.商品出售,1);
        Refesh();
    }

    public void Refesh()
    {
        ImageUtil.SetSprite(storeItemImg, DataManagerItem.getDataByID(int.Parse(storeData.goodsId)).icon);
        priceText.text = "$"+payItem.priceInRMB.ToString();
        // Tag 1 items show "Owned" instead of a price once the player is VIP.
        if (storeData.tag == 1)
        {
            if (GameHelper.isVIP)
            {
                priceText.text = "Owned";
            }
        }
        goodInfoText.text = storeData.name;
    }

    public void OnStoreItemBtnClick()
    {
        if (storeData.tag == 1)
        {
            if (GameHelper.isVIP)
            {
                return;
            }
        }

        DataManager.dealPay(storeData, UDealPayReason.商品出售, (isConfirm) =>
        {
            if (isConfirm)
            {
                USingletonMono<UPanelManager>.Instance.ShowTips("Purchase successed");
                // Only shop id 5001 grants VIP; other confirmed purchases just show the tip.
                if (storeData.id == 5001)
                {
                    GMGSDK.GMGSDK.SetIsVIP(true);
                    Refesh();
                }
            }

        }, PagesId.商店, 1);
    }
}
