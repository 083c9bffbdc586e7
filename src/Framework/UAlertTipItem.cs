using UnityEngine;

// Base of a tip item: shows one message.
public abstract class UAlertTipItem : MonoBehaviour
{
    public abstract void SetText(string tip);
}
