/*
 * Shows a mount gift panel that cycles particle effects across five display models and sells a
 * shop item which, once paid, sets the current mount to a random owned one. Show opens the panel
 * through the panel manager, and then Refesh rebuilds modelEffectDic by walking each model's
 * hierarchy, sets up the pay button and lights the first model's effects. RefeshEffect and
 * HideEffect share curModelIndex, which after each RefeshEffect points one past the model whose
 * effects are lit, so HideEffect needs at least one RefeshEffect first. When no mount is left
 * unowned, the buy button is disabled and labelled as bought.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;


public class DriveGiftUI: UPanelBase<DriveGiftUI>
{
    public static string c_name = "DriveGiftUI";

    public List<GameObject> modelLst;
    public List<Animator> animatorLst;
    /// <summary>
    /// Maps each model's index in modelLst to every descendant tagged "Partice" or "WingEffect";
    /// cleared and refilled by Refesh.
    /// </summary>
    public Dictionary<int, List<GameObject>> modelEffectDic = new Dictionary<int, List<GameObject>>();

    public Text btnText;
    public Button btn;
    public List<GameObject> btnObjLst;

    private UDataShop shopItem;

    [HideInInspector]
    public int curModelIndex = 0;

    public PayButtonConfig btnPayCinfig;

    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        UPanelBase<DriveGiftUI>.Instance.transform.setLocalZ(-6500f);
        UPanelBase<DriveGiftUI>.Instance.specialBackFunction = UPanelBase<DriveGiftUI>.Instance.OnClose;
        UPanelBase<DriveGiftUI>.Instance.Refesh();
        MusicManager.instance.PlayDriverGift();
    }

    public void Refesh() {

        // Clearing first is needed because Dictionary.Add throws on an existing key when the panel
        // is shown again.
        modelEffectDic.Clear();
        for (int i = 0; i < modelLst.Count;i++ )
        {
            modelEffectDic.Add(i, new List<GameObject>());
            InitModelEffect(i,modelLst[i]);
        }

        shopItem = DataManagerShop.getDataByID(5009);
        // The lambda reports the button usable only while shopItem isn't owned yet.
        btnPayCinfig.init(DataManager.getPayItem(shopItem, UDealPayReason.动画结束), () =>
         {
             return !DataManager.isGet(shopItem);
         }, "购 买", null, TypeButtonPay.Singleable_ShopCoral, 0);

         RefeshEffect();

        // isAllBuy returns true while any mount is still unowned, so this branch runs only once
        // every mount is owned.
        if (!isAllBuy())
        {
            btnText.text = "已购买";
            btn.enabled = false;
            for (int i = 0; i < btnObjLst.Count; i++)
            {
                btnObjLst[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 检查坐骑是否全部购买
    /// </summary>
    /// <returns></returns>
    public bool isAllBuy()
    {
        // Collects the mounts not yet owned; a non-empty list gives true, e.g. 3 unowned mounts
        // give true and 0 give false.
        List<UDataMountConfig> mountLst = DataManagerMount.getDataByCondition(_mountData =>
        {
            if (DataManager.isGet(_mountData))
            {
                return false;
            }
            else
            {
                return true;
            }
        });

        if (mountLst.Count > 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 初始化EFFECT
    /// </summary>
    public void InitModelEffect(int id, GameObject obj)
    {
        int total = obj.transform.childCount;
        for (int i = 0; i < total; i++)
        {
            // A tagged child is added and its own children are still searched, so nested effects
            // at any depth are found in depth-first order.
            if (obj.transform.GetChild(i).tag == "Partice" || obj.transform.GetChild(i).tag == "WingEffect")
            {
                modelEffectDic[id].Add(obj.transform.GetChild(i).gameObject);
            }
            InitModelEffect(id, obj.transform.GetChild(i).gameObject);
           
        }
    }

    public void OnClose()
    {
        UPanelBase<DriveGiftUI>.Instance.HidePanelSelf(true);
    }



    /// <summary>
    /// 刷新粒子
    /// </summary>
    public void RefeshEffect() {
        // The bound 5 requires modelLst to hold at least five models, since keys 0 to 4 are read
        // directly. Example: index 4 lights model 4 and becomes 5; the next call wraps to 0,
        // lights model 0 and leaves 1.
        if (curModelIndex >= 5)
        {
            curModelIndex = 0;
        }
        for (int i = 0; i < 5;i++)
        {
            if(i==curModelIndex)
            {
                for (int j = 0; j < modelEffectDic[i].Count; j++)
                {
                    modelEffectDic[i][j].SetActive(true);
                }
            }
            else
            {
                for (int j = 0; j < modelEffectDic[i].Count; j++)
                {
                    modelEffectDic[i][j].SetActive(false);
                }
            }
        }
        curModelIndex += 1;
    }

    /// <summary>
    /// 隐藏粒子
    /// </summary>
    public void HideEffect()
    {
        // Uses curModelIndex-1, the model lit by the last RefeshEffect; before any such call the
        // key -1 does not exist.
        for (int i = 0; i < modelEffectDic[curModelIndex-1].Count; i++)
        {
                modelEffectDic[curModelIndex-1][i].SetActive(false);
        }
    }

    public void OnBuyBtnClick() {

        DataManager.dealPay(shopItem, UDealPayReason.动画结束, (isConfirm) =>
         {
             // Only a confirmed payment refreshes the level builder's gift (if that panel exists),
             // picks a mount and closes this panel.
             if (isConfirm)
             {
                 if (LevelBuilderUI.Instance != null)
                 {
                     LevelBuilderUI.Instance.RefeshGift();
                 }
                 RandomSetDriver();
                 OnClose();
             }
         }, PagesId.坐骑礼包);
    }

    /// <summary>
    /// 随机设置坐骑
    /// </summary>
    public void RandomSetDriver() {
        // Keeps only owned mounts; the int overload of Random.Range excludes the upper bound, so
        // any owned mount can be picked, and at least one must be owned for the index to be valid.
        List<UDataMountConfig> mountLst = DataManagerMount.getDataByCondition(_mountData =>
        {
            if (DataManager.isGet(_mountData))
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        DataManager.setDataCurrent(UDataType.MOUNT, mountLst[UnityEngine.Random.Range(0, mountLst.Count)].id);
    }
}
