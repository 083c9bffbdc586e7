using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using  Spine.Unity;
using OSNet;
using Howin;

/// <summary>
/// Swipeable shop whose pages are 800 units apart; curPage is the 0-based current page.
/// </summary>
public class ShopUI : UPanelBase<ShopUI> {

	List<UDataShop> shopLst = new List<UDataShop>();
	public static string c_name = "ShopUI";
	[HowinInspectorLabel("每页条目数")]
    public int itemNum;

	int curPage = 0;
    public Text coinCountText;
    public Text dimonCountText;
	public GameObject storeItemObj;
	int totalPages;
    List<Transform> shopGridLst = new List<Transform>();
    Vector3 shopGrideStartpos = Vector3.zero;
    public GameObject shopGrid;
    public Transform shopGridParent;
    public GameObject potObj;
    public List<Image> potImgLst;
    public Transform potParentTrnas;

    public GameObject iosVideo;

	CallBack_Void_B callBack;

	public bool isCanSldier = true;

    public static void Show(  CallBack_Void_B _callBack = null)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name,isFrontPanel:true);
		UPanelBase<ShopUI>.Instance.transform.setLocalZ(-5000);
		UPanelBase<ShopUI>.Instance.callBack = _callBack;
	}

	public override void _Awake()
	{
		base._Awake();
		Init();
		specialBackFunction = OnCloseBtnClick;
    }

	public void Init()
	{
		// The predicate accepts every row, so the list holds all shop data.
		shopLst = DataManagerShop.getDataByCondition( (_shopData) => {
			return true;
		}); 
		curPage = 0;
		// Ceiling division, e.g. 7 items at 3 per page gives 3 pages. itemNum must not be 0.
		totalPages = shopLst.Count % itemNum == 0 ? shopLst.Count / itemNum : shopLst.Count / itemNum + 1;
		// Grids must exist before RefeshShopItem parents items into shopGridLst.
		InitShopGrid();
		RefeshShopItem();
		InitPot();
	}

    public void InitPot()
    {
        for (int i = 0; i < totalPages; i++)
        {
            GameObject potItem =Instantiate(potObj);
            potItem.transform.SetParent(potParentTrnas,false);
            potImgLst.Add(potItem.GetComponent<Image>());
        }
        RefeshPotImg();
    }

    public void RefeshPotImg()
    {
    }

    public void RefeshShopItem()
    {
        int shopItemIndex = 0;
        for (int i = 0; i < totalPages; i++)
        {
            for (int j = 0; j < itemNum; j++)
            {
                GameObject shopItem  = GameObject.Instantiate(storeItemObj);
                shopItem.transform.SetParent(shopGridLst[i], false);
                // Items are filled page by page; the break stops at the last item, which leaves
                // the final page partial.
                shopItem.GetComponent<ShopItem>().Init(shopLst[i * itemNum + j]);
                shopItemIndex++;
                if (shopItemIndex >= shopLst.Count)
                        break;

            }

        }
    }

    public void InitShopGrid()
    {
        for (int i = 0; i < totalPages; i++)
        {
            GameObject shopGrideInstance = GameObject.Instantiate(shopGrid);
            shopGrideInstance.transform.SetParent(shopGridParent,false);
            shopGrideInstance.transform.localPosition = shopGrideStartpos;
            // The 800 spacing must stay equal to the step MoveGrid moves by.
            shopGrideStartpos.x += 800;
            shopGridLst.Add(shopGrideInstance.transform);
        }
        iosVideo.SetActive(true);
    }

    
    public void OnCloseBtnClick()
	{
        if (callBack != null)
        {
            callBack(false);
            callBack = null;
        }
        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.Close();



    }

    public void MoveGrid(bool isLeft = true)
    {
        // Blocks new moves while the 0.5 s tween runs, so curPage and position stay in step.
        if (!isCanSldier) return;
        if (isLeft)
        {
            if(curPage < totalPages - 1)
            {
                curPage++;
                // A left swipe shifts the content left to show the next page.
                shopGridParent.DOLocalMoveX(shopGridParent.localPosition.x - 800, 0.5f).SetEase(Ease.InOutBack);
                isCanSldier = false;
                StartCoroutine(CheckSlider());
            }
            else
            {
                return;
            }
        }
        else
        {
            if (curPage > 0)
            {
                curPage--;
                shopGridParent.DOLocalMoveX(shopGridParent.localPosition.x + 800, 0.5f).SetEase(Ease.InOutBack);
                isCanSldier = false;
                StartCoroutine(CheckSlider());
            }
            else
            {
                return;
            }

        }
        RefeshPotImg();
    }

    IEnumerator CheckSlider()
    {
        // The wait equals the tween length, so input reopens only when the move has finished.
        yield return new WaitForSeconds(0.5f);
        isCanSldier = true;
        StopCoroutine(CheckSlider());
    }

    public override void _OnEnable()
    {
        base._OnEnable();
		RefeshCoin();
        // Balances are redrawn on every DataManager change for as long as the panel is enabled.
        DataManager.addListener(listener);
        
        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.Open();
    }

    public override void _OnDisable()
    {
        base._OnDisable();
		DataManager.removeListener(listener);
		HidePanelSelf();
    }

    private void listener(int id)
    {
		RefeshCoin();
	}

    private void RefeshCoin()
    {
        // Count id 1 feeds the diamond label and id 2 the coin label.
        dimonCountText.text = DataManager.getCount((int)ItemIDCustom.Diamond).ToString();
        coinCountText.text = DataManager.getCount((int)ItemIDCustom.Coin).ToString();
    }

    public void OnClickRightBtn()
    {
        MoveGrid();
    }

    public void OnClickLeftBtn()
    {
        MoveGrid(false);
    }


}
