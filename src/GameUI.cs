/*
 * A game HUD panel opened through the panel manager by its static name. It switches between
 * on-foot and mounted layouts, each with its own health slider. It also animates a star-earned
 * sign into the star row, flashes a kill-streak sign and toggles the role, pet and mount skill
 * buttons. The star animation and RefeshKLevelStar share starLevelNum as the count of lit stars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GameUI : UPanelBase<GameUI>
{
    /// <summary>
    /// Panel name that Show passes to UPanelManager.OpenPanel.
    /// </summary>
    public static string c_name = "GameUI";

    #region 基础属性

    [DortanorInspectorLabel("血条Icon")]
    public Image hpIcon;
    #endregion

    #region 数据配置
    [DortanorInspectorLabel("人物属性")]
    UDataRole roleData;
    [DortanorInspectorLabel("宠物属性")]
    UDataPetConfig petData;
    [DortanorInspectorLabel("坐骑属性")]
    UDataMountConfig mountData;
    #endregion

    #region 普通模式UI相关
    [DortanorInspectorLabel("普通状态Obj")]
    public GameObject normalUIObj;
    [DortanorInspectorLabel("坐骑状态Obj")]
    public GameObject mountUIObj;
    [DortanorInspectorLabel("人物血条Slider")]
    public Slider roleHpSlider;
    [DortanorInspectorLabel("坐骑血条Slider")]
    public Slider mountHpSlider;
    [DortanorInspectorLabel("当前人物血量")]
    float curRoleHp;
    [DortanorInspectorLabel("当前坐骑血量")]
    float curMountHp;
    [DortanorInspectorLabel("阶段星级完成Obj")]
    public GameObject levelTargetStarShowObj;
    [DortanorInspectorLabel("连杀标志Obj")]
    public GameObject continueKillSignObj;
    [DortanorInspectorLabel("连杀显示Obj")]
    public GameObject continueKillShowObj;
    [DortanorInspectorLabel("连杀数量文本")]
    public Text continueKillCounttext;
    #endregion
    #region 准备界面显示相关
    [DortanorInspectorLabel("false：普通状态，true：坐骑状态")]
    bool isDriverState = false;

    [DortanorInspectorLabel("星级完成显示Obj")]
    public GameObject targetStarShowObj;
    [DortanorInspectorLabel("星星列表")]
    public List<GameObject> starObjLst;
    [DortanorInspectorLabel("关卡完成阶数")]
    private int starLevelNum;

    #endregion

    #region 技能相关
    [DortanorInspectorLabel("人物技能按钮Obj")]
    public GameObject roleSkillBtnObj;
    [DortanorInspectorLabel("宠物技能按钮Obj")]
    public GameObject petSkillBtnObj;
    [DortanorInspectorLabel("坐骑技能按钮Obj")]
    public GameObject mountSkillBtnObj;

    [DortanorInspectorLabel("人物技能遮罩")]
    public Image roleSkillCoverImg;
    [DortanorInspectorLabel("宠物技能遮罩")]
    public Image petSkillCoverImg;
    [DortanorInspectorLabel("坐骑技能遮罩")]
    public Image mountSkillCoverImg;


    #endregion
    /// <summary>
    /// 界面显示方法
    /// </summary>
    public static void Show()
    {
        // Opening goes through the manager singleton by name rather than through an instance of
        // this class.
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, null, true);
    }

   

    public void InitCommonData()
    {
    }

    public void ShowMountState()
    {
        normalUIObj.SetActive(false);
        mountUIObj.SetActive(true);
        // Switching to the mount layout also resets the mount slider to full.
        InitHpSlider(true);
    }


    /// <summary>
    /// 初始化血条
    /// </summary>
    public void InitHpSlider(bool isDriverSlider=false)
    {
        // Exactly one slider is shown, and it is set to 1, a full bar.
        if (isDriverSlider)
        {
            roleHpSlider.gameObject.SetActive(false);
            mountHpSlider.gameObject.SetActive(true);
            mountHpSlider.value = 1;

        }
        else
        {
            roleHpSlider.gameObject.SetActive(true);
            mountHpSlider.gameObject.SetActive(false);
            roleHpSlider.value = 1;
        }
    }

    /// <summary>
    /// 刷新人物血量
    /// </summary>
    /// <param name="_curRoleHp"></param>
    public void RefeshRoleHpSlider(float _curRoleHp)
    {
        // Only stores the value; the role slider itself is not changed here.
        curRoleHp = _curRoleHp;
    }
    /// <summary>
    /// 刷新坐骑血量
    /// </summary>
    public void RefeshMountHpSlider(float _curMountHp)
    {
        curMountHp = _curMountHp;
        // The slider value is the health fraction: 30 of a mount's 120 health gives 0.25.
        mountHpSlider.value = curMountHp / mountData.hp;
    }


    /// <summary>
    /// 打开或隐藏目标星显示区
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowStarShowObj(bool isShow = true)
    {
        targetStarShowObj.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 显示星级完成标志
    /// </summary>
    public void ShowStarCompleteSign()
    {
        levelTargetStarShowObj.gameObject.SetActive(true);
        // The local position is captured before the coroutine moves the sign, so it can be put
        // back afterwards.
        StartCoroutine(HideStarCompleteSign(levelTargetStarShowObj.transform.localPosition));
    }

    IEnumerator HideStarCompleteSign(Vector3 startPos)
    {
        yield return new WaitForSeconds(2f);
        // After 2 s the sign flies to the star at index starLevelNum while shrinking over 1 s.
        // That is the first star RefeshKLevelStar leaves hidden, so starLevelNum must be below the
        // list size.
        levelTargetStarShowObj.transform.DOMove(starObjLst[starLevelNum].transform.position, 1f);
        levelTargetStarShowObj.transform.DOScale(Vector3.zero, 1f);
        yield return new WaitForSeconds(1f);
        // Position, visibility and scale are restored so the sign can be replayed, and then the
        // star row is redrawn.
        levelTargetStarShowObj.transform.localPosition = startPos;
        levelTargetStarShowObj.SetActive(false);
        levelTargetStarShowObj.transform.localScale = Vector3.one;
        RefeshKLevelStar();
    }
    /// <summary>
    /// 刷新星数数量
    /// </summary>
    public void RefeshKLevelStar()
    {
        // Stars below starLevelNum are shown and the rest hidden, so with starLevelNum 0 every
        // star is hidden.
        for (int i = 0; i < starLevelNum; i++)
        {
            starObjLst[i].SetActive(true);
        }

        for (int i = starLevelNum; i < starObjLst.Count; i++)
        {
            starObjLst[i].SetActive(false);
        }
    }

    /// <summary>
    /// 显示连续杀人标志
    /// </summary>
    public void ShowContinueKillSignObj()
    {
        continueKillSignObj.SetActive(true);
        // The sign shows for 1.3 s and shrinks over 0.3 s, then hides with its scale restored for
        // the next use. Each call runs its own coroutine.
        StartCoroutine(HideContinueKillSignObj());

    }
    IEnumerator HideContinueKillSignObj()
    {

        yield return new WaitForSeconds(1.3f);
        continueKillSignObj.transform.DOScale(Vector3.zero, 0.3f);
        yield return new WaitForSeconds(0.3f);
        continueKillSignObj.SetActive(false);
        continueKillSignObj.transform.localScale = Vector3.one;


    }

    /// <summary>
    /// 显示或隐藏连续杀人区域
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowContinueKillArea(bool isShow = true)
    {
        continueKillShowObj.SetActive(isShow);
        // The count text is set to 1 whether the area is being shown or hidden.
        RefeshContinueKillNum();
    }
    /// <summary>
    /// 刷新连杀数
    /// </summary>
    public void RefeshContinueKillNum()
    {
        continueKillCounttext.text = "1";
    }
    #region 技能相关

    /// <summary>
    /// 刷新技能按钮状态（启用/禁用）
    /// </summary>
    public void RefeshSkillBtnState()
    {

    }



    /// <summary>
    /// 显示人物技能按钮
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowRoleSkillBtn(bool isShow)
    {
        // Each skill button is toggled independently of the others.
        roleSkillBtnObj.SetActive(isShow);
    }
    /// <summary>
    /// 显示宠物技能按钮
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowPetSkillBtn(bool isShow)
    {
        petSkillBtnObj.SetActive(isShow);
    }
    /// <summary>
    /// 显示坐骑技能按钮
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowMountSkillBtn(bool isShow)
    {
        mountSkillBtnObj.SetActive(isShow);
    }

    /// <summary>
    /// 更新技能遮罩
    /// </summary>
    public void UpdateSkillCover()
    {

    }


    /// <summary>
    /// 点击人物技能按钮
    /// </summary>
    public void OnRoleSkillBtnClick()
    {

    }
    /// <summary>
    /// 点击宠物技能按钮
    /// </summary>
    public void OnPetSkillBtnClick()
    {

    }
    /// <summary>
    /// 点击坐骑技能按钮
    /// </summary>
    public void OnMountSkillBtnClick()
    {

    }
    #endregion
}
