/*
 * Panel that lists achievement rows and draws an achievement-point bar with chest markers. Show
 * opens it through UPanelManager, sets its z and starts the Init coroutine. Init clears both
 * containers, waits, then walks DataManagerAchivement.AchivesList. Each entry whose Target is not
 * "成就" becomes an AcheivementItem row. The "成就" entry spawns one PointItem per comma-separated
 * threshold in its TargetNum and sets the fill of achiveImg from the current count of
 * ItemIDCustom.成就点. The static Instance, set in _Awake, is how rows, chests and the test menu
 * reach this panel to refresh it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Events;

public class AchivementUI : UPanelBase<AchivementUI> 
{
    public const string c_name = "AchivementUI";

    public GameObject achiveItemPrefab;
    public Transform content;//成就预制头部节点

    public GameObject pointPrefab;
    public Transform pointParent;//成就宝箱Parent
    public UnityEngine.UI.Slider pointSlider;//四个刻度的成就slider

    public UnityEngine.UI.Image achiveImg;//成就背景图

    [HowinInspectorLabel("测试增加成就点")]
    public int test;//测试成就点增加量

    [HowinInspectorLabel("宝箱偏移")]
    public float xOffset = 0.05f;//成就宝箱位置偏移

    [HeaderAttribute("角色本地位置")]
    public PosInfo rolePos;//成就角色位置

    /// <summary>
    /// Needs at least as many entries as TargetNum has thresholds, since markPos[j] is read for
    /// each chest, and at least four for the fill chain in Init.
    /// </summary>
    [HeaderAttribute("四个刻度位置（0~1")]
    public float[] markPos;//四个刻度的值，用于计算成就进度条

    bool m_playAnim;

    /// <summary>
    /// Assigned in _Awake; Show dereferences it right after OpenPanel, so the panel must have
    /// awoken by then.
    /// </summary>
    static AchivementUI instance;
    public static AchivementUI Instance {
        get { return instance; }
        private set { instance = value; }
    }

    public override void _Awake()
    {
        base._Awake();
        instance = this;
        // The panel's back action is routed to OnClose, which closes through Popup when one is
        // attached.
        base.specialBackFunction = new UnityAction(OnClose);
    }

	public override void _OnEnable()
	{
		base._OnEnable();
		GameHelper.ShowDomobAd(TypeVideoAD.NewRoleUp);
	}

    /// <summary>
    /// Popup is optional; without one the panel opens with no animation call.
    /// </summary>
    void ShowUIinAnim(bool playAnim = true)
    {
        var popUi = this.GetComponent<Popup>();
        if (popUi) popUi.Open(playAnim);
    }

    public static void Show(bool playAnim, int zAxis = -6100)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(AchivementUI.c_name);

        instance.m_playAnim = playAnim;
        instance.ShowUIinAnim(playAnim);
        instance.transform.setLocalZ(zAxis);
        // Started by name so the needWait argument can be passed; true gives the 0.3 s wait before
        // building.
        Instance.StartCoroutine("Init", true);
    }

    /// <summary>
    /// Filled at the start of each Init, before the wait, so the rows reflect the list as it was
    /// when Init began.
    /// </summary>
    UDataAchievementConfig[] achieves;
    public IEnumerator Init(bool needWait = true)
    {
        //成就列表节点删除
        GameHelper.DeleteAllChild(content);
        //宝箱节点删除
        GameHelper.DeleteAllChild(pointParent);

        achieves = DataManagerAchivement.AchivesList.ToArray();
        // Clearing happens before this wait, so the containers stay empty for 0.3 s or one frame
        // before the new children appear.
        if (needWait) yield return new WaitForSeconds(0.3f);
        else yield return new WaitForEndOfFrame();
        for (int i = 0; i < achieves.Length; i++)
        {
            // The entry whose Target equals "成就" drives the point bar instead of producing a row.
            if (!achieves[i].Target.Equals("成就"))
            {
                //成就列表显示
                GameObject ins = Instantiate(achiveItemPrefab, content);
                AcheivementItem ai = ins.GetComponent<AcheivementItem>();
                ai.Init(achieves[i]);
            }
            else
            {
                //当前成就点
                string[] numsStr = achieves[i].TargetNum.Split(',');
                float achievateNum = DataManager.getCount((int)ItemIDCustom.成就点);
                print("成就点： " + achievateNum);

                //创建四个刻度的宝箱
                for (int j = 0; j < numsStr.Length; j++)
                {
                    var ins = Instantiate(pointPrefab, pointParent);
                    // The slider is moved to each mark only so its handle's world position can be
                    // read to place the chest; the slider is left at the last mark.
                    pointSlider.value = markPos[j];
                    ins.transform.position = pointSlider.handleRect.position + new Vector3(xOffset, 0, 0);
                    // Local y and z are reset so only the x taken from the handle position
                    // remains.
                    ins.transform.setLocalY(0);
                    ins.transform.setLocalZ(0);
                    PointItem pt = ins.GetComponent<PointItem>();
                    pt.Init(achieves[i], j);
                }

                //根据当前成就点显示成就滑条
                if (achievateNum < float.Parse(numsStr[0]))
                    TweenValue(0, float.Parse(numsStr[0]), 0, markPos[0], achievateNum);
                else if (achievateNum < float.Parse(numsStr[1]))
                    TweenValue(float.Parse(numsStr[0]), float.Parse(numsStr[1]), markPos[0], markPos[1], achievateNum);
                else if (achievateNum < float.Parse(numsStr[2]))
                    TweenValue(float.Parse(numsStr[1]), float.Parse(numsStr[2]), markPos[1], markPos[2], achievateNum);
                else if (achievateNum < float.Parse(numsStr[3]))
                    TweenValue(float.Parse(numsStr[2]), float.Parse(numsStr[3]), markPos[2], markPos[3], achievateNum);
                else
                {
                    // Past the last threshold the bar runs from markPos[3] up to a full fill at
                    // 720 points.
                    TweenValue(float.Parse(numsStr[3]), 720, markPos[3], 1, achievateNum);

                    // The "hasNewAcheiveRole" flag lets the NewRoleUI pop-up for item 1002 appear
                    // once, while the item itself is added whenever its count is below 1.
                    if (UPlayerUtils.GetInt("hasNewAcheiveRole", 0) == 0)
                    {
                        NewRoleUI.Show(1002, -7000);
                        UPlayerUtils.Save("hasNewAcheiveRole", 1);
                    }

                    if (DataManager.getCount(1002) < 1)
                    {
                        DataManager.addCount(1002, 1);
                    }
                }

            }
        }
    }

    /// <summary>
    /// InverseLerp clamps, so points outside minP..maxP pin the fill to minV or maxV. Any running
    /// fill tween is killed before a new 0.5 s tween so repeated Init calls don't overlap, and an
    /// unchanged fill starts no tween.
    /// </summary>
    void TweenValue(float minP, float maxP, float minV, float maxV, float value)
    {
        var fill = Mathf.InverseLerp(minP, maxP, value);
        fill = Mathf.Lerp(minV, maxV, fill);
        print("num:" + fill);
        if (achiveImg.fillAmount != fill)
        {
            achiveImg.DOKill();
            achiveImg.DOFillAmount(fill, 0.5f);
        }
    }

    public void OnClose()
    {
        var popUi = this.GetComponent<Popup>();
        if (popUi) popUi.Close(false);
    }

    public void OnCloseImme()
    {
        var popUi = this.GetComponent<Popup>();
        if (popUi) popUi.Close(true);
    }

    public void OnClickDailyTask()
    {
        // The task panel is opened first, then this panel closes at once.
        TaskPanelUI.Show(false);
        OnCloseImme();
    }

    //测试累计成就点
    [ContextMenu("增加成就点")]
    public void TestAddPoint()
    {
        // Adds the inspector amount in test and rebuilds with the short end-of-frame wait.
        DataManager.addCount((int)ItemIDCustom.成就点, test);
        StartCoroutine("Init", false);
    }
}
