/*
 * A daily task panel. Show opens it through the panel manager, sets its local Z to -6000, turns
 * its open animation on or off, and rebuilds it through Init. Once the guide is over, Init
 * rebuilds three TaskItem rows from task IDs saved in player prefs and counts how many are
 * finished. It then shows one of three controls: the reward button, the finished image or the
 * collect button. Claiming the reward pays coins or diamonds for the current task data and marks
 * today's tasks as claimed. Closing the panel either hides the role screen's task button or
 * refreshes the role screen, and then closes the popup.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TaskPanelUI : UPanelBase<TaskPanelUI>
{
    public static string c_name = "TaskPanelUI";
    /// <summary>
    /// Prefix for the player-pref keys. Slot i reads the key made of this prefix followed by i, so
    /// slot 0 reads LASTTASKID0.
    /// </summary>
    private const string CurTaskID = "LASTTASKID";

    [HowinInspectorLabel("是否为暂停界面")]
    public bool isPause;

    public string iconPath = "UIimg/";

    public Text describeText;
    public Text rewardText;
    public Text processText;

    public Image icon;
    public Image rewardIcon;

    public GameObject particle;
    public Transform particlePos;

    public GameObject coinImg;
    public GameObject diamondImg;
    public GameObject rewardBtn;
    public GameObject collectBtn;
    public GameObject finishImg;

    [HideInInspector]
    public GameObject taskBtn;
    public GameObject closeBtn;
    public GameObject taskItemPrefab;
    public Transform tasks;
    public GameObject[] rewardPrefab;
    public bool hideTaskPanel = false;

    private UDataTaskConfig curTaskData;
    private int curTaskID;
    private int curLevel;
    /// <summary>
    /// Set only by FinishTask, once the finished count reaches TaskNum. When it is set, closing
    /// hides taskBtn instead of refreshing RoleUI.
    /// </summary>
    private bool canHideTaskBtn;
    /// <summary>
    /// Static, and copied from the instance's isPause flag on every Show. Closing reads it to skip
    /// the RoleUI refresh.
    /// </summary>
    private static bool m_isPauseUI;
    private GameObject prefab;
    private Sequence moveTween;
    private Transform target;
    private Vector3 targetPos;
    private int repeatTime ;
    private bool m_playAnim = false;

    /// <summary>
    /// Assigned only in _Awake. Show reads it straight after OpenPanel.
    /// </summary>
    public static TaskPanelUI Instance { get; private set; }

    public static void Show(bool playAnim = true)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.transform.setLocalZ(-6000);
        // Stored before ShowUIinAnim runs, and only read there by the debug print.
        Instance.m_playAnim = playAnim;
        Instance.ShowUIinAnim(playAnim);
        m_isPauseUI = Instance.isPause;

        Instance.Init(m_isPauseUI);
    }

    public override void _Awake()
    {
        base._Awake();
        specialBackFunction = OnCLickCloseBtn;
        Instance = this;
    }

    /// <summary>
    /// The Animator runs only when animating. The Popup is still opened in both cases, with the
    /// flag passed through.
    /// </summary>
    private void ShowUIinAnim(bool playAnim = true)
    {
        GetComponent<Animator>().enabled = playAnim;
        Popup pop = GetComponent<Popup>();
        if (pop)
        {
            print("m_playAnim: " + m_playAnim);
            pop.Open(playAnim);
        }
    }

    public override void _OnEnable()
    {
  
        base._OnEnable();
        // The reward particle is switched off on every enable, so a burst from an earlier claim
        // does not show when the panel reopens.
        if (m_particle) { m_particle.SetActive(false); }
        GameHelper.ShowDomobAd(TypeVideoAD.TaskUI);
    }

    public override void _OnDisable()
    {
        base._OnDisable();
        HidePanelSelf(true);
    }

    public void Init(bool isPauseUI = false)
    {
        // Copied before the guide check, so OnCLickCloseBtn has taskBtn even when Init returns
        // early.
        taskBtn = RoleUI.Instance.taskBtn;

        if (!DataManagerSpeak.IsGuideOver)
        {
            return;
        }

        DataManagerTask.InitAllTask();

        int finishedTaskCount = 0;
        // Clears the old rows so that calling Init again, as the test button does, does not stack
        // extra rows.
        GameHelper.DeleteAllChild(tasks);
        // Exactly three slots are built, whatever TaskNum is.
        for (int i = 0; i < 3; i++)
        {
            GameObject obj = Instantiate(taskItemPrefab, tasks);
            TaskItem taskItem = obj.GetComponent<TaskItem>();
            // A missing key reads as -1, as DataManagerTask writes it.
            int taskID = UPlayerUtils.GetInt(CurTaskID + i, -1);
            curTaskData = DataManagerTask.GetDataById(taskID);
            taskItem.Init(curTaskData);

            if (DataManagerTask.isFinish(curTaskData))
                finishedTaskCount++;
        }

        // All tasks finished and today's reward not yet claimed shows the reward button. Already
        // claimed shows the finished image. Anything unfinished shows the collect button.
        if (finishedTaskCount >= DataManagerTask.TaskNum)
        {
            if (!DataManagerTask.IsFinishTodayTask())
            {
                rewardBtn.SetActive(true);
                finishImg.SetActive(false);
            }
            else
            {
                rewardBtn.SetActive(false);
                finishImg.SetActive(true);
            }
            collectBtn.SetActive(false);

        }
        else
        {
            rewardBtn.SetActive(false);
            finishImg.SetActive(false);
            collectBtn.SetActive(true);
        }

        // curTaskData here is whatever the last loop pass left, so the text shows the third slot's
        // reward.
        rewardText.text = "Reward: " + DataManagerTask.GetRewards(curTaskData) + " coins";

    }

    public void OnAnimOver()
    {
        if (UPlayerUtils.GetInt("speak_system_level13005", 0) == 0)
        {
        }
    }

    public void CheckTask()
    {

        if (!DataManagerSpeak.IsGuideOver)
        {
            return;
        }


        DataManagerTask.InitAllTask();

        curTaskID = DataManagerTask.GetCurTaskID();
        if (curTaskID != -1)
        {
            curTaskData = DataManagerTask.GetDataById(curTaskID);
            curLevel = DataManagerTask.GetCurTaskLevel();
        }
    }





    /// <summary>
    /// Needs curTaskData and curLevel from CheckTask. Reaching the goal count turns on the reward
    /// button; otherwise the collect button is turned on.
    /// </summary>
    private void RefreshPanel()
    {
        if (DataManagerTask.IsFinishAllTask() || !DataManagerSpeak.IsGuideOver)
        {
            return;
        }

        if (DataManager.getCount(curTaskData) >= DataManagerTask.GetGoalCount(curTaskData))
        {
            if (rewardBtn)
            {
                rewardBtn.SetActive(true);
            }
        }
        else
        {
            collectBtn.SetActive(true);
        }

        describeText.text = DataManagerTask.GetTarget(curTaskData);
        if (rewardText != null) rewardText.text = DataManagerTask.GetRewards(curTaskData, curLevel) + " coins";

        processText.text = DataManager.getCount(curTaskData) + "/" + DataManagerTask.GetGoalCount(curTaskData);

        ImageUtil.SetSprite(icon, curTaskData.itemIcon);
    }

    public void OnCLickCloseBtn()
    {
        if (canHideTaskBtn)
        {
            taskBtn.SetActive(false);
        }
        else if (!m_isPauseUI)
        {
            RoleUI.Instance.Refesh();
        }


        var popup = GetComponent<Popup>();
        if (popup)
        {
            // The Animator is re-enabled before closing, which undoes a Show with playAnim false.
            GetComponent<Animator>().enabled = true;
            popup.Close(false);
        }

    }

    public void OnClickAchieveBtn()
    {
        // Opens at local Z -6100, which is 100 below this panel's -6000, and then removes this
        // popup at once.
        AchivementUI.Show(false, -6100);

        var popup = GetComponent<Popup>();
        if (popup) popup.RunPopupDestroyImme();
    }

    public void OnClickRewardBtn()
    {
        // The claim is marked first, so any later Init shows the finished image rather than the
        // reward button.
        DataManagerTask.SetToadyTaskFinish();
        PlayParticle();
        USoundManager.Play("分数结算");
        // The amount and reward type are joined directly, so an amount of 50 with type Coin reads
        // "Get 50Coins！".
        USingletonMono<UPanelManager>.Instance.ShowTips("Get " + DataManagerTask.GetRewards(curTaskData) + curTaskData.rewardType + "s！");
        // Only the exact string "Coin" pays coins; any other reward type pays diamonds.
        if (curTaskData.rewardType.Equals("Coin"))
            DataManager.addCount((int)ItemIDCustom.Coin, DataManagerTask.GetRewards(curTaskData));
        else
            DataManager.addCount((int)ItemIDCustom.Diamond, DataManagerTask.GetRewards(curTaskData));
        finishImg.SetActive(true);
        rewardBtn.SetActive(false);
    }

    public void OnClickCollectBtn()
    {
        var popup = GetComponent<Popup>();
        if (popup) popup.RunPopupDestroyImme();
        // The popup is removed before the game starts.
        RoleUI.Instance.OnClickStartGameBtn();
    }

    private void FinishTask()
    {
        DataManagerTask.AddFinishedTaskCount();
        if (DataManagerTask.GetFinishedTaskCount() >= DataManagerTask.TaskNum)
        {
            canHideTaskBtn = true;
        }
    }

    private GameObject m_particle = null;
    private void PlayParticle()
    {
        if (m_particle)
        {
            m_particle.SetActive(false);
            m_particle.SetActive(true);
        }
        else 
        {
            // Created once, lazily, under particlePos, and then reused. Layer 5 is Unity's
            // built-in UI layer.
            m_particle = GameObject.Instantiate(particle,particlePos);
            HowinMonoUtil.SetLayer(m_particle,5);
            // Toggling the object off and then on replays the effect on every claim.
            m_particle.SetActive(false);
            m_particle.SetActive(true);
        
        }

        ParticlePlayer.PlayCoinParticle(transform);
    }


    /// <summary>
    /// Editor-only helper from the context menu. It adds the goal count to the current task's item
    /// count and then rebuilds the rows through Init.
    /// </summary>
    [ContextMenu("测试完成任务")]
    public void OnCLickTestBtn()
    {
        DataManager.addCount(curTaskData, DataManagerTask.GetGoalCount(curTaskData));
        Init(false);
    }
}
