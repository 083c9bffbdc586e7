using UnityEngine;

// The game's second log family (same as HowinLog).
public static class DortanorLog
{
    public static void Log(params object[] args) { Debug.Log(string.Join(" ", args)); }
    public static void Warning(params object[] args) { Debug.LogWarning(string.Join(" ", args)); }
    public static void Error(params object[] args) { Debug.LogError(string.Join(" ", args)); }
}
