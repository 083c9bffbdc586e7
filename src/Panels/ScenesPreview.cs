using System.Collections.Generic;
using UnityEngine;

// The pool of the little preview stages the menu films for its preview videos, by name; initPoor empties
// it when the menu scene is loaded again (the load destroyed what it held).
public static class ScenesPreview
{
    public static readonly Dictionary<string, GameObject> poor = new Dictionary<string, GameObject>();

    public static void initPoor()
    {
        poor.Clear();
    }
}
