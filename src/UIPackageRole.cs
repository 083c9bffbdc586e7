/*
 * Shows a paid character gift panel for shop item 5005: Show opens it through the panel manager,
 * then init wires the pay button, refreshes texts and price font, and disables buying once every
 * role is owned. A confirmed purchase refreshes the role screen's gift and closes the panel, which
 * also resets the pay-push position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIPackageRole : UPanelBase<UIPackageRole>
{

	public const string c_name = "UIPackageRole";



    public static UIPackageRole instance
    {
        get
        {
            return Instance;
        }
    }
		
	public string m_stringFormat = "花费{0}元即可获得";

	private PackageConfigUI m_config = null;

	public List<GameObject> m_objectIsNotGet;
	public Text m_textIsGet;

	public string m_stringGet;
	public string m_stringNotGet;

    protected PayConfigItem m_payConfig;
	public Text m_textPayfig;


	public static void Show(RewardTimeItem rewardTimeItem =null , ModelLevelReward reward = null , int level = 0)
	{
		USingletonMono<UPanelManager>.Instance.OpenPanel (c_name, null , true);
		instance.init(rewardTimeItem,reward,level);
		MusicManager.instance.PlayRoleGift ();
    }

    public  void init(RewardTimeItem rewardTimeItem  , ModelLevelReward reward , int level)
    {
        UI_TransformExtension.setLocalZ(transform, -6500f);

        shopItem = DataManagerShop.getDataByID(5005);
        // The predicate stays true only while item 5005 is unowned; the last argument is the
        // button caption.
        btnPayCinfig.init(DataManager.getPayItem(shopItem,UDealPayReason.金币购买), () =>
        {
            return !DataManager.isGet(shopItem);
        }, "购 买");

        this.Refresh();

        // isAllBuy turns false once no role remains unowned, e.g. three roles all owned give an
        // empty list, so the button reads purchased, is disabled and its extra objects are hidden.
        if(!isAllBuy())
        {
            btnText.text = "已购买";

            btn.enabled = false;
            for (int i = 0; i < btnObjLst.Count; i++)
            {
                btnObjLst[i].SetActive(false);
            }
        }
    }

    void Refresh()
    {
        RefreshGet();
        RefreshText();
		RefreshPrice();
    }

    public Text btnText;
    public Button btn;
    public List<GameObject> btnObjLst;
    private bool m_isFirstTime = true;
    private int m_IFontRMB = 0;
    private UDataShop shopItem;
    void RefreshPrice()
    {
        // In special-text mode 2 the price label is emptied; font sizing below still runs.
        int index = PackageConfigUI.s_isShowSpecialText;
        switch (index)
        {
            case 2:
                {
                    m_textPayfig.text = null;
                } break;
        }
        // The original font size is cached on the first refresh so later refreshes shrink from it,
        // not from a reduced size; e.g. 40 becomes 25, while 10 clamps to 0.
        if (m_isFirstTime)
        {
            m_isFirstTime = false;
            m_IFontRMB = m_textPayfig.fontSize;
        }
        if (PayButtonConfig.s_isRMBSmall)
        {
            m_textPayfig.fontSize = Mathf.Max(0, m_IFontRMB - 15);
        }
        else
        {
            m_textPayfig.fontSize = m_IFontRMB;
        }
	}

	private void RefreshText()
	{
		if(m_config == null)
			return;
		
		if(m_config.isGet())
		{
			m_textIsGet.text = m_stringNotGet;
		}
		else
		{
			// Modes 1 and 2 swap the configured collect string for a fixed label; other modes use
			// m_stringGet.
			int index = PackageConfigUI.s_isShowSpecialText;
			switch(index)
			{
			case 1:
			case 2:
                    {
                        m_textIsGet.text = "立即领取";
                    } break;
                default:
			{
				m_textIsGet.text = m_stringGet;

				} break;
			}
		}
	}



    private void RefreshGet()
    {
    }

    public virtual void OnClose()
	{
        base.HidePanelSelf();
        PackagePushManage.resetPayPos();
    }

    public void OnBuyBtnClick()
	{
        // Only a confirmed payment updates the role screen's gift display, when that screen
        // exists, and closes this panel.
        DataManager.dealPay(shopItem, UDealPayReason.金币购买, (isConfirm) =>
        {
            if (isConfirm)
            {
                if (RoleUI.Instance != null)
                {
                    RoleUI.Instance.RefeshGift();
                }
                OnClose();
            }
        },PagesId.人物礼包);
    }

    public bool isAllBuy()
    {
        List<UDataRole> roleItemList = DataManagerRole.getDatasByCondition((_roleData)=> {
            if(DataManager.isGet(_roleData))
            {
                return false;
            }
            return true;
        });
        if (roleItemList.Count > 0)
            return true;
        else
            return false;
    }

	public PayButtonConfig btnPayCinfig;
}
