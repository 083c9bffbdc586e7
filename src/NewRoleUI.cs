/*
 * Opens a panel announcing a newly unlocked role. Show stores the role ID statically, fills in the
 * role's name and loads its UI model, pushes the panel to the given Z and plays a sound. On close
 * the panel refreshes RoleUI's buttons, may show the rating prompt, then hides itself. The prompt
 * is gated by values kept through UPlayerUtils: a never-rate flag, a show count and the last show
 * time.
 */
using System;
using System.Globalization;
using HowinUtil;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色获得界面
/// </summary>
public class NewRoleUI : UPanelBase<NewRoleUI>
{

    private const string c_name = "NewRoleUI";
    public Text roleText;
    public Transform roleTrans;
    /// <summary>
    /// Static so Show can set it before Init reads it through Instance.
    /// </summary>
    private static int m_roleId;
    const int MaxHour = 1;//最大小时数
    DateTime currenTime;
    DateTime oldTime;



    public static void Show(int roleId, int zAxis = -5000)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        m_roleId = roleId;
        Instance.Init();
        Instance.transform.setLocalZ(zAxis);
        USoundManager.Play("解锁新角色");
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    void Init()
    {
        roleText.text = DataManagerRole.getDataByID(m_roleId).name;
        ShowModel();
    }

    void OnEnable()
    {
    }
    /// <summary>
    /// 判断评论并展示
    /// </summary>
    void ShowCommentView()
    {
        // The prompt appears only when the player has not opted out, more than MaxHour has passed
        // since the stored time, fewer than three prompts have been shown, the tutorial is over
        // and a connection exists. Only a shown prompt advances the count and the stored time, so
        // at most three prompts, each at least an hour after the last, ever appear.
        if (GPNeverRateAgain == 0)
        {
            currenTime = DateTime.Now;
            // Read and written in the invariant culture, as the stored default is, whatever the
            // device's culture; a time that does not read counts as long ago.
            DateTime.TryParse(GetLocalTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out oldTime);
            if (currenTime.Subtract(oldTime).TotalHours > MaxHour)
            {
                Debug.Log("NewRoleUIShowCount:" + NewRoleUIShowCount);
                if (NewRoleUIShowCount < 3)
                {
                    if (LTUIInterface.instance.IsTutorialOver)
                    {
                        if (USDKUtils.UCommon.IsHaveInternet)
                        {
                            GPCommentUI.Show();
                            GameHelper.sendLogButton(c_name, "GPCommentUI");
                            NewRoleUIShowCount++;
                            GetLocalTime = currenTime.ToString(CultureInfo.InvariantCulture);
                            Debug.Log("展示评价！");
                        }
                    }
                }
            }
        }
    }

    void ShowModel()
    {
        // Destroy is deferred to the end of the frame, so indexing up to childCount still visits
        // every old child.
        for (int i = 0; i < roleTrans.childCount; i++)
        {
            Destroy(roleTrans.GetChild(i).gameObject);
        }

        // The index is m_roleId - 1000 + 1: role 1003 loads Player_4_UI, and the same index picks
        // the Player_gameResult_ controller below.
        GameObject prefab = Resources.Load("Players/Model/UI/Player_" + (m_roleId - 1000 + 1).ToString() + "_UI") as GameObject;
        // Layer 5 is Unity's built-in UI layer; setting it on the prefab before instantiating
        // gives the copy that layer too.
        HowinMonoUtil.SetLayer(prefab, 5);
        GameObject roleObj = Instantiate(prefab);
        // SetParent keeps world position by default, so scale, rotation and position are reset
        // afterwards to sit at the parent's origin.
        roleObj.transform.SetParent(roleTrans);
        roleObj.transform.localScale = Vector3.one;
        roleObj.transform.localEulerAngles = Vector3.zero;
        roleObj.transform.localPosition = Vector3.zero;
        int roleIndex = m_roleId - 1000 + 1;
        roleObj.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("AnimatorController/UI/Player_gameResult_" + roleIndex) as RuntimeAnimatorController;
    }

    /// <summary>
    /// Raises the close event.
    /// </summary>
    public void OnClose()
    {
        // RoleUI may be absent, so its buttons are refreshed only when an instance exists.
        if (RoleUI.Instance)
        {
            RoleUI.Instance.RefeshBtnState();
        }

        ShowCommentView();
        HidePanelSelf();
    }

    /// <summary>
    /// 角色显示次数
    /// </summary>
    /// <value>The new role U.</value>
    public int NewRoleUIShowCount
    {
        set
        {
            UPlayerUtils.Save("NewRoleUIShowCount", value);
        }
        get
        {
            return UPlayerUtils.GetInt("NewRoleUIShowCount", 0);
        }
    }




    /// <summary>
    /// 本地记录时间
    /// </summary>
    /// <value>The get local time.</value>
    public string GetLocalTime
    {
        set
        {
            UPlayerUtils.Save("GetLocalTime", value);
        }
        get
        {
            return UPlayerUtils.GetString("GetLocalTime", "5/4/2000 5:57:23 PM");
        }
    }

    /// <summary>
    /// GP是否再次提示评价
    /// </summary>
    /// <value>The GP show again count.</value>
    public int GPNeverRateAgain
    {
        set
        {
            UPlayerUtils.Save("NeverRateAgain", value);
        }
        get
        {
            // Any nonzero stored value suppresses the rating prompt for good.
            return UPlayerUtils.GetInt("NeverRateAgain", 0);
        }

    }
}
