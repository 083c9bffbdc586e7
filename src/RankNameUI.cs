/*
 * Panel for editing the local rank profile's nickname and head icon. Show opens it, and InitUI
 * copies the current name and icon from LocalRankManager, fills each IconSelectItem with the icon
 * for its index and highlights the one matching the current icon. OnClickIcon writes the chosen
 * icon to LocalRankManager at once. The name is written only by OnClickConfirm after its checks,
 * which then closes the panel and refreshes RankShowUI if that panel exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankNameUI : UPanelBase<RankNameUI>
{
    public const string c_name = "RankNameUI";

    private string myNickName="";
    private string myIconName="";

    public InputField inputCode;
    public List<IconSelectItem> icons;

    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(RankNameUI.c_name);
        RankNameUI.Instance.InitUI();
        RankNameUI.Instance.transform.setLocalZ(-5000);
    }

    void InitUI()
    {
        myNickName = LocalRankManager.instance.MyNickName;
        myIconName = LocalRankManager.instance.MyHeadIcon;
        inputCode.text = myNickName;

        for (int i = 0; i < icons.Count; i++)
        {
            var iconName = LocalRankManager.instance.GetIconByIndex(i);
            ImageUtil.SetSprite(icons[i].Icon, iconName);
            icons[i].iconName = iconName;

            // Plain string equality; if no icon matches, none is highlighted.
            if (myIconName == iconName)
            {
                icons[i].isSelect = true;
                icons[i].bac.SetActive(true);
                icons[i].arrow.SetActive(true);
            }
            else
            {
                icons[i].isSelect = false;
                icons[i].bac.SetActive(false);
                icons[i].arrow.SetActive(false);
            }
        }
    }

    public void OnClickIcon(IconSelectItem item)
    {
        // Every selected item is cleared before the clicked one is marked, so the click leaves
        // only that item selected among icons.
        for (int i = 0; i < icons.Count; i++)
        {
            if(icons[i].isSelect == true)
            {
                icons[i].isSelect = false;
                icons[i].bac.SetActive(false);
                icons[i].arrow.SetActive(false);
            }
        }
        item.isSelect = true;
        item.bac.SetActive(true);
        item.arrow.SetActive(true);
        // Saved right away, so closing without Confirm keeps the new icon but drops a typed name.
        LocalRankManager.instance.MyHeadIcon = item.iconName;
    }

    public void OnClickConfirm()
    {
        if (!string.IsNullOrEmpty(this.inputCode.text))
        {
            // Up to 10 characters are accepted; 11 or more show the too-long tip and keep the
            // panel open.
            if (this.inputCode.text.Length <= 10)
            {
                LocalRankManager.instance.MyNickName = inputCode.text;
                this.OnClose();
                // Checked for null because the rank list panel may never have been opened.
                if (RankShowUI.Instance != null) RankShowUI.Instance.RefreshPage();
            }
            else
            {
                USingletonMono<UPanelManager>.Instance.ShowTips("Your nickname is too long！");
            }
        }
        else
        {
            USingletonMono<UPanelManager>.Instance.ShowTips("Please enter the Nickname！");
        }
    }

    public void OnClose()
    {
        this.HidePanelSelf();
    }
}
