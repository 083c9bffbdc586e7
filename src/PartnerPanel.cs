/*
 * Shows one partner at a time from PartnerManager. The normal view is for buying and reading skill
 * descriptions, and the upgrade view shows one level slider per skill. Show and the previous/next
 * buttons rebuild the page through RefreshPage, which loads the partner's attributes, item and
 * skill attributes into the cur_ fields that every other method reads, and then the 3D model is
 * updated. Is_NormalPanel decides which view is tweened in, and while Is_Upgradeing is set, Update
 * eases the sliders toward skillSliderTargetValue before the texts and markers are refreshed.
 * Purchases and upgrades are passed to GameHelper.dealPay, and the fighting partner is stored in
 * PartnerManager.CurPartnerID.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PartnerPanel : MonoBehaviour
{
    public const string c_name = "PartnerPanel";

    /// <summary>
    /// Set by Awake, so the static Show only works after the panel object has woken; a later
    /// instance would replace this reference.
    /// </summary>
    static PartnerPanel _instance;
    public static PartnerPanel instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        _instance = this;
    }

    public Image imgPartnerQuality;
    public Text textPartnerName;
    public Text textPartnerDesc;

    public PriceBtnUtil m_BuyPrice;
    public GameObject objBuyBtn;
    public Text textBuyBtn;

    public PriceBtnUtil m_UpgradePrice;
    public GameObject objUpgradeBtn;
    public Text textUpgradeBtn;

    public PriceBtnUtil m_OneKeyUpgradePrice;
    public GameObject objOneKeyUpgrade;

    public GameObject objNormolContent;
    public GameObject objUpgradeContent;

    public DOTweenAnimation NormolContentAnim;
    public DOTweenAnimation UpgradeContentAnim;

    public Text textCoin;
    public Text textDiamond;

    public Image[] imgSkillIconNormalContent;
    public Text[] textSkillNameNormalContent;
    public Text[] textSkillDesNormalContent;

    public Image[] imgSkillIconUpgradeContent;
    public Text[] textSkillDesUpgradeContent;
    public Slider[] sliderSkillLevel;

    PartnerAttribute cur_PartnerAttr;
    PartnerSkillAttribute[] cur_PartnerSkillAttr;
    Item cur_PartnerItem;
    float[] skillSliderTargetValue;
    /// <summary>
    /// Index into PartnerManager's partner list; the previous and next buttons wrap it with a
    /// modulo so it stays within 0 to count-1.
    /// </summary>
    int cur_PartnerIndex = 0;

    /// <summary>
    /// True shows the buy and description view, false the upgrade view; RefreshPartnerInfo sets it
    /// back to true for a partner that is not owned.
    /// </summary>
    bool Is_NormalPanel = true;
    bool Is_Upgradeing = false;
    float[] skillStartPercent = new float[4];
    public GameObject[] obj_Twintle;
    public Image xiaoshipin;
    public PreviewHelper cs_previewHelper;
    public GameObject[] SliderFillArea;
    public Image img_fightIcon;
    public Text t_fightText;
    public string fightSprite;
    public string notFightSprite;

    OpenUIFrom _openUIFrom = OpenUIFrom.None;

    void OnEnable()
    {
        // While the panel is enabled, the preview image's material shows DataController's render
        // texture; OnDestroy clears the texture again.
        xiaoshipin.material.mainTexture = DataController.instance.m_render;
    }

    void OnDestroy()
    {
        xiaoshipin.material.mainTexture = null;
    }

    void Update()
    {
        // Each frame moves every slider 2% of the remaining gap toward its target and snaps it
        // once it is within 0.01, so 0.2 heading for 0.4 becomes 0.204 on the next frame. The flag
        // is cleared and raised again only if some slider still differs, so the texts and markers
        // are refreshed once, on the frame the last slider arrives.
        if (Is_Upgradeing && skillSliderTargetValue != null && skillSliderTargetValue.Length != 0)
        {
            for (int i = 0; i < cur_PartnerAttr.skillIds.Length; i++)
            {
                sliderSkillLevel[i].value = Mathf.Lerp(sliderSkillLevel[i].value, skillSliderTargetValue[i], 0.02f);
                if (skillSliderTargetValue[i] - sliderSkillLevel[i].value <= 0.01)
                {
                    sliderSkillLevel[i].value = skillSliderTargetValue[i];
                }
            }
            Is_Upgradeing = false;
            for (int i = 0; i < cur_PartnerAttr.skillIds.Length; i++)
            {
                if (Is_Upgradeing == false && sliderSkillLevel[i].value != skillSliderTargetValue[i])
                {
                    Is_Upgradeing = true;
                }
            }

            if (Is_Upgradeing == false)
            {
                RefreshSlider();
            }
        }
    }

    public static void Show(OpenUIFrom openUIFrom = OpenUIFrom.None)
    {
        // A None argument keeps the origin recorded earlier, so OnClose can still return to the
        // panel that opened this one.
        if (openUIFrom != OpenUIFrom.None)
        {
            instance._openUIFrom = openUIFrom;
        }
        instance.RefreshPage();
        instance.RefreshPartnerModel();
    }

    /// <summary>
    /// 刷新页面整体显示信息
    /// </summary>
    void RefreshPage()
    {
        RefreshCurrency();
        RefreshPartnerInfo();
        ShowPreviewWindow();
    }

    /// <summary>
    /// 展示红点队长的获取途径框
    /// </summary>
    private void ShowPreviewWindow()
    {
        cs_previewHelper.init(-1, -1, cur_PartnerAttr.Iitem.itemId, GameHelper.getRebornCount(cur_PartnerAttr));
    }

    /// <summary>
    /// 刷新当前货币
    /// </summary>
    void RefreshCurrency()
    {
       
    }

    /// <summary>
    /// 刷新队友信息
    /// </summary>
    void RefreshPartnerInfo()
    {
        // Loads the partner at cur_PartnerIndex and one skill attribute per skillIds entry; the
        // skill UI arrays are indexed with the same i, so each must hold at least that many
        // elements.
        cur_PartnerAttr = PartnerManager.instance.GetPartnerAttribute(cur_PartnerIndex);
        cur_PartnerItem = cur_PartnerAttr.Iitem;
        cur_PartnerSkillAttr = new PartnerSkillAttribute[cur_PartnerAttr.skillIds.Length];
        for (int i = 0; i < cur_PartnerAttr.skillIds.Length; i++)
        {
            cur_PartnerSkillAttr[i] = PartnerManager.instance.GetPartnerSkillAttr(cur_PartnerAttr.skillIds[i]);
        }
        //皮肤信息
        ImageUtil.SetSprite(imgPartnerQuality, cur_PartnerAttr.gradeSpriteName);
        textPartnerName.text = cur_PartnerAttr.Name;
        textPartnerDesc.text = cur_PartnerAttr.partnerDes;

        //按钮信息
        if (cur_PartnerItem.Count <= 0)
        {
            // A partner with no owned copies can't be upgraded, so the view falls back to the
            // normal one.
            if (Is_NormalPanel == false)
            {
                Is_NormalPanel = true;
            }
            textBuyBtn.text = DataController.instance.GetBuyButtonText();
        }
        else
        {      
        }

        RefreshNormalAndUpgradePosition();

        //出战按钮刷新
        if (PartnerManager.instance.CurPartnerID == cur_PartnerItem.itemId)
        {
            ImageUtil.SetSprite(img_fightIcon, fightSprite);
        }
        else
        {
            ImageUtil.SetSprite(img_fightIcon, notFightSprite);
        }
    }

    /// <summary>
    /// 刷新普通界面和升级界面位置
    /// </summary>
    void RefreshNormalAndUpgradePosition()
    {
        // Plays the chosen content's tween forward and the other backwards, then fills in only the
        // content that is now shown.
        if (Is_NormalPanel == true)
        {
            NormolContentAnim.DOPlayForward();
            UpgradeContentAnim.DOPlayBackwards();
            RefreshNormalPanel();
        }
        else
        {
            NormolContentAnim.DOPlayBackwards();
            UpgradeContentAnim.DOPlayForward();
            RefreshUpgradePanel();
        }
    }

    /// <summary>
    /// 刷新人物模型
    /// </summary>
    void RefreshPartnerModel()
    {
        DemoSceneManager.instance.ShowModel(cur_PartnerItem.itemId);
    }

    /// <summary>
    /// 刷新普通界面
    /// </summary>
    void RefreshNormalPanel()
    {
        objBuyBtn.SetActive(true);
        objUpgradeBtn.SetActive(false);

        for (int i = 0; i < cur_PartnerAttr.skillIds.Length; i++)
        {
            //图标
            ImageUtil.SetSprite(imgSkillIconNormalContent[i], cur_PartnerSkillAttr[i].skillSpriteName);            
            //说明
            if (cur_PartnerItem.Count <= 0 || cur_PartnerItem.Level == cur_PartnerAttr.maxLevel)
            {
                textSkillDesNormalContent[i].text = cur_PartnerSkillAttr[i].skillDes + cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerItem.Level - 1] + "%";
            }
            else
            {
                textSkillDesNormalContent[i].text = cur_PartnerSkillAttr[i].skillDes + cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerItem.Level] + "%";
            }
            textSkillNameNormalContent[i].text = cur_PartnerSkillAttr[i].skillName;
        }
    }

    /// <summary>
    /// 刷新升级界面
    /// </summary>
    void RefreshUpgradePanel()
    {
        objBuyBtn.SetActive(false);
        objUpgradeBtn.SetActive(true);

        PayConfigItem pci;
        // At max level, both the one-key upgrade button and the upgrade price are hidden.
        if (cur_PartnerItem.Level >= cur_PartnerAttr.maxLevel)
        {
            objOneKeyUpgrade.SetActive(false);
            m_UpgradePrice.hideAll();
        }
        else
        {
            objOneKeyUpgrade.SetActive(true);
            int targetPayConfigID = cur_PartnerAttr.getUpgradePayConfigID(cur_PartnerItem.Level);

            int quickPayConfigID = cur_PartnerAttr.getPayConfigIDQuickUpgrade();
        }

        //滑块信息

        skillSliderTargetValue = new float[cur_PartnerAttr.skillIds.Length];

        for (int i = 0; i < cur_PartnerAttr.skillIds.Length; i++)
        {
            //图标
            ImageUtil.SetSprite(imgSkillIconUpgradeContent[i], cur_PartnerSkillAttr[i].skillSpriteName);
            //过渡目标信息
            skillSliderTargetValue[i] = (float)cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerItem.Level - 1] / cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerAttr.maxLevel - 1];
        }

        // While an eased upgrade is running, Update brings the sliders to their targets itself;
        // otherwise they jump there at once.
        if (Is_Upgradeing == false)
        {
            RefreshSliderNow();
        }
    }

    public void OnClickOpenShop()
    {
    }

    /// <summary>
    /// 立刻刷新滑动进度条
    /// </summary>
    void RefreshSliderNow()
    {
        for (int i = 0; i < cur_PartnerAttr.skillIds.Length; i++)
        {
            sliderSkillLevel[i].value = skillSliderTargetValue[i];
        }
        RefreshSlider();
    }

    /// <summary>
    /// 刷新滑动进度条
    /// </summary>
    void RefreshSlider()
    {
        for (int i = 0; i < cur_PartnerAttr.skillIds.Length; i++)
        {
            //说明           

            if (cur_PartnerItem.Count <= 0 || cur_PartnerItem.Level == cur_PartnerAttr.maxLevel)
            {
                textSkillDesUpgradeContent[i].text = cur_PartnerSkillAttr[i].skillDes + cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerItem.Level - 1] + "%";
            }
            else
            {
                textSkillDesUpgradeContent[i].text = cur_PartnerSkillAttr[i].skillDes + cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerItem.Level] + "%";
            }
        }

        #region 刷新即将提升的滑块闪烁

        if (cur_PartnerItem.Level == cur_PartnerAttr.maxLevel)
        {
            for (int i = 0; i < obj_Twintle.Length; i++)
            {
                if (obj_Twintle[i].activeSelf)
                {
                    obj_Twintle[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < obj_Twintle.Length; i++)
            {
                if (obj_Twintle[i].activeSelf)
                    obj_Twintle[i].SetActive(false);

                // A marker appears only for a skill whose addition changes at the next level. Its
                // width is the next level's share of the fill area, so 15 of 25 covers 0.6 of the
                // width and overlays the part the slider will gain. cur_PartnerSkillAttr and
                // SliderFillArea must be at least as long as obj_Twintle.
                if (cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerItem.Level - 1] != cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerItem.Level])
                {
                    int max = cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerAttr.maxLevel - 1];
                    int cur = cur_PartnerSkillAttr[i].skillAdditions[cur_PartnerItem.Level];
                    obj_Twintle[i].SetActive(true);
                    obj_Twintle[i].GetComponent<RectTransform>().sizeDelta = new Vector2((float)cur / max * SliderFillArea[i].GetComponent<RectTransform>().rect.width, obj_Twintle[i].GetComponent<RectTransform>().rect.height);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// 下一个队友
    /// </summary>
    public void OnClickNextPartner()
    {
        // Wraps forward, so with 3 partners index 2 becomes 0.
        cur_PartnerIndex = (cur_PartnerIndex + 1) % PartnerManager.instance.GetPartnerAttributeCount();
        RefreshPage();
        if (Is_NormalPanel == false)
        {
            // In the upgrade view, the sliders are set straight to the new partner's values
            // instead of easing from the previous partner's.
            RefreshSliderNow();
        }
        RefreshPartnerModel();
    }

    /// <summary>
    /// 上一个队友
    /// </summary>
    public void OnClickPreviousPartner()
    {
        // Adding the count before the modulo keeps the result non-negative: with 3 partners, index
        // 0 becomes (0-1+3)%3 = 2.
        cur_PartnerIndex = (cur_PartnerIndex - 1 + PartnerManager.instance.GetPartnerAttributeCount()) % PartnerManager.instance.GetPartnerAttributeCount();
        RefreshPage();
        if (Is_NormalPanel == false)
        {
            RefreshSliderNow();
        }
        RefreshPartnerModel();
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void OnClose()
    {
        // From the upgrade view, closing only steps back to the normal view. From the normal view
        // it hides the model with id -1 and reopens the recorded origin panel, clearing the origin
        // so later opens start fresh; with no origin recorded, only the model is hidden.
        if (Is_NormalPanel == true)
        {
            DemoSceneManager.instance.ShowModel(-1);
            if (_openUIFrom == OpenUIFrom.ChooseUIPanel)
            {
                _openUIFrom = OpenUIFrom.None;
                ChooseUI.Show();
            }
            else if (_openUIFrom == OpenUIFrom.PrepareUIPanel)
            {
                _openUIFrom = OpenUIFrom.None;
                PrepareUI.Show(RoleManager.instance.curRoleID);
            }
        }
        else
        {
            Is_NormalPanel = true;
            RefreshPartnerInfo();
        }
    }

    /// <summary>
    /// 出战
    /// </summary>
    public void OnClickFight()
    {
        if (cur_PartnerItem.Count <= 0)
        {
            //!没解锁

        }
        else
        {
            // Pressing fight on the partner already chosen clears the choice with -1; otherwise
            // this partner replaces any earlier one.
            if (PartnerManager.instance.CurPartnerID == cur_PartnerItem.itemId)
            {
                PartnerManager.instance.CurPartnerID = -1;
                ImageUtil.SetSprite(img_fightIcon, notFightSprite);
            }
            else
            {
                PartnerManager.instance.CurPartnerID = cur_PartnerItem.itemId;
                ImageUtil.SetSprite(img_fightIcon, fightSprite);
            }
        }
    }

    /// <summary>
    /// 购买按钮
    /// </summary>
    public void OnClickBuyBtn()
    {
        // An unowned partner goes to payment as an unlock; an owned one below max level switches
        // to the upgrade view, and at max level nothing happens.
        if (cur_PartnerItem.Count <= 0)
        {
            GameHelper.dealPay(cur_PartnerAttr, DealReason.Unlock, null);
        }
        else
        {
            if (cur_PartnerItem.Level >= cur_PartnerAttr.maxLevel)
            {
                return;
            }
            Is_NormalPanel = false;
            RefreshNormalAndUpgradePosition();
        }
    }

    /// <summary>
    /// 升级按钮
    /// </summary>
    public void OnClickUpgrade()
    {
        // Payment for an upgrade is started only below max level.
        if (cur_PartnerItem.Level < cur_PartnerAttr.maxLevel)
            GameHelper.dealPay(cur_PartnerAttr, DealReason.Upgrade, null);
        else
            return;

    }

    public void OnClickOneKeyUpgrade()
    {
        if (cur_PartnerItem.Level < cur_PartnerAttr.maxLevel)
            GameHelper.dealPay(cur_PartnerAttr, DealReason.QuickUpgrade, null);
        else
            return;

    }

    public void OnClickSkill(int index)
    {
        int skillId = cur_PartnerAttr.skillIds[index];
        // Opens the preview for the clicked skill, so index must lie within skillIds.
        PreviewPanel.Show(cur_PartnerItem, skillId, 200, PanelGoToPreview.PartnerPanel);
    }
}
