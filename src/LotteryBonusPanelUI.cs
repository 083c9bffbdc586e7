/*
 * Shows the result of a lottery draw. Show opens the panel, and InitLottery draws one reward for
 * types 1 and 2 or six for type 3, credits each to DataManager at once and records it in the
 * parallel bonusId and bonusCount lists. SetDataUI then fills the matching slots, and ShowAnim
 * schedules the reveal tweens. The static members are state shared between these steps and the
 * tween callbacks, and InitLottery reads Instance and treasureBox, which _Awake assigns. isAnima
 * is the input lock: Again and Close act only while it is true, and Again re-enters Show through
 * LotteryUI.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LotteryBonusPanelUI : UPanelBase<LotteryBonusPanelUI>
{
    /// <summary>
    /// Assigned in _Awake; the static methods reach the scene objects and Inspector values through
    /// it.
    /// </summary>
    public static LotteryBonusPanelUI Instance;
    public static string c_name = nameof(LotteryBonusPanelUI);
    /// <summary>
    /// 1 is the coin single draw, 2 the diamond single draw and 3 the six-reward draw, as LotteryUI
    /// passes them; it selects the layout, the sprites and the price text.
    /// </summary>
    public static int lotteryType;
    /// <summary>
    /// bonusId and bonusCount are parallel, so entry i of each describes the same reward; both are
    /// replaced with new lists on every InitLottery.
    /// </summary>
    public static List<int> bonusId;
    public static List<int> bonusCount;
    public Text costNum;
    public Image costNumImg;
    public GameObject lotteryOnce;
    public GameObject lotterySix;


    /// <summary>
    /// A scratch reference shared by SetDataUI and ShowAnim: SetDataUI points it at the inner
    /// item/item slot, while ShowAnim points it at the outer item container that gets tweened.
    /// </summary>
    private static GameObject Item;
    private static GameObject[] sixItem;
    /// <summary>
    /// Target local positions for the six-draw children, indexed by child order, so it needs an
    /// entry for each child of lotterySix.
    /// </summary>
    public Vector3[] sixItemVec;

    public static GameObject treasureBox;
    public static ParticleSystem LibaocaidaiParticleSystem;
    /// <summary>
    /// Created from upgradeParPrefab on the first PlayParticle call and reused afterwards;
    /// _OnEnable hides it.
    /// </summary>
    private GameObject upgradePar;
    public GameObject upgradeParPrefab;


    [HowinInspectorLabel("免费获得视频标志")]
    public GameObject freeAdsIcon;
    /// <summary>
    /// The number of rewards drawn for type 3, and also the number of finished move tweens ShowAnim
    /// waits for before unlocking input.
    /// </summary>
    private static readonly int maxlottery = 6;
    [HowinInspectorLabel("单个物块移动")]
    public float singleMovetime=0.5f;
    [HowinInspectorLabel("时间间隔")]
    public float timeInterval=0.2f;
    /// <summary>
    /// Delay between a reveal tween starting and its item becoming visible, so nothing is seen at
    /// the start pose.
    /// </summary>
    public float delayTime=0.1f;

    /// <summary>
    /// Input lock: true lets OnClickAgain and OnClose act. ShowAnim clears it, and LotteryUI clears
    /// it again right after Show.
    /// </summary>
    public bool isAnima=true;
    /// <summary>
    /// Price texts shown when a single draw is not free; the six-draw price is a literal in
    /// InitLottery.
    /// </summary>
    public string coinPrice = "1888";
    public string diamondPrice = "30";

    /// <summary>
    /// Handed in through Show and invoked with false on close, then cleared so that it fires at
    /// most once.
    /// </summary>
    private CallBack_Void_B callBack;
    public static void Show(int type, CallBack_Void_B _callBack = null)
    {
        // The panel is opened before InitLottery, which writes to Instance's UI fields.
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        InitLottery(type);
        Instance.ShowAnima("PopupOpen");
        // Stored after the draw, replacing any callback left over from the previous Show.
        Instance.callBack = _callBack;

    }
    /// <summary>
    /// Each draw asks DataManagerLottery for a lottery id, reads that id's reward count, and
    /// credits rewardid with the count immediately, so rewards are granted before the reveal plays.
    /// For example, type 3 runs the loop six times and leaves six ids and six counts in matching
    /// positions. A type other than 1, 2 or 3 leaves both lists empty.
    /// </summary>
    static void InitLottery(int type)
    {
        lotteryType = type;
        bonusId = new List<int>();
        bonusCount = new List<int>();
        int lotteryId;
        int rewardCount;
        if (type == 1 || type == 2)
        {
            lotteryId = DataManagerLottery.LotteryOnce(type);
            rewardCount = DataManagerLottery.GetNumberById(lotteryId);
            bonusId.Add(lotteryId);
            bonusCount.Add(rewardCount);
            DataManager.addCount(DataManagerLottery.GetDataId(lotteryId).rewardid, rewardCount);
        }
        else if(type==3)
        {
            for(int i=0;i< maxlottery; i++)
            {
                lotteryId = DataManagerLottery.LotteryOnce(type);
                rewardCount = DataManagerLottery.GetNumberById(lotteryId);
                bonusId.Add(lotteryId);
                bonusCount.Add(rewardCount);
                DataManager.addCount(DataManagerLottery.GetDataId(lotteryId).rewardid, rewardCount);
            }
        }

        // SetDataUI runs first so the slots already carry their sprites and counts when ShowAnim,
        // one second later, fades them in.
        SetDataUI(type);
        ShowAnim();

        // The price label shows the cost of the next draw of the same type.
        // LotteryUI.JudgeFreeADLottery writes the free flags, and a value of 1 shows Free and the
        // video icon instead of the price.
        if (type == 1)
        {
            ImageUtil.SetSprite(treasureBox.GetComponent<Image>(), "lotterycoin");
            ImageUtil.SetSprite(Instance.costNumImg, "coin");
            if (UPlayerUtils.GetInt("isFreeADCoinLottery", 0) == 1)
            {
                Instance.costNum.text = "Free";
                Instance.freeAdsIcon.SetActive(true);
            }
            else
            {
                Instance.costNum.text = Instance.coinPrice;
                Instance.freeAdsIcon.SetActive(false);
            }
        }
        else if (type == 2)
        {
            ImageUtil.SetSprite(treasureBox.GetComponent<Image>(), "lotterydiamond");
            ImageUtil.SetSprite(Instance.costNumImg, "diamond");
            if (UPlayerUtils.GetInt("isFreeADDiamondLottery", 0) == 1)
            {
                Instance.costNum.text = "Free";
                Instance.freeAdsIcon.SetActive(true);
            }
            else
            {
                Instance.costNum.text = Instance.diamondPrice;
                Instance.freeAdsIcon.SetActive(false);
            }
        }
        else if(type==3)
        {
            // The six-reward draw has no free path: its price is fixed, and freeAdsIcon keeps
            // whatever state it already had.
            ImageUtil.SetSprite(treasureBox.GetComponent<Image>(), "lotterysixdiamond");
            ImageUtil.SetSprite(Instance.costNumImg, "diamond");
            Instance.costNum.text = "150";
        }
    }

    /// <summary>
    /// Types 1 and 2 fill the single slot under lotteryOnce in the same way. Any other type fills
    /// the six-draw children in hierarchy order, with child i taking reward i, so bonusCount needs
    /// at least as many entries as lotterySix has children. A count of 30 shows as x30.
    /// </summary>
    public static void SetDataUI(int type)
    {
        if (type == 1)
        {
            Instance.lotteryOnce.SetActive(true);
            Instance.lotterySix.SetActive(false);
            Item = Instance.lotteryOnce.transform.Find("item/item").gameObject;
            Image img = Item.transform.Find("Image").GetComponent<Image>();
            Text text = Item.transform.Find("Text").GetComponent<Text>();
            text.text = "x" + bonusCount[0].ToString();
            setRewardImg(DataManagerLottery.GetDataId(bonusId[0]).rewardid, img, bonusCount[0]);


        }
        else if (type == 2)
        {
            Instance.lotteryOnce.SetActive(true);
            Instance.lotterySix.SetActive(false);
            Item = Instance.lotteryOnce.transform.Find("item/item").gameObject;
            Image img = Item.transform.Find("Image").GetComponent<Image>();
            Text text = Item.transform.Find("Text").GetComponent<Text>();
            text.text = "x" + bonusCount[0].ToString();
            setRewardImg(DataManagerLottery.GetDataId(bonusId[0]).rewardid, img, bonusCount[0]);
        }
        else
        {

            Instance.lotteryOnce.SetActive(false);
            Instance.lotterySix.SetActive(true);
            int i = 0;
            foreach (Transform child in Instance.lotterySix.transform)
            {
                Item = child.Find("item").gameObject;
                Image img = Item.transform.Find("Image").GetComponent<Image>();
                Text text = Item.transform.Find("Text").GetComponent<Text>();
                text.text = "x" + bonusCount[i].ToString();
                setRewardImg(DataManagerLottery.GetDataId(bonusId[i]).rewardid, img, bonusCount[i]);
                i++;
            }

        }

    }

    /// <summary>
    /// Coins and diamonds get a bigger pile sprite at larger amounts: 39 diamonds gives
    /// shop_diamond_2 and 40 gives shop_diamond_3, while for coins the switch happens at 3888. Any
    /// other reward id shows the icon from its DataManagerItem entry.
    /// </summary>
    static void setRewardImg(int id, Image img, int count)
    {
        if (id == (int)ItemIDCustom.Diamond)
        {
            if (count < 40)
            {
                ImageUtil.SetSprite(img, "shop_diamond_2");
            }
            else
            {
                ImageUtil.SetSprite(img, "shop_diamond_3");
            }
        }
        else if (id == (int)ItemIDCustom.Coin)
        {

            if (count < 3888)
            {
                ImageUtil.SetSprite(img, "shop_coin_2");
            }
            else
            {
                ImageUtil.SetSprite(img, "shop_coin_3");
            }
        }
        else
        {
            UDataItem item = DataManagerItem.getDataByID(id);
            ImageUtil.SetSprite(img, item.icon);
        }
    }
    /// <summary>
    /// Fires a trigger on the panel's own Animator, such as PopupOpen from Show.
    /// </summary>
    void ShowAnima(string trigger)
    {
        GetComponent<Animator>().SetTrigger(trigger);
    }

    /// <summary>
    /// Setting the object inactive before moving it and active again afterwards makes its OnEnable
    /// run anew at the new position.
    /// </summary>
    private void PlayParticle(Vector3 pos)
    {
        if (upgradePar)
        {

            upgradePar.SetActive(false);
            upgradePar.transform.position = pos;
            upgradePar.SetActive(true);
        }
        else
        {
            // On first use the effect is instantiated under the panel, keeping the prefab's local
            // values, and put on layer 5, Unity's UI layer.
            upgradePar = Instantiate(upgradeParPrefab, transform, false);
            upgradePar.transform.position = pos;
            HowinMonoUtil.SetLayer(upgradePar, 5);
            upgradePar.SetActive(false);
            upgradePar.SetActive(true);
        }
    }
    /// <summary>
    /// The reveal starts one second after the panel opens. isAnima is cleared here and only set
    /// back to true when the final tween completes, which keeps Again and Close blocked until then.
    /// </summary>
    public static void ShowAnim()
    {
        Instance.isAnima = false;
        DOVirtual.DelayedCall(1, () =>
        {
            // The reveal starts with the treasure box effect cached in _Awake.
            LibaocaidaiParticleSystem.Play();

            if (lotteryType == 1 || lotteryType == 2)
            {
                // The container above the filled slot is tweened from the pose RestPos set: local
                // position (0,-400,0), scale 0.3 and alpha 0.
                Item = Instance.lotteryOnce.transform.Find("item").gameObject;

                // Visibility comes delayTime after the move starts, so the item is never seen at
                // its start pose.
                DOVirtual.DelayedCall(Instance.delayTime, () =>
                {
                    Item.GetComponent<CanvasGroup>().alpha = 1;
                });
                // The item moves to the centre, spins by adding (0,360,720) degrees and grows to
                // full scale, all over singleMovetime; only the scale tween's completion unlocks
                // input and turns on the fangsheguang child.
                Item.transform.DOLocalMove(Vector3.zero, Instance.singleMovetime, false);
                    Item.transform.DOLocalRotate(new Vector3(0, 360, 720), Instance.singleMovetime, RotateMode.LocalAxisAdd);
                    Item.transform.DOScale(1, Instance.singleMovetime).
                    OnComplete(() =>
                    {
                        Instance.isAnima = true;
                        Item.transform.Find("fangsheguang").gameObject.SetActive(true);
                    });
            }
            else if (lotteryType == 3)
            {
                // doneCount counts finished tweens. On a completion it is compared before being
                // incremented, so the sixth completion (doneCount == 5) is the one that unlocks input.
                int doneCount = 0;
                // count is the stagger index, so child i starts timeInterval times i seconds late.
                // With the defaults of 0.2 and 0.5, the sixth child starts 1.0 s after the reveal
                // begins and lands at 1.5 s.
                int count = 0;
                foreach (Transform child in Instance.lotterySix.transform)
                {
                    // The stagger delay is added on top of the delayed call, so each child appears
                    // about delayTime after its own start.
                    DOVirtual.DelayedCall(Instance.delayTime, () =>
                    {
                        child.GetComponent<CanvasGroup>().alpha = 1;
                    }).SetDelay(Instance.timeInterval * count);            
                    child.DOLocalRotate(new Vector3(0, 360, 720), Instance.singleMovetime, RotateMode.LocalAxisAdd).SetDelay(Instance.timeInterval * count);
                    // Only the move tween carries the completion, which turns on the child's
                    // fangsheguang object and feeds doneCount.
                    child.DOLocalMove(Instance.sixItemVec[count], Instance.singleMovetime, false).SetDelay(Instance.timeInterval * count)
                    .OnComplete(() =>
                    {
                        child.Find("fangsheguang").gameObject.SetActive(true);
                        if (doneCount == maxlottery - 1)
                        {
                            Instance.isAnima = true;
                        }
                        doneCount++;
                    });
                    child.DOScale(1, Instance.singleMovetime).SetDelay(Instance.timeInterval * count);
                    count++;
                }
            }

            // The treasure box switches to its opened sprite for the type; OnClickAgain restores
            // the closed one.
            if (lotteryType == 1)
            {
                ImageUtil.SetSprite(treasureBox.GetComponent<Image>(), "luckyImg21");
            }
            else if (lotteryType == 2)
            {
                ImageUtil.SetSprite(treasureBox.GetComponent<Image>(), "luckyImg22");
            }
            else if (lotteryType == 3)
            {
                ImageUtil.SetSprite(treasureBox.GetComponent<Image>(), "luckyImg23");
            }
        });
    }

    /// <summary>
    /// Puts the single container and all six-draw children back into the start pose that ShowAnim
    /// tweens from, and hides their fangsheguang objects. _OnEnable and OnClickAgain both call it,
    /// so each reveal begins from the same pose. The local Item here hides the static field.
    /// </summary>
    void RestPos()
    {
        GameObject Item = Instance.lotteryOnce.transform.Find("item").gameObject;
        Item.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        Item.transform.localPosition = new Vector3(0, -400, 0);
        Item.transform.localEulerAngles = new Vector3(0, 0, 0);
        Item.GetComponent<CanvasGroup>().alpha = 0;
        Item.transform.Find("fangsheguang").gameObject.SetActive(false);

        foreach (Transform child in Instance.lotterySix.transform)
        {

            child.localPosition = new Vector3(0, -400, 0);
            child.localScale = new Vector3(0.3f, 0.3f, 1);
            child.GetComponent<CanvasGroup>().alpha = 0;
            child.Find("fangsheguang").gameObject.SetActive(false);
            child.localEulerAngles = new Vector3(0, 0, 0);
        }
    }
    public void OnClickAgain()
    {
        // Ignored while a reveal runs. The repeat goes through LotteryUI so the same free-video
        // and payment rules apply, and its success path calls Show again.
        if(isAnima)
        {
            if (lotteryType == 1)
            {
                LotteryUI.Instance.OnClickLotteryOnceByCoin();
            }
            else if (lotteryType == 2)
            {
                LotteryUI.Instance.OnClickLotteryOnceByDiamond();
            }
            else if (lotteryType == 3)
            {
                LotteryUI.Instance.OnClickTenLottery();
            }
            // Resetting after the request still works if the new draw has already been shown,
            // because ShowAnim waits a second before tweening.
            RestPos();

            if (lotteryType == 1)
            {
                ImageUtil.SetSprite(treasureBox.GetComponent<Image>(), "lotterycoin");
            }
            else if (lotteryType == 2)
            {
                ImageUtil.SetSprite(treasureBox.GetComponent<Image>(), "lotterydiamond");
            }
            else if (lotteryType == 3)
            {
                ImageUtil.SetSprite(treasureBox.GetComponent<Image>(), "lotterysixdiamond");
            }
            // The free flags may have changed during the request, so the label is recomputed.
            RefreshPriceUI();
        }


    }
    /// <summary>
    /// Only types 1 and 2 have a variable price; the type 3 label keeps its fixed text, and
    /// freeAdsIcon is not changed here.
    /// </summary>
    void RefreshPriceUI()
    {

        if (lotteryType == 1)
        {
            if (UPlayerUtils.GetInt("isFreeADCoinLottery", 0) == 1)
            {
                Instance.costNum.text = "Free";
            }
            else
            {
                Instance.costNum.text = Instance.coinPrice;
            }
        }
        else if (lotteryType == 2)
        {
            if (UPlayerUtils.GetInt("isFreeADDiamondLottery", 0) == 1)
            {
                Instance.costNum.text = "Free";
            }
            else
            {
                Instance.costNum.text = Instance.diamondPrice;
            }
        }
    }
    /// <summary>
    /// LotteryUI calls this right after Show to play the box animation for a repeat draw.
    /// </summary>
    public void PlayAginAnima()
    {
        treasureBox.GetComponent<Animator>().SetTrigger("playAgin");
    }


    public override void _Awake()
    {
        base._Awake();
        Instance = this;
        // GameObject.Find searches active scene objects by name, so TreasureBox must exist and be
        // active when the panel wakes; InitLottery and ShowAnim both depend on it.
        treasureBox = GameObject.Find("TreasureBox");
        LibaocaidaiParticleSystem = treasureBox.transform.Find("FX_libaocaidai_02").GetComponent<ParticleSystem>();
        // specialBackFunction is set to OnCloseSpecialBack, which, unlike OnClose, does not check
        // isAnima.
        specialBackFunction = OnCloseSpecialBack;


    }
    public override void _OnEnable()
    {
        base._OnEnable();
        // Every opening starts from the hidden start pose, with no particle left showing.
        RestPos();
        if (upgradePar)
        {
            upgradePar.SetActive(false);
        }
        Popup popup = GetComponent<Popup>();
        if (popup)
            popup.Open(true);

    }
    public override void _OnDisable()
    {
        base._OnDisable();
        HidePanelSelf();
    }

    /// <summary>
    /// Calls the stored callback with false once and clears it, then closes the Popup if the panel
    /// has one.
    /// </summary>
    void OnCloseSpecialBack()
    {
        if (callBack != null)
        {
            callBack(false);
            callBack = null;
        }
        Popup popup = GetComponent<Popup>();
        if (popup)
        {
            popup.Close();
        }
    }
    public void OnClose()
    {

        // The close button is ignored until the reveal has finished.
        if (isAnima)
        {
            OnCloseSpecialBack();
        }


    }
}
