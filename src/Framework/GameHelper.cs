using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The game's helper for ads, pay, analytics, remote switches and objects; ads, billing, logs and remote switches go
// to the stand-ins of stubs/Sdk.
public static class GameHelper
{
    public const int VipItemId = 5001;
    public const int VideoRewardDiamonds = 10;
    public const int VideoRewardCoins = 1000;

    // Set while a run (scene 2) is being played rather than the menu's model view.
    public static bool isGame;

    public static bool isIOS { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }

    // VIP is owning the VIP shop pack.
    public static bool isVIP { get { return DataManager.getCount(VipItemId) > 0; } }

    // A remote switch, from the remote-settings service (stubs/Sdk).
    public static int GetIntParamNet(string key, int def)
    {
        return Sdk.RemoteSettings.GetInt(key, def);
    }

    // Plays a rewarded video; done(true) once it was watched to the end.
    public static void PlayVideoAD(TypeVideoAD type, CallBack_Void_B done)
    {
        Sdk.AdService.ShowVideo(ok => { if (done != null) done(ok); });
    }

    // The page's ad: the banner, or the interstitial of that place.
    public static void ShowDomobAd(TypeVideoAD type)
    {
        if (type == TypeVideoAD.Banner) Sdk.AdService.ShowBanner();
        else Sdk.AdService.ShowInterstitial();
    }

    // The iOS build's interstitial at this place; nothing elsewhere.
    public static void ShowIOSVideo(TypeVideoIOS type)
    {
        if (isIOS) Sdk.AdService.ShowInterstitial();
    }

    // The reward of a watched video: diamonds.
    public static void AddVideoReward()
    {
        DataManager.addCount((int)UResourceType.Diamond, VideoRewardDiamonds);
        USingletonMono<UPanelManager>.Instance.ShowTips("Congratulations you get " + VideoRewardDiamonds + " diamonds");
    }

    // The random reward of a watched video: diamonds or coins.
    public static void AddRdmReward()
    {
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            AddVideoReward();
            return;
        }
        DataManager.addCount((int)UResourceType.Cash, VideoRewardCoins);
        USingletonMono<UPanelManager>.Instance.ShowTips("Congratulations you get " + VideoRewardCoins + " coins");
    }

    // Buys what an IPayData row stands for through the inventory's purchase; the row applies its own effect.
    public static void dealPay(IPayData data, DealReason reason, CallBack_Void_B done = null, PayPosCustom pos = PayPosCustom.AUTO)
    {
        Item item = data == null ? null : data.Iitem;
        UDataBase row = item == null ? null : DataManager.getDataByID(item.itemId);
        if (row == null)
        {
            USingletonMono<UPanelManager>.Instance.ShowTips("This can't be bought.");
            if (done != null) done(false);
            return;
        }
        UDealPayReason payReason = reason == DealReason.Unlock ? UDealPayReason.UNLOCK
            : reason == DealReason.Upgrade ? UDealPayReason.UPLEVEL
            : reason == DealReason.QuickUpgrade ? UDealPayReason.ONKEY_UPLEVEL : UDealPayReason.无;
        DataManager.dealPay(row, payReason, ok =>
        {
            if (ok)
            {
                if (reason == DealReason.QuickReborn) UPlayerUtils.Save("Reborn" + item.itemId, getRebornCount(data) + 1);
                data.dealSuccess(reason, DataManager.getLevel(row));
            }
            if (done != null) done(ok);
        });
    }

    // How many times the row's item was reborn (bought back to its start by a quick reborn).
    public static int getRebornCount(IPayData data)
    {
        return data.Iitem == null ? 0 : UPlayerUtils.GetInt("Reborn" + data.Iitem.itemId, 0);
    }

    public static void sendLogButton(string page, string button, string extra = "")
    {
        Sdk.Analytics.Log("button", page, button, extra);
    }

    public static void addListenerCount(Action<int> listener) { DataManager.addListener(listener); }
    public static void removeListenerCount(Action<int> listener) { DataManager.removeListener(listener); }
    public static void addListenerLevel(Action<int> listener) { DataManager.addListener(listener); }
    public static void removeListenerLevel(Action<int> listener) { DataManager.removeListener(listener); }

    // An empty name hides the image; otherwise the atlas sprite of that name.
    public static void SetSpriteCustom(Image image, string spriteName)
    {
        image.enabled = !string.IsNullOrEmpty(spriteName);
        image.sprite = image.enabled ? ImageUtil.GetSprite(spriteName) : null;
    }

    public static void SetSpriteCustom(Image image, Sprite sprite)
    {
        image.sprite = sprite;
    }

    public static void SetSpriteCustom(Button button, Sprite sprite)
    {
        button.image.sprite = sprite;
    }

    public static void DeleteAllChild(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--) UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
    }

    public static GameObject InstantiateObject(GameObject prefab)
    {
        return UnityEngine.Object.Instantiate(prefab);
    }

    // Models are pooled per model: a copy DestroyObject put back (and not destroyed since) is reused, else create()
    // makes a new one.
    static readonly Dictionary<GameObject, Stack<GameObject>> s_pool = new Dictionary<GameObject, Stack<GameObject>>();

    public static GameObject InstantiateObject(GameObject prefab, GameObject model, Func<GameObject> create, bool inactive)
    {
        Stack<GameObject> pool;
        GameObject go = null;
        if (s_pool.TryGetValue(model, out pool))
            while (go == null && pool.Count > 0) go = pool.Pop();
        if (go == null) go = create();
        go.SetActive(!inactive);
        return go;
    }

    public static void DestroyObject(GameObject obj, GameObject model)
    {
        Stack<GameObject> pool;
        if (!s_pool.TryGetValue(model, out pool)) s_pool[model] = pool = new Stack<GameObject>();
        obj.SetActive(false);
        pool.Push(obj);
    }
}
