/*
 * Closing routes to OnConfirm, so both actions share one handler.
 */
using UnityEngine;

public class NetworkAlert : MonoBehaviour
{
    public void OnConfirm()
    {

    }

    public void OnClose()
    {
        OnConfirm();
    }
}
