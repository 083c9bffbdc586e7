/*
 * Full-screen promotion panel. OpenUI opens it by name and then fills the static instance set in
 * Awake, so the panel must already be awake when SetData runs. Both buttons hide the panel; the
 * open button first has the manager open the link.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromotionDetailUI : MonoBehaviour {

    public const string Name = "PromotionDetailUI";

    public Image img;

    private PromotionManager mgr;
    private static PromotionDetailUI instance;

	void Awake () {
        instance = this;
        mgr = PromotionManager.instance;
	}


    PromotionPos pos;
    PromotionDataVO data;

    void SetData(PromotionPos pos, PromotionDataVO data) {
        this.pos = pos;
        this.data = data;
        // The rect is fixed at 720 by 1280, so imgTexture must be at least that size.
        Sprite sprite = Sprite.Create (data.imgTexture, new Rect (0, 0, 720, 1280), new Vector2 (0.5f, 0.5f));
        img.sprite = sprite;
    }
    public void OnClose() {
        Close ();
    }

    public void OnClickOpen() {
        mgr.OpenUrl (pos, data);
        Close ();
    }

    void Close() {
        USingletonMono<UPanelManager>.Instance.HidePanel(Name);
    }

    public static void OpenUI(PromotionPos pos, PromotionDataVO data) {
        USingletonMono<UPanelManager>.Instance.OpenPanel (Name);
        instance.SetData (pos, data);
    }

}
