/*
 * Exposes the last awakened instance statically and lets callers enable or disable its assigned
 * AudioListener.
 */
using UnityEngine;

public class UICameraListener : MonoBehaviour {
    private static UICameraListener instance;
    public static UICameraListener Instance
    {
        get
        {
            return instance;
        }
    }

    public AudioListener uiAudioListener;

    public Camera camera;


    void Awake()
    {
        // A later Awake overwrites this; before any Awake, Instance is null.
        instance = this;
    }

    public void SetUIAudioListenerState(bool isEnabled) {
        uiAudioListener.enabled = isEnabled;
    }

}
