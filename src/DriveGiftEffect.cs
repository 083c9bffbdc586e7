/*
 * A MonoBehaviour whose two methods forward to the shared DriveGiftUI instance's effect refresh
 * and hide.
 */
using UnityEngine;

public class DriveGiftEffect : MonoBehaviour {

    public void RefeshEffect()
    {
        DriveGiftUI.Instance.RefeshEffect();
    }

    public void HideEffect()
    {
        DriveGiftUI.Instance.HideEffect();
    }
}
