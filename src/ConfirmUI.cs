/*
 * Shows a reusable confirmation dialog with a title, an optional sprite or info text, one or two
 * buttons and optional pointing-finger hints, then reports the player's choice through a bool
 * callback. Show and ShowVideo open the panel through UPanelManager, fill the singleton Instance
 * with init, and record whether the dialog is a plain confirmation (m_type None) or a video-ad
 * offer. The click handlers read m_type and the cancel label text to decide whether to play a
 * video ad and grant coins or a diamond reward, then report to m_callback and close the Popup
 * component. Button home positions are cached once and reused for the one-button and two-button
 * layouts.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmUI : UPanelBase<ConfirmUI>
{
    public const string c_name = nameof(ConfirmUI);
    /// <summary>
    /// The video ad type requested; both video calls in this class pass this same
    /// value.
    /// </summary>
    private const TypeVideoAD c_videoAdType = TypeVideoAD.计费不足提示框;
    [HowinInspectorLabel("提示标题")]
    public Text m_labelTitle;
    [HowinInspectorLabel("提示标志图片")]
    public Image m_spriteItem;
    [HowinInspectorLabel("确认按钮")]
    public GameObject m_buttonOK;
    [HowinInspectorLabel("取消按钮")]
    public GameObject m_buttonCancel;
    [HowinInspectorLabel("确认小手指图片")]
    public GameObject m_objectFingerOK;
    [HowinInspectorLabel("取消小手指图片")]
    public GameObject m_objectFingerCancel;
    [HowinInspectorLabel("确认按钮文本")]
    public Text m_labelOK;
    [HowinInspectorLabel("取消按钮文本")]
    public Text m_labelCancel;
    [HowinInspectorLabel("二次确认信息文本")]
    public Text m_labelInfo;
    [HowinInspectorLabel("视频标志")]
    public GameObject adsFreeIcon;
    /// <summary>
    /// Receives true only when OK is pressed on a plain confirmation; every other exit in this
    /// class passes false.
    /// </summary>
    CallBack_Void_B m_callback;
    public Text m_labelInfoItem;
    public List<GameObject> m_listOne;
    public List<GameObject> m_listTwo;
    /// <summary>
    /// Cached home positions of the two buttons; Vector3.zero means not yet recorded, see
    /// initPosition.
    /// </summary>
    Vector3 m_vec3OK = Vector3.zero;
    Vector3 m_vec3Cancel = Vector3.zero;
    /// <summary>
    /// Invoked with null from OnClose when the dialog is in video mode; nothing in this class
    /// assigns it.
    /// </summary>
    public static CallBack_Void_callbackVB s_callbackStore;
    /// <summary>
    /// None marks a plain confirmation; any other value switches OK and close to the video-ad
    /// behaviour.
    /// </summary>
    TypeVideo m_type;
    public static void Show(string title, string info, string spriteName, string ok, string cancel, CallBack_Void_B callback, bool fingerOK = false, bool fingerCancel = false, int depth = -1, bool isScoreCoin = false)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        // -1 resets the whole position to the origin, while another depth keeps x and y and sets
        // z; init then sets z to -5500 in both cases.
        if (depth == -1)
        {
            Instance.transform.localPosition = Vector3.zero;
        }
        else
        {
            Instance.transform.localPosition = new Vector3(Instance.transform.localPosition.x, Instance.transform.localPosition.y, depth);
        }
        Instance.m_type = TypeVideo.None;
        Instance.init(title, info, spriteName, ok, cancel, callback, fingerOK, fingerCancel);
        // The video icon shows unless isScoreCoin is true; ShowVideo leaves it as the last call
        // set it.
        Instance.adsFreeIcon.SetActive(!isScoreCoin);
    }

    public static void ShowVideo(string title, string info, string spriteName, string ok, string cancel, CallBack_Void_B callback, bool fingerOK = false, bool fingerCancel = false, int depth = -1, TypeVideo type = TypeVideo.None)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        if (depth == -1)
        {
            Instance.transform.localPosition = Vector3.zero;
        }
        else
        {
            Instance.transform.localPosition = new Vector3(Instance.transform.localPosition.x, Instance.transform.localPosition.y, depth);
        }
        // Unlike Show, this keeps the given type, so OK and close take the video-ad paths below.
        Instance.m_type = type;
        Instance.init(title, info, spriteName, ok, cancel, callback, fingerOK, fingerCancel);
    }

    public override void _OnEnable()
    {
        base._OnEnable();
        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.Open();
    }
    public override void _Awake()
    {
        base._Awake();
        // Back handling goes to OnCloseX, which closes the popup first and then reports false.
        specialBackFunction = OnCloseX;
    }
    public override void _OnDisable()
    {
        base._OnDisable();
        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.RunPopupDestroyImme();
        HidePanelSelf(false);
    }

    protected void init(string title, string info, string spriteName, string ok, string cancel, CallBack_Void_B calback, bool fingerOK, bool fingerCancel)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -5500);
        m_callback = calback;
        // Must run before RefreshButton, which places the buttons from the cached positions.
        initPosition();
        RefreshTitleInfoItem(title, info, spriteName);
        RefreshFinger(fingerOK, fingerCancel);
        RefreshButton(ok, cancel);
    }

    void initPosition()
    {
        // Only the first non-zero reading is kept, so later moves made by RefreshButton are not
        // read back as home positions.
        if (m_vec3OK == Vector3.zero)
        {
            m_vec3OK = m_buttonOK.transform.localPosition;
        }
        if (m_vec3Cancel == Vector3.zero)
        {
            m_vec3Cancel = m_buttonCancel.transform.localPosition;
        }
    }

    void RefreshTitleInfoItem(string title, string info, string item)
    {
        // A null or empty title falls back to "Hint".
        if (string.IsNullOrEmpty(title))
        {
            title = "Hint";
        }
        m_labelTitle.text = title;
        GameHelper.SetSpriteCustom(m_spriteItem, item);
        // With no sprite name the info text's parent is shown; with one, that info block is
        // hidden, leaving the sprite set above.
        if (string.IsNullOrEmpty(item))
        {
            m_labelInfo.text = info;
            m_labelInfo.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            m_labelInfo.transform.parent.gameObject.SetActive(false);
        }
    }

    void RefreshButton(string ok, string cancel)
    {
        m_labelOK.text = ok;
        m_labelCancel.text = cancel;
        // A null or empty cancel label selects the one-button layout, with OK centred halfway
        // between both cached positions, e.g. OK at (-100,0,0) and Cancel at (100,0,0) put OK at
        // (0,0,0).
        if (string.IsNullOrEmpty(cancel))
        {
            foreach (GameObject item in m_listTwo)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in m_listOne)
            {
                item.SetActive(true);
            }
            m_buttonOK.transform.localPosition = (m_vec3OK + m_vec3Cancel) / 2f;
        }
        else
        {
            foreach (GameObject item in m_listOne)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in m_listTwo)
            {
                item.SetActive(true);
            }
            // Two-button mode restores both buttons to their cached positions, undoing any earlier
            // centring.
            m_buttonOK.transform.localPosition = m_vec3OK;
            m_buttonCancel.transform.localPosition = m_vec3Cancel;
        }
    }

    void RefreshFinger(bool fingerOK, bool finggerCancel)
    {
        m_objectFingerOK.SetActive(fingerOK);
        m_objectFingerCancel.SetActive(finggerCancel);
    }

    public void OnClose()
    {
        // In video mode the panel is hidden through UPanelManager and s_callbackStore gets null
        // before m_callback hears false.
        if (m_type != TypeVideo.None)
        {
            Hide();
            if (s_callbackStore != null)
            {
                s_callbackStore(null);

            }
        }
        if (m_callback != null)
        {
            m_callback(false);
        }
        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.Close(false);
    }

    public void OnCloseX()
    {
        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.Close(false);
        if (m_callback != null)
        {
            m_callback(false);
        }
    }

    public void OnClickOK()
    {
        // In video mode m_callback gets false at once, without waiting for the ad; the reward is
        // granted later and only if the ad reports success.
        if (m_type != TypeVideo.None)
        {
            GameHelper.PlayVideoAD(c_videoAdType, (isOK) =>
            {
                if (isOK)
                {
                    // Coin grants 1000 coins and opens RewardConfirmUI to show them; Diamond uses
                    // GameHelper.AddVideoReward; any other type grants nothing.
                    switch (m_type)
                    {
                        case TypeVideo.Coin:
                            DataManager.addCount(DataManager.getDataByID((int)ItemIDCustom.Coin), 1000);
                            RewardConfirmUI.Show((int)ItemIDCustom.Coin, 1000, "tip", "Congratulations");
                            break;
                        case TypeVideo.Diamond:
                            GameHelper.AddVideoReward();
                            break;
                    }
                }
            });
            if (m_callback != null)
            {
                m_callback(false);
            }
        }
        else
        {
            if (m_callback != null)
            {
                m_callback(true);
            }
        }

        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.Close(false);
    }

    public void OnClickCancle()
    {
        // On iOS, cancel never offers an ad and behaves like OnClose.
        if (GameHelper.isIOS)
        {
            OnClose();
        }
        else
        {
            int cancleType = 0;
            // The reward kind is read from the cancel button text; "diamonds" is tested first, so
            // a label with both words gives 1, and a label with neither gives 0 and simply closes.
            if (m_labelCancel.text.Contains("diamonds"))
            {
                cancleType = 1;
            }
            else if (m_labelCancel.text.Contains("coins"))
            {
                cancleType = 2;
            }
            if (cancleType != 0)
            {
                GameHelper.PlayVideoAD(c_videoAdType, (isOK) =>
                {
                    if (isOK)
                    {
                        switch (cancleType)
                        {
                            // Case 2 (coins) adds 1000 coins and shows a tip; case 1 (diamonds)
                            // uses the same reward call as TypeVideo.Diamond.
                            case 2:
                                DataManager.addCount(DataManager.getDataByID((int)ItemIDCustom.Coin), 1000);
                                USingletonMono<UPanelManager>.Instance.ShowTips("Congratulations you get 1000 coins");
                                break;
                            case 1:
                                GameHelper.AddVideoReward();
                                break;
                        }
                    }
                });
            }
            else
            {
                OnClose();
            }
            // The video path reports false here; the no-video path already did so in OnClose.
            if (cancleType != 0 && m_callback != null)
            {
                m_callback(false);
            }
        }
    }

    public static void Hide()
    {
        USingletonMono<UPanelManager>.Instance.HidePanel(c_name);
    }
}
