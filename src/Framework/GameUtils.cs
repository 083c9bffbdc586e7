using UnityEngine;

public static class GameUtils
{
    // One of the given strings at random, skipping empty ones ("" when all are empty).
    public static string RandomString(params string[] options)
    {
        var list = new System.Collections.Generic.List<string>();
        foreach (string s in options) if (!string.IsNullOrEmpty(s)) list.Add(s);
        return list.Count == 0 ? "" : list[Random.Range(0, list.Count)];
    }
}
