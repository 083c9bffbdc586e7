/*
 * Exposes the last-awakened instance through a static field; closing does nothing.
 */
using UnityEngine;

public class NoNetworkAlertViewUI : MonoBehaviour
{
    public static NoNetworkAlertViewUI instance;
    void Awake()
    {
        instance = this;
    }
    public void OnClose()
    {
    }
}
