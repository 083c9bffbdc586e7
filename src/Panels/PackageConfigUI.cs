// The settings of one gift-pack page: the shop row it sells, and (for every pack page) which claim wording
// to show: 0 the page's own, 1 and 2 a fixed "claim now" text (2 also without the price line).
public class PackageConfigUI
{
    public static int s_isShowSpecialText;
    public int shopId;

    public bool isGet()
    {
        return DataManager.isGet(DataManagerShop.getDataByID(shopId));
    }
}
