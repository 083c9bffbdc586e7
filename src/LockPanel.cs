/*
 * Shows a lock panel for one scene: it fills its image, text image and text from arrays by scene
 * id and sets up a pay button to unlock the scene. When payment is confirmed, it hides itself and
 * rebuilds EvolveSportUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockPanel : MonoBehaviour
{
    public string[] texts = null;
    public string[] imgNames = null;
    public string[] textImgNames = null;
    public Image img = null;
    public Text text = null;
    public Image textImg = null;

    public PayButtonConfig scenePrice;
    private UDataItem sceneData;

    public void Show(int sceneId)
    {
        gameObject.SetActive(true);
        int start = 301;
        // The index is sceneId minus 302, so scene 302 uses entry 0; ids below 302 give a negative
        // index.
        ImageUtil.SetSprite(img, imgNames[sceneId - start - 1]);
        ImageUtil.SetSprite(textImg, textImgNames[sceneId - start - 1]);
        text.text = texts[sceneId - start - 1];

        sceneData = DataManagerItem.getDataByID(sceneId);
        // The check passed in stays true until the scene data counts as obtained.
        scenePrice.init(DataManager.getPayItem(sceneData, UDealPayReason.unlockScene, 1), () => !DataManager.isGet(sceneData),
            ULanguageManager.GetString("解锁"));
        RoleUI.Instance.loveArea.SetActive(false);
    }

    public void Hide() { gameObject.SetActive(false); }

    public void OnClickBuy()
    {
        DataManager.dealPay(sceneData, UDealPayReason.unlockScene,
        (IsConfirm) => {
            if (IsConfirm)
            {
                Hide();
                EvolveSportUI.Instance.InitUI();
            }
        }, PagesId.解锁场景);
    }

    void OnEnable()
    {
       Init();
    }

    private void Init()
    {
     
    }
}
