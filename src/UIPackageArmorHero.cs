/*
 * Bundle purchase panel for role 1001, that role's first equipment, and pet 6004. Show opens the
 * panel and then calls Init, which loads shop entry 5007, moves the panel forward in Z, builds the
 * role and pet previews and sets the buy button's state. A confirmed payment closes the panel. The
 * button is disabled only when all three items are owned.
 */
using Common;
using DG.Tweening;
using PetSystem;
using UMengHelper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UPanelUI;
using UTools;
public class UIPackageArmorHero : UPanelBase<UIPackageArmorHero>
{
    public static string c_name = "UIPackageArmorHero";

    UDataShop shopItem;


    public Button buyBtn;

    public Text btnText;

    public Text priceText;

    public UIModelHelper roleModel;

    public UIModelHelper petModel;


    public override void _OnEnable()
    {
        base._OnEnable();
        // Set on every enable, so the back action always hides this panel.
        specialBackFunction = OnClose;

    } 



    public static void Show() {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        UPanelBase<UIPackageArmorHero>.Instance.Init();
    }




    public  void Init() {
        shopItem = DataManagerShop.getDataByID(5007);
        // Pushes the panel forward along Z, which keeps it in front of the models behind it.
        transform.setLocalZ(-5000);

        InitModel();

        RefesBtn();
    }

    public void InitModel() {
        roleModel.Init(1001, "role");
        // Switches the role preview to its default animation, using the argument 1.
        roleModel.RefreshAniamtionDefaultRole(1);
        petModel.Init(6004, "pet");
    }

    public void OnBuyBtnClick() {
        DataManager.dealPay(shopItem, UDealPayReason.BUY, (isConfirm) => {
            if (isConfirm) {
                RefeshAfterBuy();
            }
        },PagesId.最强铠甲);
    }

    public void RefeshAfterBuy() {
        OnClose();
    }

    public void RefesBtn() {
        // If even one of the three items is unowned, the button stays active and the price stays
        // visible.
        if (IsAllBuy())
        {
            buyBtn.enabled = false;
            priceText.gameObject.SetActive(false);
            this.btnText.text = "已购买";
        }
        else {
            priceText.gameObject.SetActive(true);
            buyBtn.enabled = true;
        }
    }

    #region  事件


    public void OnClose() {
        HidePanelSelf(true);
    }
    #endregion

    public bool IsAllBuy() {
        UDataRole r = DataManagerRole.getDataByID(1001);
        // The equipment checked is the first entry in the list returned for role 1001.
        UDataEquip e = DataManagerRole.getEquips(r)[0];
        UDataPetConfig p = DataManagerPetConfig.getDataByID(6004);

        // Returns true only when the role, the equipment and the pet are all owned.
        if (DataManager.isGet(r)&&
            DataManager.isGet(p)&&
            DataManager.isGet(e))
        {
            return true;
        }
        return false;
}

}
