using System.Collections.Generic;
using UnityEngine;

// Shared yield instructions, so coroutines don't allocate a new one each time.
public static class Yielders
{
    public static readonly WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();
    static readonly Dictionary<float, WaitForSeconds> s_waits = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds GetWaitForSeconds(float seconds)
    {
        WaitForSeconds w;
        if (!s_waits.TryGetValue(seconds, out w)) s_waits[seconds] = w = new WaitForSeconds(seconds);
        return w;
    }
}
