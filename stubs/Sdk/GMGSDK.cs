// Stand-in for the GMG platform SDK (namespace GMGSDK): VIP flag, exit, store/complaint pages, cross-promotion, and the SDKCallback the game registers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GMGSDK
{
    // What the SDK asks of the game; the game's start registers its implementation with GMGSDK.SetCallback.
    public interface SDKCallback
    {
        int GetGameLevel(bool isMax);
        int GetMaxScore();
        string GetUserData();
        void JumpPage(string data);
        void OnGotServerData(string data, List<GRewardItem> items);
        void OnMailCountChanged(int count);
        void ShowTips(string tip);
        void UseUIMode(int modeId);
    }

    // An item the operations server would hand out (never sent here: there is no server).
    public class GRewardItem
    {
        public int id;
        public int count;
    }

    public static class GMGSDK
    {
        static SDKCallback callback;
        public static bool IsVIP { get; private set; }

        public static void SetCallback(SDKCallback cb)
        {
            callback = cb;
            Debug.Log("[GMGSDK] game callback registered");
        }

        public static void SetIsVIP(bool isVIP)
        {
            IsVIP = isVIP;
            Debug.Log("[GMGSDK] VIP = " + isVIP);
        }

        // The SDK's exit dialog; it reports the player's level and best score with it, asked through the callback.
        public static void ExitGame()
            => Debug.Log("[GMGSDK] exit dialog asked for" + (callback == null ? "" : " (level " + callback.GetGameLevel(true) + ", best score " + callback.GetMaxScore() + ")"));
        public static void jumpToGP() => Debug.Log("[GMGSDK] store rating page asked for");
        public static void showComplaintDialog() => Debug.Log("[GMGSDK] complaint dialog asked for");
        // No network: the promotion list comes back empty.
        public static void GetGamePromotionData(bool isTest, int type, Action<List<GameShowData>> callback) => callback?.Invoke(new List<GameShowData>());
        public static void SendGamePromotionLog(int pos, int id) => Debug.Log("[GMGSDK] promotion log: pos " + pos + ", id " + id);
    }
}

// One cross-promotion entry as the SDK hands it to the game.
public class GameShowData
{
    public int id;
    public string title, description, downloadUrl, icon, img, banner;
    public Action<int> clickEvt;
}
