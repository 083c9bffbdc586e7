// Stand-in for the ad, billing, analytics and remote-settings services under the game's GameHelper: videos count as
// watched, payments fail, events print, every remote switch keeps the default the game gives (no server here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sdk
{
    public static class AdService
    {
        static readonly List<Action> due = new List<Action>();
        static bool hooked;

        // Plays nothing; on the next frame reports that the video was watched to the end.
        public static void ShowVideo(Action<bool> done)
        {
            Debug.Log("[Ads] video shown (stand-in: watched to the end)");
            if (!hooked)
            {
                hooked = true;
                EngineHost.AddTicker(Flush);
            }
            due.Add(() => done?.Invoke(true));
        }
        public static void ShowBanner() { }
        public static void ShowInterstitial() { }

        static void Flush()
        {
            if (due.Count == 0) return;
            var now = due.ToArray();
            due.Clear();
            foreach (var a in now) a();
        }
    }

    public static class BillingService
    {
        internal static bool Paid { get; private set; }

        // For tests only: makes purchases and restores answer paid (true) or unpaid (false, the default).
        public static void TestSetResult(bool paid) => Paid = paid;

        public static void Buy(string productId, Action<bool> done)
        {
            Debug.Log("[Billing] buy " + productId + ": " + (Paid ? "paid" : "failed"));
            done?.Invoke(Paid);
        }
        public static void Restore(Action<bool> done)
        {
            Debug.Log("[Billing] restore: " + (Paid ? "restored" : "failed"));
            done?.Invoke(Paid);
        }
    }

    public static class Analytics
    {
        public static void Log(string evt, params object[] args)
            => Debug.Log("[Analytics] " + evt + (args == null || args.Length == 0 ? "" : " " + string.Join(", ", args)));
    }

    public static class RemoteSettings
    {
        // The server's integer value for key; with no server, the default.
        public static int GetInt(string key, int def) => def;
    }
}
