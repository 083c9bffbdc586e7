/*
 * Button that shows one promotion from PromotionManager, with all setup done in Awake. If there is
 * no data, or promotions are off, it moves each uiItems entry to its nonePos and deactivates
 * itself. Otherwise it sets the Image to the icon or banner texture, hooks up the click and logs
 * the display to the SDK. A click opens the detail panel when hasDetail is set; otherwise the
 * manager opens the link.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(Image))]
public class PromotionBtn : MonoBehaviour {

    public PromotionPos pos;
    public PromotionType btnType;

    public PromotionUIItem[] uiItems;

    public bool hasDetail = false;

    private PromotionManager mgr;
    private PromotionDataVO data;

	void Awake () {
        mgr = PromotionManager.instance;

        data = mgr.GetPromontion (btnType, hasDetail);
        if (data == null || !PromotionManager.instance.CheckIsPromotion())
		{
			Debug.LogError("promotion datanull");
            if (uiItems != null && uiItems.Length > 0) {
                for (int i = 0; i < uiItems.Length; i++) {
                    uiItems [i].rectTrans.localPosition = uiItems[i].nonePos;
                }
            }
            this.gameObject.SetActive (false);

			return; //这里的返回必须要！不然会有奇怪的bug
		}
		Debug.LogError("promotion data fill");

        var img = GetComponent<Image> ();
        Sprite sprite;
        if (btnType == PromotionType.ICON) {
            // The sprite spans the whole texture with a centred pivot; every type other than ICON
            // uses the banner texture.
            sprite = Sprite.Create (data.iconTexture, new Rect (0, 0, data.iconTexture.width, data.iconTexture.height), new Vector2 (0.5f, 0.5f));
            img.sprite = sprite;
        } else {

            sprite = Sprite.Create (data.bannerTexture, new Rect (0, 0, data.bannerTexture.width, data.bannerTexture.height), new Vector2 (0.5f, 0.5f));
            img.sprite = sprite;
        }

		var btn = GetComponent<Button> ();
		btn.onClick.AddListener (OnBtnClick);

        GMGSDK.GMGSDK.SendGamePromotionLog ((int)pos, data.id);
	}

	void OnEnable () {

	}
		
	public void OnBtnClick(){
        if (hasDetail) {
            PromotionDetailUI.OpenUI (pos, data);
        } else {
            mgr.OpenUrl (pos, data);
        }
	}
      
}
