using UnityEngine;

// The game's log: the arguments joined by spaces, to the engine's console.
// (A class, not static: namespace Howin has a HowinLog deriving from it for the Howin.HowinLog callers.)
public class HowinLog
{
    protected HowinLog() { }
    public static void Log(params object[] args) { Debug.Log(string.Join(" ", args)); }
    public static void Warning(params object[] args) { Debug.LogWarning(string.Join(" ", args)); }
    public static void Error(params object[] args) { Debug.LogError(string.Join(" ", args)); }
}
