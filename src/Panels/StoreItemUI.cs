using UnityEngine;
using UnityEngine.UI;

// One goods slot of the store page: icon, count and price of a StoreItemModel, and a discount badge.
public class StoreItemUI : MonoBehaviour
{
    public Image icon;
    public Text countText;
    public Text priceText;
    public GameObject discountObj;

    public void BindItem(StoreItemModel item)
    {
        ImageUtil.SetSprite(icon, item.iconName);
        countText.text = "x" + item.count;
        priceText.text = item.price;
        discountObj.SetActive(item.discounts);
    }
}
