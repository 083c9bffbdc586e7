/*
 * Bottom-bar button for a companion slot. init looks up the companion config for an item ID, or
 * clears it when the ID is -1. It then switches the background between the chosen and not-chosen
 * sprites and sets the icon from the config's headIcon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICompanionBottomButton : MonoBehaviour
{
    public Image m_spriteItem;

    private Button m_button;
    public Sprite m_spriteChoose;
    public Sprite m_spriteChooseNot;
    private CompanionConfig m_config;

    public void Awake()
    {
        // Awake has to run before init, because RefreshBackground uses m_button.
        m_button = this.GetComponent<Button>();
    }

    public void init(int itemID)
    {
        if(itemID != -1)m_config = CompanionManager.instance.getCompanionByItemID(itemID);
        else m_config = null;
        
        Refresh();
    }

    private void Refresh()
    {
        RefreshBackground();
        RefreshItem();
    }

    private void RefreshBackground()
    {
        GameHelper.SetSpriteCustom(m_button, m_config == null ? m_spriteChooseNot : m_spriteChoose);
    }

    private void RefreshItem()
    {
        GameHelper.SetSpriteCustom(m_spriteItem, m_config == null ? "" : m_config.headIcon);
    }
}
