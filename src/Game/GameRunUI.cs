using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// Game core: the in-run screen: the HUD (score, coins, health, pause), the flower bar and the small
// overlays (water, prop, trail, task finished).
public class GameRunUI : UPanelBase<GameRunUI>
{
    public GameNormalUI m_normalUI;
    public GameRunFlower flowerUI;
    public GameObject waterObj;
    public GameObject propObj;
    public Image propImg;

    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null, false);
        Instance.m_normalUI.InitNpcItem();
        Instance.m_normalUI.Show();
        Instance.flowerUI.Show(false);
    }

    // The back key pauses the run, as the pause button does.
    public override void _Awake()
    {
        base._Awake();
        specialBackFunction = OnClickPauseBtn;
    }

    // The pause button: the run stops and the pause screen opens (with the current task above it); PauseUI's close resumes.
    public void OnClickPauseBtn()
    {
        if (!LTUIInterface.instance.PauseGame()) return;
        SetState(false);
        TaskPanelUI_pause.Show();
    }

    public static void Hide(bool isDestroy)
    {
        if (Instance != null) Instance.HidePanelSelf(isDestroy);
    }

    // The HUD shows while the run goes on.
    public void SetState(bool isRunning) { m_normalUI.gameObject.SetActive(isRunning); }

    public void setVisibleForGame(bool visible) { gameObject.SetActive(visible); }

    public void ShowTaskFinish() { m_normalUI.taskFinish.SetActive(true); }

    public void ShowFlower(bool show) { flowerUI.Show(show); }

    public void ShowWaterAnima(float time) { StartCoroutine(ShowFor(waterObj, time)); }

    IEnumerator ShowFor(GameObject obj, float time)
    {
        obj.SetActive(true);
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }

    public void HideProp(bool hide) { propObj.SetActive(!hide); }

    public void SetPropInfo(string spriteName)
    {
        propObj.SetActive(true);
        ImageUtil.SetSprite(propImg, spriteName);
    }

    public void SetTrail(Vector3 position, int trailId) { EffectControl.Play("Trail" + trailId, position); }

    // The HUD counts the picked coins again (after a privilege changed what counts).
    public void RefreshCollectCoin() { m_normalUI.Show(); }
}
