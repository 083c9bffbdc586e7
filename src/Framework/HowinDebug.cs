using UnityEngine;

// Debug-only error log.
public static class HowinDebug
{
    public static void LogError(object message) { Debug.LogError(message); }
}
