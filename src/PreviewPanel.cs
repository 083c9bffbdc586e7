/*
 * Shows a skill preview for a partner, weapon or fly equipment item and handles buying from it.
 * Show records which panel opened it in whichPanel, and every later switch depends on that value.
 * RefreshInfo loads the item and skill attributes from the matching manager. OnClickBuyBtn pays
 * with those attributes, and OnClose reopens the source panel and resets whichPanel. While
 * enabled, the preview image shows the render texture held by DataController.
 */
using BaseData;
using Common;
using System;
using UnityEngine;
using UnityEngine.UI;
using UTools;

/// <summary>
/// Singleton set in Awake. Show goes through instance, so it needs a panel that has already awoken.
/// </summary>
public class PreviewPanel : MonoBehaviour
{
    private const string c_name = "PreviewPanel";
    /// <summary>
    /// Each Awake overwrites this, so instance returns the most recently awoken panel, or null
    /// before any has awoken.
    /// </summary>
    private static PreviewPanel _instance;
    public Text skillName;
    public Text skillDes;
    public Text textBuyBtn;
    public PriceBtnUtil priceInfo;

    /// <summary>
    /// Kept from the last Show; OnClickBuyBtn reads its Count and Level.
    /// </summary>
    private Item buyItem;

    //对象属性
    private PartnerAttribute partnerAttr;
    /// <summary>
    /// Only the pair for the current whichPanel is refreshed by a Show; the other pairs keep
    /// whatever an earlier Show loaded.
    /// </summary>
    private PartnerSkillAttribute partnerSkillAttr;
    private WeaponAttribute weaponAttr;
    private WeaponSkillAttribute weaponSkillAttr;
    private FlyEquipAttribute flyEquipAttr;
    private FlyEquipSkillAttribute flyEquipSkillAttr;

    public PreviewHelper cs_previewHelper;
    public Image xiaoshipin;
    /// <summary>
    /// Drives the branch in RefreshInfo, ShowPreviewWindow, OnClickBuyBtn and OnClose; OnClose sets
    /// it to None.
    /// </summary>
    private PanelGoToPreview whichPanel;

    public static PreviewPanel instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        // The image shows the DataController render texture. OnDestroy clears it from the material
        // again.
        xiaoshipin.material.mainTexture = DataController.instance.m_render;
    }

    void OnDestroy()
    {
        xiaoshipin.material.mainTexture = null;
    }

    /// <summary>
    /// 必须的参数，item 技能的物品  skillId,技能id   int  priority , 在第几级优先显示， 必须的参数
    /// </summary>
    public static void Show(Item item, int skillId, int priority, PanelGoToPreview panel)
    {
        // Must be set first, because RefreshInfo and ShowPreviewWindow both switch on whichPanel.
        instance.SetWhichPanel(panel);

        instance.RefreshInfo(item, skillId);
        instance.RefreshPage();
        instance.ShowPreviewWindow();
    }

    private void ShowPreviewWindow()
    {
        // The known panels need no extra step here, so only an unmatched value reaches the error
        // log.
        switch (whichPanel)
        {
            case PanelGoToPreview.PartnerPanel:
                break;
            case PanelGoToPreview.WeaponPanel:
                break;
            case PanelGoToPreview.FlyEquipPanel:
                break;
            default:
                DortanorLog.Error("whichpanel找不到对应值！");
                break;
        }
    }

    void RefreshInfo(Item item, int skillId)
    {
        // The item is stored even when whichPanel matches no case, though then no attributes are
        // loaded.
        buyItem = item;
        switch (whichPanel)
        {
            case PanelGoToPreview.PartnerPanel:
                //技能信息
                partnerSkillAttr = PartnerManager.instance.GetPartnerSkillAttr(skillId);
                // The partner attribute is looked up with the item id as it is.
                partnerAttr = PartnerManager.instance.GetPartnerAttribute(item.itemId);
                break;
            case PanelGoToPreview.WeaponPanel:
                //技能属性
                weaponSkillAttr = WeaponManager.instance.GetWeaponSkillAttr(skillId);
                weaponAttr = WeaponManager.instance.GetWeaponAttribute(item.itemId);
                break;
            // The fly equipment attribute is looked up with the item id minus 850, so item 851
            // gives id 1, while the skill lookup uses skillId directly.
            case PanelGoToPreview.FlyEquipPanel:
                //技能属性
                flyEquipSkillAttr = FlyEquipManager.instance.GetFlyEquipSkillAttr(skillId);
                //飞行器属性
                flyEquipAttr = FlyEquipManager.instance.GetFlyEquipAttribute(item.itemId - 850);
                break;
            default:
                DortanorLog.Error("whichpanel找不到对应值！");
                break;
        }
    }

    void RefreshPage()
    {

    }

    /// <summary>
    /// Uses the buyItem and attribute that the last RefreshInfo stored for the current panel, so it
    /// needs a Show first.
    /// </summary>
    public void OnClickBuyBtn()
    {
        switch (whichPanel)
        {
            case PanelGoToPreview.PartnerPanel:
                // With a count of zero or less, the payment uses the MonId reason. Otherwise Buy
                // is used, but only below maxLevel; at max level the click does nothing.
                if (buyItem.Count <= 0)//没有经验书
                {
                    GameHelper.dealPay(partnerAttr, DealReason.MonId);
                }
                else
                {
                    if (buyItem.Level < partnerAttr.maxLevel)
                    {
                        GameHelper.dealPay(partnerAttr, DealReason.Buy);
                    }
                }
                break;
            // Same Count and maxLevel rule as the partner case, applied to weaponAttr.
            case PanelGoToPreview.WeaponPanel:
                if (buyItem.Count <= 0)//没有经验书
                {
                    GameHelper.dealPay(weaponAttr, DealReason.MonId);
                }
                else
                {
                    if (buyItem.Level < weaponAttr.maxLevel)
                    {
                        GameHelper.dealPay(weaponAttr, DealReason.Buy);
                    }
                }
                break;
            // Same Count and maxLevel rule again, applied to flyEquipAttr.
            case PanelGoToPreview.FlyEquipPanel:
                if (buyItem.Count <= 0)//没有经验书
                {
                    GameHelper.dealPay(flyEquipAttr, DealReason.MonId);
                }
                else
                {
                    if (buyItem.Level < flyEquipAttr.maxLevel)
                    {
                        GameHelper.dealPay(flyEquipAttr, DealReason.Buy);
                    }
                }
                break;
            default:
                DortanorLog.Error("whichpanel找不到对应值！");
                break;
        }

    }

    /// <summary>
    /// Each source panel is reopened with OpenUIFrom.None, whatever opened it originally.
    /// </summary>
    public void OnClose()
    {
        switch (whichPanel)
        {
            case PanelGoToPreview.PartnerPanel:
                PartnerPanel.Show(OpenUIFrom.None);
                break;
            case PanelGoToPreview.WeaponPanel:
                WeaponPanel.Show(OpenUIFrom.None);
                break;
            case PanelGoToPreview.FlyEquipPanel:
                FlyEquipPanel.Show(OpenUIFrom.None);
                break;
            default:
                DortanorLog.Error("无返回界面，有错！");
                break;
        }
        // Reset so a later close without a new Show goes to the error branch.
        whichPanel = PanelGoToPreview.None;
    }

    /// <summary>
    /// Show calls this before refreshing; setting it alone reloads no attributes.
    /// </summary>
    public void SetWhichPanel(PanelGoToPreview panel)
    {
        whichPanel = panel;
    }
}
