// The game's data controller: fight-value factor, games played, tutorial finger, wing shown, save before a scene change.
using UnityEngine;

public class DataController
{
    public static readonly DataController instance = new DataController();
    public static bool s_isShowWing = true;

    // Factor the screens multiply their fight values by.
    public int FightValue = 1;
    // What the small preview camera renders into (no renderer here: stays empty).
    public Texture m_render;

    public int GameTimes
    {
        get { return UPlayerUtils.GetInt("GameTimes", 0); }
        set { UPlayerUtils.Save("GameTimes", value); }
    }

    public bool isShowFinger() { return !DataManagerSpeak.IsGuideOver; }
    public string GetBuyButtonText() { return UIUtil.getBuyBtnText(); }
    public void SaveGameData(bool a, bool b) { PlayerPrefs.Save(); }
}
