// The game's save store: typed keys over the engine's PlayerPrefs.
using UnityEngine;

public static class UPlayerUtils
{
    /// <summary>
    /// def comes back for a key never saved; UGameDataManager passes GameData.Default(key) here.
    /// </summary>
    public static int GetInt(string key, int def = 0) { return PlayerPrefs.GetInt(key, def); }
    public static float GetFloat(string key, float def = 0f) { return PlayerPrefs.GetFloat(key, def); }
    public static string GetString(string key, string def = "") { return PlayerPrefs.GetString(key, def); }
    /// <summary>
    /// PlayerPrefs keeps one value per key, so each Save replaces whatever that key held before.
    /// </summary>
    public static void Save(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static void Save(string key, float value) { PlayerPrefs.SetFloat(key, value); }
    public static void Save(string key, string value) { PlayerPrefs.SetString(key, value); }
    public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
}
