/*
 * Shows a reward popup listing one or more items, each built from rewardPrefab under the rewards
 * container with an item icon, a count and a particle effect. One Show overload takes a single
 * item id and count and offers only the confirm button. The other takes a Reward, and when
 * canRecieve is true it offers a receive button that calls Reward.Recieve and then the stored
 * callback before closing. Both overloads open the panel and then use the static Instance that
 * _Awake assigns. Either button ends in OnClose, which closes the Popup and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励确认界面
/// </summary>
public class RewardConfirmUI : UPanelBase<RewardConfirmUI> {
    public const string c_name = nameof(RewardConfirmUI);
    public Text title;
    public Text tipText;
    public GameObject rewardPrefab;
    public Transform rewards;
    public GameObject confirmBtn;
    public GameObject recieveBtn;

    private System.Action m_onRecieveCallBack;
    private Reward m_Reward;
    public static RewardConfirmUI Instance { get; private set; }

    /// <summary>
    /// 物品id，数量，喜报文本  点击空白区域确定关闭
    /// </summary>
    public static void Show(int itemId, int count, string title = "tip", string tipTxt = "Congratulations") {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.Init(itemId, count, title, tipTxt);
    }

    public static void Show(Reward reward, bool canRecieve, System.Action onRecieveCallBack, string title = "", string tipTxt = "Congratulations") {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.m_Reward = reward;
        Instance.m_onRecieveCallBack = onRecieveCallBack;
        Instance.Init(reward, canRecieve, title, tipTxt);
    }

    private void Init(int id, int count, string title, string tipTxt) {
        // Wraps the single item in a Reward so it is read like the multi-item form, from index 0
        // of the id and num arrays.
        Reward reward = new Reward(id, count);
        GameHelper.DeleteAllChild(rewards);
        GameObject go = Instantiate(rewardPrefab, rewards);
        RewardItem rewardItem = go.GetComponent<RewardItem>();
        rewardItem.Init(reward.num[0], DataManagerItem.getDataByID(reward.id[0]).icon);
        RefreshTxt(title,tipTxt); 
        ParticlePlayer.PlayParticle(id, transform);
        confirmBtn.SetActive(true);
        recieveBtn.SetActive(false);
    }

    private void Init(Reward reward, bool canRecieve, string title, string tipTxt) {
        GameHelper.DeleteAllChild(rewards);
        // id and num are parallel arrays read at the same index; an empty reward leaves the
        // cleared container empty.
        for (int i = 0; i < reward.id.Length; i++) {
            GameObject go = Instantiate(rewardPrefab, rewards);
            RewardItem rewardItem = go.GetComponent<RewardItem>();
            ParticlePlayer.PlayParticle(reward.id[i], transform);
            rewardItem.Init(reward.num[i], DataManagerItem.getDataByID(reward.id[i]).icon);
        }
        // Exactly one of the two buttons is active.
        recieveBtn.SetActive(canRecieve);
        confirmBtn.SetActive(!canRecieve);
        RefreshTxt(title, tipTxt);
    }

    private void RefreshTxt(string title,string tipText) {
        this.title.text = title;
        this.tipText.text = tipText;
    }

    public void OnClickConfirm() {
        OnClose();
    }

    public void OnClickRecieve() {
        // m_Reward is set only by the Reward overload of Show; the single-item form hides this
        // button.
        m_Reward.Recieve();
        if (m_onRecieveCallBack != null) {
            m_onRecieveCallBack();
        }
        OnClose();
    }

    public override void _Awake() {
        base._Awake();
        Instance = this;
    }

    public override void _OnEnable() {
        // Sets the position before the base enable logic and Popup.Open run.
        transform.localPosition = new Vector3(0, 0, -6500);
        base._OnEnable();
        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.Open();
    }
    public override void _OnDisable() {
        base._OnDisable();
        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.RunPopupDestroyImme();
        HidePanelSelf();
    }
    public void OnClose() {
        Popup popup = this.GetComponent<Popup>();
        if (popup) popup.Close(false);
        HidePanelSelf();
    }
}
