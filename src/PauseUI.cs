/*
 * A pause dialog built on UPanelBase. Show opens it through UPanelManager and then positions it;
 * enabling it shows a pause ad and opens its Popup, and disabling it also hides the task panel.
 * Closing destroys this popup and the pause task popup at once and resumes the game, while the
 * menu button stops the sound groups and shows the game result instead. The stars mirror
 * GameTipUI.starNum.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UTools;

public class PauseUI : UPanelBase<PauseUI>
{
    public const string c_name = "PauseUI";
    public Text currentCoin = null;
    public Text currentDebris = null;
    public Text currentTimes = null;

    //-----endlessmodel
    public Image m_spriteBox;
    public Text m_labelName;
    GameModel m_endlessType;
    public Sprite m_spriteScore;
    public GameObject centerObj;

    public List<GameObject> starObjLst;
    int starNum;

    public List<Text> targetTextLst;
    public static PauseUI instance
    {
        get { return Instance; }
    }

    //-------------
    public static void Show(bool isCenter = false)
    {
        // The panel is opened first so that the instance exists before init moves it.
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null, true);
        instance.init(isCenter);
    }

    private void init(bool isCenter = false)
    {
        if (isCenter)
        {
            // Centered mode fixes the content's offsets from its parent's edges; without the flag
            // the authored layout is kept.
            centerObj.GetComponent<RectTransform>().offsetMax = new Vector2(-517,-535);
            centerObj.GetComponent<RectTransform>().offsetMin = new Vector2(517, 660);
        }
    }
    public override void _Awake()
    {
        base._Awake();
        // The back action is routed to OnClose, so it resumes the game as well.
        specialBackFunction = () =>
        {
            OnClose();
        };
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        GameHelper.ShowDomobAd(TypeVideoAD.TYPE_PAUSE_AD);
        Popup popup = GetComponent<Popup>();
        if (popup)
            popup.Open(true);
    }

    public override void _OnDisable()
    {
        base._OnDisable();
        USingletonMono<UPanelManager>.Instance.HidePanel(TaskPanelUI.c_name, false);
        HidePanelSelf(true);
    }
    //-------endlessmodel----------
    private void Refresh()
    {
        m_labelName.name = "宝箱:";
        GameHelper.SetSpriteCustom(m_spriteBox,m_spriteScore);
        currentTimes.text = LTUIInterface.instance.GetPlayerRunTime();
    }
    //-------------
    public void OnClose()
    {
        Popup popup = GetComponent<Popup>();
        // When the pause task panel exists, its popup is destroyed first so it does not outlive
        // the pause dialog.
        if (TaskPanelUI_pause.Instance)
        {
            Popup taskPopup = TaskPanelUI_pause.Instance.GetComponent<Popup>();
            if (taskPopup)
            {
                taskPopup.RunPopupDestroyImme();
            }
        }
        if (popup)
        {
            popup.RunPopupDestroyImme();
        }
        HidePanelSelf(true);
        LTUIInterface.instance.ResumeGame(true);
    }

    //退出按钮
    public void OnClickMenu()
    {
        // Stops the effect, music and UI groups, then resumes everything so the result screen
        // starts unpaused; the flag asks MusicManager to play background music again.
        USoundManager.StopGroup("FX");
        USoundManager.StopGroup("Music");
        USoundManager.StopGroup("UI");
        USoundManager.ResumeAll("");
        MusicManager.isNeedPlayBgm = true;
        UIGameResult.Show(null, false);

        USingletonMono<UPanelManager>.Instance.HidePanel(TaskPanelUI_pause.c_name, false);
        Popup popup = GetComponent<Popup>();
        if (popup)
            popup.Close(true);

    }
    public void callback_menu(bool isOK)
    {

        // Confirming logs the button, hides the pause panel, task panel and run UI, and ends the
        // level through ModelLevelUIController; declining only hides the two panels.
        if (isOK)
        {
            GameHelper.sendLogButton(c_name, "主界面", "");
            HidePanelSelf(true);
            USingletonMono<UPanelManager>.Instance.HidePanel(TaskPanelUI.c_name, false);
            GameRunUI.Hide(false);
            MusicManager.isNeedPlayBgm = true;
            ModelLevelUIController.ModelLevelImpl.OnGameOver(0,2);
        }
        else
        {
            HidePanelSelf(true);
            USingletonMono<UPanelManager>.Instance.HidePanel(TaskPanelUI.c_name, false);
        }
    }

    public void RefeshStar()
    {
        starNum = GameTipUI.starNum;
        for (int i = 0; i < starObjLst.Count; i++)
        {
            // Star i shows only while i is below starNum, so starNum n lights n stars, and zero
            // lights none.
            if (i >= starNum || starNum == 0)
            {
                starObjLst[i].SetActive(false);
            }
            else
            {
                starObjLst[i].SetActive(true);
            }
        }
    }

    public void SetStarText(int num,Text text)
    {
    }

}
