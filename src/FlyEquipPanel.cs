/*
 * Drives a browser panel for flying equipment, one item at a time, with a 3D model beside it. The
 * static Show refreshes the page for the item at cur_FlyEquipIndex. RefreshFlyEquipInfo pulls
 * attribute and skill data from FlyEquipManager into the cur_ fields, and every other refresh
 * reads those fields, so it has to run first. Is_NormalPanel picks between the normal content (buy
 * button, skill texts) and the upgrade content (upgrade buttons, skill sliders), and two DOTween
 * animations slide between them. Button handlers cycle items, switch views, toggle which item is
 * in use, or pass payment to GameHelper.dealPay with a DealReason.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class FlyEquipPanel : MonoBehaviour{

    public const string c_name = "FlyEquipPanel";

    /// <summary>
    /// Set in Awake; the static Show reaches the panel through this, so it is null until the panel
    /// has been awoken.
    /// </summary>
    private static FlyEquipPanel _instance;
    public static FlyEquipPanel instance{ get { return _instance; } }

    public Image imgFlyEquipQuality;
    public Text textFlyEquipName;
    public Text textFlyEquipDesc;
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
    /// <summary>
    /// Filled by RefreshFlyEquipInfo; cur_FlyEquipSkillAttr is parallel to
    /// cur_FlyEquipAttr.skillIds, one entry per skill id.
    /// </summary>
    FlyEquipAttribute cur_FlyEquipAttr;
    FlyEquipSkillAttribute[] cur_FlyEquipSkillAttr;
    Item cur_FlyEquipItem;
    /// <summary>
    /// Per-skill slider targets in 0..1: the current level's addition divided by the max-level
    /// addition, set in RefreshUpgradePanel.
    /// </summary>
    float[] skillSliderTargetValue;
    /// <summary>
    /// RefreshSlider walks this array and uses the same index into cur_FlyEquipSkillAttr and
    /// SliderFillArea, so those need at least as many entries.
    /// </summary>
    public GameObject[] obj_Twintle;
    public Image xiaoshipin;
    public GameObject[] SliderFillArea;
    OpenUIFrom _openUIFrom;
    public Image img_fightIcon;
    public Text t_fightText;
    public string fightSprite;
    public string notFightSprite;
    public PreviewHelper cs_previewHelper;

    /// <summary>
    /// Position in FlyEquipManager's attribute list; the next/previous buttons wrap it.
    /// </summary>
    int cur_FlyEquipIndex = 0;
    bool Is_NormalPanel = true;
    /// <summary>
    /// While true, Update eases the sliders toward skillSliderTargetValue.
    /// </summary>
    bool Is_Upgradeing = false;
    //各个技能当前拖动到的百分比
    System.Single[] skillStartPercent = new float[4] ;

    void Awake()
    {
        _instance = this;
    }
    void OnEnable()
    {
        // Rebinds DataController's render texture to the xiaoshipin image on every enable;
        // OnDestroy clears it.
        xiaoshipin.material.mainTexture = DataController.instance.m_render; 
    }

    void OnDestroy()
    {
        xiaoshipin.material.mainTexture = null;
    }

    void Update()
    {
        if (!Is_Upgradeing || skillSliderTargetValue == null || skillSliderTargetValue.Length == 0)
        {
            return;
        }
        // Each slider moves 2% of its remaining gap per frame, e.g. value 0.2 with target 0.6
        // becomes 0.208, and it snaps to the target once the gap is 0.01 or less. sliderSkillLevel
        // needs at least one entry per skill id.
        int skillCount = cur_FlyEquipAttr.skillIds.Length;
        for (int i = 0; i < skillCount; i++)
        {
            Slider slider = sliderSkillLevel[i];
            float target = skillSliderTargetValue[i];
            slider.value = Mathf.Lerp(slider.value, target, 0.02f);
            if (target - slider.value <= 0.01)
            {
                slider.value = target;
            }
        }
        // The panel stays in the upgrading state while any slider is off its target. When every
        // slider has arrived, RefreshSlider updates the texts and the highlight bars.
        Is_Upgradeing = false;
        for (int i = 0; i < skillCount; i++)
        {
            if (!Is_Upgradeing && sliderSkillLevel[i].value != skillSliderTargetValue[i])
            {
                Is_Upgradeing = true;
            }
        }
        if (!Is_Upgradeing)
        {
            RefreshSlider();
        }
    }
    #region 页面显示
    public static void Show(OpenUIFrom openUIFrom = OpenUIFrom.None)
	{
        // None keeps the previous origin, so OnClose can still return to the panel that first
        // opened this one.
        if(openUIFrom !=OpenUIFrom.None)
        {
            instance._openUIFrom = openUIFrom;
        }
        // RefreshPage fills cur_FlyEquipItem, which RefreshFlyEquipModel reads, so this order
        // matters.
        instance.RefreshPage();
        instance.RefreshFlyEquipModel();
	}
	void RefreshPage()
	{
		RefreshCurrency ();
		RefreshFlyEquipInfo ();
        ShowPreviewWindow();
    }
    void ShowPreviewWindow()
    {
        
    }
    

	void RefreshCurrency()
	{
	}

	void RefreshFlyEquipInfo()
	{
		cur_FlyEquipAttr = FlyEquipManager.instance.GetFlyEquipAttribute(cur_FlyEquipIndex);
		cur_FlyEquipItem = cur_FlyEquipAttr.Iitem;
		cur_FlyEquipSkillAttr = new FlyEquipSkillAttribute[cur_FlyEquipAttr.skillIds.Length];
		for (int i = 0; i < cur_FlyEquipAttr.skillIds.Length; i++)
		{
			cur_FlyEquipSkillAttr[i] = FlyEquipManager.instance.GetFlyEquipSkillAttr(cur_FlyEquipAttr.skillIds[i]);
		}
		ImageUtil.SetSprite(imgFlyEquipQuality,cur_FlyEquipAttr.gradeSpriteName);
		textFlyEquipName.text = cur_FlyEquipAttr.Name;
		textFlyEquipDesc.text = cur_FlyEquipAttr.flyEquipDes;


        // A count of zero or less means the item is not owned, which forces the normal view and
        // sets the buy text; an owned item hides the buy price.
        if(!(cur_FlyEquipItem.Count > 0))
        {
            if(!Is_NormalPanel)
            {
                Is_NormalPanel = true;
            }
            textBuyBtn.text = DataController.instance.GetBuyButtonText();
        }
        else
        {
            m_BuyPrice.hideAll();
        }
        RefreshNormalAndUpgradePosition();

        // The fight icon and label show whether this item is the one FlyEquipManager has in use.
        if(FlyEquipManager.instance.CurFlyEquipID == cur_FlyEquipItem.itemId)
        {
            ImageUtil.SetSprite(img_fightIcon, fightSprite);
            t_fightText.text = ULanguageManager.GetString("已使用");
        }
        else
        {
            ImageUtil.SetSprite(img_fightIcon, notFightSprite);
            t_fightText.text = ULanguageManager.GetString("使用");
        }
    }
    void RefreshNormalAndUpgradePosition()
    {
        // Both animations play in opposite directions, so one content slides in while the other
        // slides out.
        if (Is_NormalPanel)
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

    //刷新模型
    void RefreshFlyEquipModel()
    {
        DemoSceneManager.instance.ShowModel(cur_FlyEquipItem.itemId);
    }

    void RefreshNormalPanel()
    {
        objBuyBtn.SetActive(true);
        objUpgradeBtn.SetActive(false);
        for (int i = 0; i < cur_FlyEquipAttr.skillIds.Length; i++)
		{
			ImageUtil.SetSprite(imgSkillIconNormalContent[i],cur_FlyEquipSkillAttr[i].skillSpriteName);
            
            // Levels are 1-based. An unowned or maxed item shows its current value
            // skillAdditions[Level-1], so Level is expected to be at least 1 here. Otherwise the
            // next level's value is shown, e.g. Level 2 shows skillAdditions[2].
            if(cur_FlyEquipItem.Count <= 0 ||cur_FlyEquipItem.Level == cur_FlyEquipAttr.maxLevel)
            {
                textSkillDesNormalContent[i].text = cur_FlyEquipSkillAttr[i].skillDes + cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipItem.Level-1] + "%";
            }
            else
            {
                textSkillDesNormalContent[i].text = cur_FlyEquipSkillAttr[i].skillDes + cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipItem.Level] + "%";
            }
			textSkillNameNormalContent[i].text = cur_FlyEquipSkillAttr[i].skillName;
		}
    }

    void RefreshUpgradePanel()
	{
        objBuyBtn.SetActive(false);
        objUpgradeBtn.SetActive(true);

		// Below max level the one-key upgrade button is shown; at max it is hidden along with the
		// upgrade price.
		if (cur_FlyEquipItem.Level < cur_FlyEquipAttr.maxLevel )
		{
            objOneKeyUpgrade.SetActive(true);
            //获取升级的消费
            int payConfigId = cur_FlyEquipAttr.getUpgradePayConfigID(cur_FlyEquipItem.Level);
            //一键升级消费
            payConfigId = cur_FlyEquipAttr.getPayConfigIDQuickUpgrade();
		}
		else
		{
			objOneKeyUpgrade.SetActive(false);
			m_UpgradePrice.hideAll();
		}

		skillSliderTargetValue = new float[cur_FlyEquipAttr.skillIds.Length];
		for (int i = 0; i < cur_FlyEquipAttr.skillIds.Length; i++)
		{
            ImageUtil.SetSprite(imgSkillIconUpgradeContent[i],cur_FlyEquipSkillAttr[i].skillSpriteName);
			// For example, additions {5,10,20} with maxLevel 3 and Level 2 give 10/20 = 0.5.
			skillSliderTargetValue[i] =  cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipItem.Level-1] / (float)cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipAttr.maxLevel-1];

        }
		// When no animation is running, the sliders jump straight to their targets; otherwise
		// Update carries them there.
		if(!Is_Upgradeing)
		{
			RefreshSliderNow ();
		}
	}
    public void OnClickFight()
    {
        // Only owned items can be equipped. A second click sets CurFlyEquipID to -1, meaning none,
        // and only the icon is updated here.
        if (cur_FlyEquipItem.Count > 0)
        {
            if (FlyEquipManager.instance.CurFlyEquipID == cur_FlyEquipItem.itemId)
            {
                FlyEquipManager.instance.CurFlyEquipID = -1;
                ImageUtil.SetSprite(img_fightIcon, notFightSprite);
            }
            else
            {
                FlyEquipManager.instance.CurFlyEquipID = cur_FlyEquipItem.itemId;
                ImageUtil.SetSprite(img_fightIcon, fightSprite);
            }
        }
        else
        {
        }
    }

    public void OnClickOpenShop()
    {
    }
    #endregion
    #region 滑条动画变化
    /// <summary>
    /// 立刻刷新滑条
    /// </summary>
    void RefreshSliderNow()
	{
		// Sets every slider directly to its target, then refreshes the texts and highlight bars.
		for (int i = 0; i < cur_FlyEquipAttr.skillIds.Length; i++)
		{
			sliderSkillLevel[i].value = skillSliderTargetValue[i];
            
		}
        RefreshSlider();
    }
	void RefreshSlider()
	{
        for (int i = 0; i < cur_FlyEquipAttr.skillIds.Length; i++)
        {
            if (cur_FlyEquipItem.Count <= 0 ||cur_FlyEquipItem.Level == cur_FlyEquipAttr.maxLevel)
            {
                textSkillDesUpgradeContent[i].text = cur_FlyEquipSkillAttr[i].skillDes + cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipItem.Level - 1] + "%";
            }
            else
            {
                textSkillDesUpgradeContent[i].text = cur_FlyEquipSkillAttr[i].skillDes + cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipItem.Level] + "%";
            }
        }
        // At max level every highlight is hidden. Otherwise each bar is hidden first and shown
        // again only if the next level changes that skill's value.
        if (cur_FlyEquipItem.Level == cur_FlyEquipAttr.maxLevel)
        {
            for (int i = 0; i < obj_Twintle.Length;i++)
            {
                if(obj_Twintle[i].activeSelf)
                {obj_Twintle[i].SetActive(false);}
            }
        }
        else {
            for (int i = 0; i < obj_Twintle.Length; i++)
            {
                if (obj_Twintle[i].activeSelf)
                { obj_Twintle[i].SetActive(false); }
                if (cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipItem.Level - 1] != cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipItem.Level])
                {
                    int maxValue = cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipAttr.maxLevel - 1];
                    int curValue = cur_FlyEquipSkillAttr[i].skillAdditions[cur_FlyEquipItem.Level];
                    obj_Twintle[i].SetActive(true);
                    // Width is the next-level value over the max value times the fill area's
                    // width, e.g. 10/20 × 300 gives 150.
                    obj_Twintle[i].GetComponent<RectTransform>().sizeDelta = new Vector2((float)curValue / maxValue * SliderFillArea[i].GetComponent<RectTransform>().rect.width, obj_Twintle[i].GetComponent<RectTransform>().rect.height);
                }
            }
        }
    }
    #endregion

    #region 按钮点击事件

    public void OnClickNextFlyEquip()
	{
		// Wraps forward, e.g. with 4 items, index 3 goes to 0.
		cur_FlyEquipIndex = (cur_FlyEquipIndex + 1) % FlyEquipManager.instance.GetFlyEquipAttributeCount();
		RefreshPage();
		// Forces the sliders to snap to the new item's values even while Update is animating.
		if(!Is_NormalPanel)
		{
			RefreshSliderNow();
		}
		RefreshFlyEquipModel();
	}

	public void OnClickPreviousFlyEquip()
	{
		// The count is added before the modulo because C# % keeps the sign, so index 0 goes to
		// count-1 instead of -1.
		cur_FlyEquipIndex = (cur_FlyEquipIndex - 1 + FlyEquipManager.instance.GetFlyEquipAttributeCount()) %FlyEquipManager.instance.GetFlyEquipAttributeCount();
		RefreshPage();
		if(!Is_NormalPanel)
		{
			RefreshSliderNow();
		}
		RefreshFlyEquipModel();
	}

	public void OnClose()
	{
		// From the upgrade view, closing only returns to the normal view. From the normal view it
		// hides the model, reopens the originating panel, and clears the origin.
		if(Is_NormalPanel)
		{
            DemoSceneManager.instance.ShowModel(-1);
            if (_openUIFrom ==OpenUIFrom.ChooseUIPanel)
            {
                _openUIFrom = OpenUIFrom.None;
                ChooseUI.Show();
            }else if(_openUIFrom == OpenUIFrom.PrepareUIPanel)
            {
                _openUIFrom = OpenUIFrom.None;
                PrepareUI.Show(RoleManager.instance.curRoleID);
            }
		}
		else
		{
			Is_NormalPanel = true;
            RefreshFlyEquipInfo();
		}
	}

	public void OnClickBuyBtn()
	{

        // Unowned items go to payment as Unlock; owned items below max level switch to the upgrade
        // view; maxed items do nothing.
        if (!(cur_FlyEquipItem.Count > 0))
        {
            GameHelper.dealPay(cur_FlyEquipAttr, DealReason.Unlock, null, PayPosCustom.Buy_FlyEquip);
        }
		else
		{
            if (cur_FlyEquipItem.Level >= cur_FlyEquipAttr.maxLevel)
            {
            }
            else
            {
                Is_NormalPanel = false;
                RefreshNormalAndUpgradePosition();
            }
		}
	}

	public void OnClickUpgrade()
	{
		
        // Payment is requested only below max level.
        if (cur_FlyEquipItem.Level < cur_FlyEquipAttr.maxLevel )
        {
            GameHelper.dealPay(cur_FlyEquipAttr, DealReason.Upgrade, null, PayPosCustom.Buy_FlyEquip);
        }
        else
        {
        }
	}

	public void OnClickOneKeyUpgrade()
	{
		// The quick upgrade follows the same max-level rule but uses DealReason.QuickUpgrade.
		if (cur_FlyEquipItem.Level < cur_FlyEquipAttr.maxLevel )
		{

            GameHelper.dealPay(cur_FlyEquipAttr, DealReason.QuickUpgrade, null, PayPosCustom.Buy_FlyEquip);
        }
        else
        {
        }
	}

	public void OnClickSkill(int index)
	{
		// index selects a skill id by position; the preview panel is opened with FlyEquipPanel as
		// its return target.
		int skillid = cur_FlyEquipAttr.skillIds [index];
		PreviewPanel.Show (cur_FlyEquipItem, skillid,200,PanelGoToPreview.FlyEquipPanel);
	}
    #endregion
}
