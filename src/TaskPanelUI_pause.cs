/*
 * The pause-screen version of the task panel, which shows only the single current task. Show opens
 * it at local Z -6000 and calls Init. If the guide is not over, or all tasks are finished, Init
 * shows PauseUI with true and deactivates this panel. Otherwise CheckTask loads the current task
 * and RefreshPanel fills the description, reward, progress, currency icon and item icon. The panel
 * is then moved to local Y 270, and PauseUI is shown with false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TaskPanelUI_pause : UPanelBase<TaskPanelUI_pause>
{
    public static string c_name = "TaskPanelUI_pause";
    private const string LastTaskID = "LASTTASKID";
    private UDataTaskConfig curTaskData;
    private int curTaskID;
    private int curLevel;
    private bool canHideTaskBtn;
    private static bool m_isPauseUI;

    [HowinInspectorLabel("是否为暂停界面")]
    public bool isPause;

    public Text describeText;
    public Text rewardText;
    public Text processText;

    public Image icon;

    public GameObject coinImg;
    public GameObject diamondImg;
    public GameObject finishImg;

    public GameObject bg;

    public bool hideTaskPanel = false;

    public static TaskPanelUI_pause Instance { get; private set; }

    public static void Show(bool isPauseUI = true)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.transform.setLocalZ(-6000);
        m_isPauseUI = Instance.isPause;

        Instance.Init(m_isPauseUI);
    }

    public override void _Awake()
    {
        base._Awake();
        specialBackFunction = OnCLickCloseBtn;
        Instance = this;
        print("override awake");
    }
    

    public override void _OnEnable()
    {
        base._OnEnable();
    }

    public override void _OnDisable()
    {
        base._OnDisable();
        HidePanelSelf(true);
    }

    public void Init(bool isPauseUI = false)
    {
        if (!DataManagerSpeak.IsGuideOver)
        {
            PauseUI.Show(true);
            gameObject.SetActive(false);
            return;
        }
        // CheckTask must run first, because RefreshPanel reads curTaskData and curLevel. If the
        // current task ID is -1, curTaskData keeps its earlier value.
        CheckTask();
        RefreshPanel();

        Instance.transform.setLocalY(270);

        // Repeats RefreshPanel's guard, so a state where every task is finished hides this panel
        // after RefreshPanel has returned early.
        if (DataManagerTask.IsFinishAllTask() || !DataManagerSpeak.IsGuideOver)
        {
            PauseUI.Show(true);
            gameObject.SetActive(false);
        }
        else
            PauseUI.Show(false);

    }

    public void OnAnimOver()
    {
    }



    private void RefreshPanel()
    {
        if (DataManagerTask.IsFinishAllTask() || !DataManagerSpeak.IsGuideOver)
            return;
        if (DataManager.getCount(curTaskData) >= DataManagerTask.GetGoalCount(curTaskData))
        {
            // finishImg is only ever switched on here, never off.
            finishImg.SetActive(true);
        }
        describeText.text = DataManagerTask.GetTarget(curTaskData);
        if (rewardText != null) rewardText.text = "Reward： " + DataManagerTask.GetRewards(curTaskData, curLevel);
        processText.text = DataManager.getCount(curTaskData) + "/" + DataManagerTask.GetGoalCount(curTaskData);
        // The braceless if means the icon swap happens only when coinImg is assigned. "Coin"
        // selects the coin icon, and any other reward type selects the diamond icon.
        if (coinImg != null)
            if (curTaskData.rewardType.Equals("Coin"))
            {
                coinImg.SetActive(true);
                diamondImg.SetActive(false);
            }
            else
            {
                coinImg.SetActive(false);
                diamondImg.SetActive(true);
            }

        ImageUtil.SetSprite(icon, curTaskData.itemIcon);
    }

    public void CheckTask()
    {
        if (!DataManagerSpeak.IsGuideOver)
            return;

        curTaskID = DataManagerTask.GetCurTaskID();
        if (curTaskID != -1)
        {
            curTaskData = DataManagerTask.GetDataById(curTaskID);
            curLevel = DataManagerTask.GetCurTaskLevel();
        }
    }

    public void OnCLickCloseBtn()
    {
        // Only closes the popup; unlike the full task panel, it does not touch RoleUI.
        var popup = GetComponent<Popup>();
        if (popup) popup.Close(false);
    }

    public void OnClickCollectBtn()
    {
        var popup = GetComponent<Popup>();
        if (popup) popup.RunPopupDestroyImme();
        RoleUI.Instance.OnClickStartGameBtn();
    }

    private void FinishTask()
    {
        // Counts one more finished task and then spends the item's whole current count for that
        // task.
        DataManagerTask.AddFinishedTaskCount();
        DataManager.useCount(curTaskData, DataManager.getCount(curTaskData));
        if (DataManagerTask.GetFinishedTaskCount() >= DataManagerTask.TaskNum)
        {
            canHideTaskBtn = true;
        }
    }


    /// <summary>
    /// Editor-only helper that adds the goal count to the task's item count and then re-runs Init.
    /// </summary>
    [ContextMenu("测试完成任务")]
    public void OnCLickTestBtn()
    {
        DataManager.addCount(curTaskData, DataManagerTask.GetGoalCount(curTaskData));
        Init(false);
    }
}
