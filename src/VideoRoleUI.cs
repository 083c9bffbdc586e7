/*
 * Panel that counts watched video ads toward unlocking a role. Show opens it by name through the
 * panel manager. On enable it plays the enter animation and stages the hit object, slash fill and
 * bottom controls on timers. Each successful ad raises the shared UnlockRoleVideoCount and
 * refreshes the tip. Once that count reaches lookVideoCount, clicking adds 1 to count 1005 and
 * opens the new-role panel.
 */
using Data;
using UnityEngine;
using LocalRank;
using UnityEngine.UI;
using ViewSystem;
using MissionSystem;
using DG.Tweening;
using UnityEngine.Events;

public class VideoRoleUI : UPanelBase<VideoRoleUI>
{
    public const string c_name = "VideoRoleUI";
    public Animator anima;
    public GameObject bottom;
    public GameObject hitGo;
    public GameObject CloseBtn;
    public GameObject freeAdBtn;
    public GameObject ReciveAd;
    public Image SlashImg;


    public Text tipText;

    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        return;


    }

    public override void _OnEnable()
    {
        base._OnEnable();
        Popup popup = GetComponent<Popup>();
        if (popup) popup.Open();
        // Routes the panel's back action to OnClose, so going back also destroys the popup and
        // refreshes RoleUI.
        specialBackFunction = OnClose;
        Refresh();
        Instance.Refreshmodel();
        // Timeline from enable: hitGo appears at 1.7 s, and the slash fill starts at 2 s and runs
        // 0.4 s. Bottom and CloseBtn appear 0.2 s after the 2 s call completes, at about 2.2 s.
        DOVirtual.DelayedCall(1.7f, () =>
        {
            hitGo.SetActive(true);
        });
        DOVirtual.DelayedCall(2f, () => { showSlashAnima(); }).OnComplete(() => {
            DOVirtual.DelayedCall(0.2f, () => { bottom.SetActive(true); CloseBtn.SetActive(true); });
            });


    }

    public void OnClickVideo()
    {
        // Closing right after opening the new-role panel keeps this panel from staying open behind
        // it.
        if (LTUIInterface.instance.UnlockRoleVideoCount >= LTUIInterface.instance.lookVideoCount)
        {
            DataManager.addCount(1005, 1);
            NewRoleUI.Show(1005, -5000);
            
            OnClose();
            return;
        }

        GameHelper.PlayVideoAD(TypeVideoAD.NoviceUnlockRole, callback_video);
    }

    void Refresh()
    {
        // Same threshold as OnClickVideo, so the shown buttons match what a click will do. Below
        // it, a count of 2 reads "get by watching 2/5 videos".
        if (LTUIInterface.instance.UnlockRoleVideoCount>=LTUIInterface.instance.lookVideoCount)
        {
  
                tipText.text = "You can get me Now!";
                freeAdBtn.SetActive(false);
            ReciveAd.SetActive(true);
        }
        else
        {
            ReciveAd.SetActive(false);
            tipText.text = "get by watching " + LTUIInterface.instance.UnlockRoleVideoCount + "/5 videos";
         
        }
    }

    public void callback_video(bool isResult)
    {
        if (isResult)
        {
            // Only a completed ad counts. Refresh runs either way, so the tip always shows the
            // current count.
            LTUIInterface.instance.UnlockRoleVideoCount += 1;
        }
        Refresh();
    }

    public void OnClose()
    {
        Popup popup = GetComponent<Popup>();
        if (popup) popup.RunPopupDestroyImme();
        HidePanelSelf();
        if (RoleUI.Instance != null)
        {
            RoleUI.Instance.RefeshBtnState();
        }
    }

    void Refreshmodel()
    {
        // Restarts the enter state from its beginning on layer 0 on every enable.
        anima.Play("enter",0,0f);
    }

    [ContextMenu("显示动画")]
    public void showSlashAnima()
    {
        // Tweens fillAmount from its current value to 1 over 0.4 s. The ContextMenu attribute lets
        // it be run from the inspector.
        DOTween.To(() => SlashImg.fillAmount, x => SlashImg.fillAmount = x, 1f, 0.4f);
    }
}
