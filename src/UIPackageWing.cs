/*
 * Wing gift panel. Show opens it and plays the gift sound. Each enable brings it to the front,
 * loads shop entry 5008, and turns the button off when no wing is left unowned. A confirmed
 * payment refreshes the role UI's gift display, if it exists, and then closes the panel.
 */
using System.Collections.Generic;
using Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UPanelUI;
using UTools;

public class UIPackageWing : UPanelBase<UIPackageWing>
{
    public static string c_name = "UIPackageWing";


    public Text btnText;

    public Button btn;

    UDataShop shopItem;
    public List<GameObject> btnObjLst;


    public static void Show() {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        MusicManager.instance.PlayWingGift();
     
    }


    public override void _OnEnable()
    {
        base._OnEnable();
        // The panel is moved forward along Z on every enable.
        transform.setLocalZ(-6500);
        specialBackFunction = OnClose;

        shopItem = DataManagerShop.getDataByID(5008);

        // Because isAllBuy is true while an unowned wing remains, this branch runs only once every
        // wing is owned.
        if (!isAllBuy())
        {//买完
            btnText.text = "已购买";
            btn.enabled = false;
            // Hides each extra button object, such as the price display, so nothing for purchase
            // remains visible.
            for (int i = 0; i < btnObjLst.Count; i++)
            {
                btnObjLst[i].SetActive(false);
            }
        }


    }
    public void OnClose(){
        HidePanelSelf(false);
    }

    public void OnBuyBtnClick() {
        DataManager.dealPay(shopItem, UDealPayReason.BUY, (isConfirm) => {
            if (isConfirm)
            {//isConfirm == true 购买成功

                // The role UI is refreshed only if an instance exists, so buying works when that
                // screen is not open.
                if (RoleUI.Instance != null)
                {
                    RoleUI.Instance.RefeshGift();
                }
                OnClose();

            }
        }, PagesId.超级觉醒礼包);
    }

    public  bool isAllBuy() {
        // Collects the wings that are not yet owned.
        List<UDataWingsConfig> datas = DataManagerWing.getDataByCondition(
            (_wingData)=> {
                if (DataManager.isGet(_wingData))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        );
        // Returns true when at least one unowned wing was found. For example, with 3 wings and 2
        // owned, the count is 1 and the result is true.
        if (datas.Count>0)
        {
            return true;
        } else
        {
            return false;
        }
    }
}
