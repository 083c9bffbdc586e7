/*
 * A one-key purchase confirmation dialog: Awake stores the latest instance statically, and both
 * the confirm and close buttons go through ClosePage, passing true or false.
 */
using UnityEngine.UI;

/// <summary>
/// 一键购买确认弹窗
/// </summary>
public class PayConfirmDialog : UnityEngine.MonoBehaviour
{
    const string Name = "PayConfirmDialog";

    static PayConfirmDialog instance;

    void Awake()
    {
        instance = this;
    }

    public Image spLogo;
    public Text labMessage;

    int nums;

    void Refresh()
    {
       
    }

    public void OnConfirm()
    {
        ClosePage(true);
    }

    public void OnClose()
    {
        ClosePage(false);
    }

    void ClosePage(bool result)
    {

    }
}
