// The game's VIP perks: a VIP player may revive once a day for free.
using System;

public static class VIPManager
{
    const int RevivesPerDay = 1;
    static string Key { get { return "VipResurrect" + DateTime.Now.ToString("yyyyMMdd"); } }

    public static bool canResurrect() { return GameHelper.isVIP && UPlayerUtils.GetInt(Key, 0) < RevivesPerDay; }

    public static void AddResurrectd() { UPlayerUtils.Save(Key, UPlayerUtils.GetInt(Key, 0) + 1); }
}
