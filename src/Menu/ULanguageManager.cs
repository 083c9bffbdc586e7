// The game's texts by key: Resources/Data/ULanguage (tab-separated, first line "key" and one column a
// SystemLanguage name); a key or language the table lacks reads as the key itself.
using System.Collections.Generic;
using UnityEngine;

public static class ULanguageManager
{
    static SystemLanguage language = SystemLanguage.English;
    static Dictionary<string, string[]> rows;
    static string[] header;

    public static void SetLanguage(SystemLanguage lang) { language = lang; }

    public static string GetString(string key)
    {
        if (rows == null)
        {
            rows = new Dictionary<string, string[]>();
            TextAsset asset = Resources.Load<TextAsset>("Data/ULanguage");
            string[] lines = asset != null ? asset.text.Replace("\r", "").Split('\n') : new string[0];
            header = lines.Length > 0 ? lines[0].Split('\t') : new string[0];
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split('\t');
                if (cells[0].Length > 0) rows[cells[0]] = cells;
            }
        }
        string[] row;
        int col = System.Array.IndexOf(header, language.ToString());
        return rows.TryGetValue(key, out row) && col > 0 && col < row.Length ? row[col] : key;
    }
}
