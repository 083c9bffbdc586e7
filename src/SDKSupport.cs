/*
 * A single persistent instance, set in Awake, stores a confirm callback in its DataSuport object
 * and shows sprites looked up by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class SDKSupport : MonoBehaviour {

    public static SDKSupport instance;

    public Sprite[] images;
    
    public void Awake() {
        DontDestroyOnLoad(this.gameObject);
        instance = this;
    }

    DataSuport dataSuport = new DataSuport();

    public static void initSDK(DataSuport.callback_confirm callback) {
        // Calling this before any Awake has run logs an error and drops the callback.
        if (instance == null) {
            Debug.LogError("二次确认框初始化失败");
            return;
        }
        instance.dataSuport.callback = callback;
    }

    public void SetSprite(Image image,string spriteName) {
        if (string.IsNullOrEmpty(spriteName)) {
            image.enabled = false;
        }
        else {
            for (int i = 0; i < images.Length; i++) {
                // The first sprite whose name matches is shown; if none matches, the image is
                // hidden.
                if (spriteName.CompareTo(images[i].name) == 0) {
                    image.enabled = true;
                    image.sprite = images[i];
                    return;
                }
            }
            image.enabled = false;
        }
    }
}
