// Stand-in for the USDKUtils platform SDK: user id, device/service pages, page and game logs, and real-money payment (always unpaid).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace USDKUtils
{
    public static class UUser
    {
        // Made once, then kept in the saved data.
        public static string UID
        {
            get
            {
                string id = PlayerPrefs.GetString("USDK_UID", "");
                if (id == "")
                {
                    id = new System.Random().Next(10000000, 99999999).ToString();
                    PlayerPrefs.SetString("USDK_UID", id);
                    PlayerPrefs.Save();
                }
                return id;
            }
        }
    }

    public static class UCommon
    {
        public static bool IsHaveInternet => true;
        public static bool HaveMoreGame => true;
        public static string HelpText => "Help and customer service are provided by the platform SDK, which is not part of this build.";
        public static void StartMoreGame() => Debug.Log("[USDK] more-games page asked for");
        public static void OpenKefu() => Debug.Log("[USDK] customer service page asked for");
        public static void ShowActivityPage(bool show) => Debug.Log("[USDK] activity page asked for (" + show + ")");
        public static void InitOperator() => Debug.Log("[USDK] operator init asked for");
    }

    public static class ULogSender
    {
        public static void SendPageLog(bool immediately, string page, string value, string extra = "")
            => Debug.Log("[USDK log] page " + page + ": " + value + (string.IsNullOrEmpty(extra) ? "" : " " + extra));
        public static void SendStartGameLog() => Debug.Log("[USDK log] game start");
        public static void SendGameOverLog(bool finished, int revives, double distance, double score, int seconds, int coins)
            => Debug.Log("[USDK log] game over: finished " + finished + ", revives " + revives + ", distance " + distance + ", score " + score + ", time " + seconds + "s, coins " + coins);
    }

    public delegate void UPayCallback(UPayResult result, int itemId, int itemCount);

    public static class UPay
    {
        // The price of a diamond pack is built from its size: one yuan per 100 (e.g. 70 diamonds cost 0.7).
        public static UPayItem GetPayConfigItem(int itemId, int count, UDealPayReason reason, bool discount)
            => new UPayItem { itemId = itemId, itemCount = count, reason = reason, priceInRMB = count / 100f };

        // Real-money payment: answers unpaid with PAY_FAILED, unless a test set Sdk.BillingService.TestSetResult(true).
        public static void Buy(UPayItem item, int itemId, int itemCount, int pageId, bool showConfirm, UPayCallback callback, bool addToUserData)
        {
            bool paid = Sdk.BillingService.Paid;
            Debug.Log("[USDK pay] buy item " + itemId + " x" + itemCount + (item != null ? " for " + item.priceInRMB : "") + ": " + (paid ? "paid" : "failed"));
            callback?.Invoke(paid ? new UPayResult { code = UPayResultCode.DEAL_DATA_SYSTEM, message = "paid" }
                                  : new UPayResult { code = UPayResultCode.PAY_FAILED, message = "payment not available" }, itemId, itemCount);
        }
    }
}

// A price as the pay configuration gives it: in coins, diamonds, fragments or real money.
public class UPayItem
{
    public int itemId, itemCount;
    public UDealPayReason reason;
    public int priceInCoin, priceInDiamond;
    public float priceInRMB;
    public List<UInternalItem> priceInFragments;
}

public class UInternalItem
{
    public int itemId;
    public int Count;
}

public class PayConfigItem
{
    public int id;
    public float priceInRMB;
}

public class UPayResult
{
    public UPayResultCode code;
    public string message;
}

public enum UPayResultCode { DEAL_DATA_SYSTEM, PAY_FAILED, PAY_CANCEL }

// Why a price is asked for or paid (the callers' names, Chinese ones included).
public enum UDealPayReason
{
    无, BUY, buy, GET, NEW, UNLOCK, unlockScene, UP, UPGRADE, upGrade, UP_GRADE, UPLEVEL, LEVEL_UP, LEVEL_UP_MAX, ONKEY_UPLEVEL,
    useItem, Resurrect, 买武器, 武器升级, 武器一键满级, 动画结束, 坐骑喂养, 商品出售, 金币购买
}
