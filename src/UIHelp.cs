/*
 * A help panel that opens through the panel manager, fills its labels with the shared help text
 * and the user ID on Start, and hides itself on close.
 */
using UnityEngine;
using UnityEngine.UI;
using USDKUtils;


public class UIHelp : UPanelBase<UIHelp>
{
    const string c_name = "UIHelp";
    public Text help;
    public Text uidText;

    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
    }

    //========= Unity functions ========= 
    public override void _Awake()
    {
        base._Awake();
        // Makes the back action run OnClose, so it hides the panel just like the close button.
        specialBackFunction = OnClose;
    }

    void Start()
    {
        help.text = UCommon.HelpText;
        uidText.text = UUser.UID;
    }

    //========= button call functions ========= 

    public void OnClose()
    {
        HidePanelSelf(true);
    }



}
