using UnityEngine;

namespace Common
{
    // Sends a game event; no code in the game listens to one, so it is only logged.
    public static class UGameEventDispatcher
    {
        public static void dispatcherEvent(object sender, UGameEvent evt)
        {
            Debug.Log("Event: " + evt.tag);
        }
    }
}
