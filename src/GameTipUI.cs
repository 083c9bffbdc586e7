/*
 * Shows the level's goal and task-item progress, a row of earned stars, and a kill-streak counter
 * that hides itself after a quiet spell. Show loads the level record that SetTaskItemCount later
 * reads, so Show must run first. taskItemCount and starNum are static and are reset in Awake;
 * taskItemCount is also reset on each enable. The star count is written to saved player data
 * whenever it changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GameTipUI : MonoBehaviour
{


    [DortanorInspectorLabel("阶段星级完成Obj")]
    public GameObject levelTargetStarShowObj;
    [DortanorInspectorLabel("连杀标志Obj")]
    public GameObject continueKillSignObj;
    [DortanorInspectorLabel("连杀显示Obj")]
    public GameObject continueKillShowObj;
    [DortanorInspectorLabel("连杀数量文本")]
    public Text continueKillCounttext;


    [DortanorInspectorLabel("星级完成显示Obj")]
    public GameObject targetStarShowObj;
    [DortanorInspectorLabel("星星列表")]
    public List<GameObject> starObjLst;
    [DortanorInspectorLabel("关卡完成阶数")]
    private int starLevelNum;
    /// <summary>
    /// True while the streak area is visible and Update is timing it out; LasrContinueKillTime
    /// holds the time of the latest kill.
    /// </summary>
    bool isNeedRefeshContinue = false;
    public float continuKillLimitTime = 5f;
    float LasrContinueKillTime;
    public static int taskItemCount=0;
    public static int starNum = 0;

    public Text targetText;
    public UDataLevelConfig levelData;
    public Text curTaskItemCountText;
    public Image targetImg;


    private void OnEnable()
    {
        taskItemCount = 0;
    }



    //===================================界面显示相关==============================

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        // Level ids are offset from the table start: saved level 3 with a start id of 1000 loads
        // record 1002.
        levelData = DataManagerLevel.getDataByID(UGameDataManager.getVali(GameData.GameLevel_Id)-1 
            + DataManagerLevel.getIDStart());
        curTaskItemCountText.text = taskItemCount.ToString() + "/" 
            + DataManagerLevel.getNumberGameFinish(levelData).ToString();
       
        ShowStarCompleteSign();
        // Levels of type 18 show the target text in place of the count, along with a fixed sprite.
        if (levelData.levelType == 18)
        {
            curTaskItemCountText.text = levelData.target;
            ImageUtil.SetSprite(targetImg, "enermy_end");
        }
        else {
            ImageUtil.SetSprite(targetImg, levelData.iconSpriteName);
        }
    }



    private void Awake()
    {
        taskItemCount = 0;
        starNum = 0;
        // The saved star count is reset to zero when this component wakes.
        UPlayerUtils.Save("KaiJiaCurStar",0);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开或隐藏目标星显示区
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowStarShowObj(bool isShow = true)
    {
        targetStarShowObj.gameObject.SetActive(isShow);
        levelTargetStarShowObj.SetActive(false);
        continueKillSignObj.SetActive(false);
    }



    /// <summary>
    /// 显示关卡目标文本
    /// </summary>
    public void ShowStarCompleteSign()
    {
        targetText.text = levelData.target;
    }

    /// <summary>
    /// 刷新星数数量
    /// </summary>
    public void RefeshKLevelStar(int _starNum)
    {
        starLevelNum = _starNum;
        starNum = _starNum;
        // The first _starNum objects are shown and the rest hidden, so 2 with three stars gives
        // on, on, off. A value above the list size would index past its end.
        for (int i = 0; i < starLevelNum; i++)
        {
            starObjLst[i].SetActive(true);
        }

        for (int i = starLevelNum; i < starObjLst.Count; i++)
        {
            starObjLst[i].SetActive(false);
        }
        UPlayerUtils.Save("KaiJiaCurStar", starNum);
    }

    /// <summary>
    /// 显示星级目标
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowLevelStar(bool isShow)
    {
        targetStarShowObj.gameObject.SetActive(isShow);
    }


    public void SetTaskItemCount(int _taskItemCount)
    {
        taskItemCount = _taskItemCount;
        // The count is stored for every level, but type 18 leaves its goal text untouched.
        if (levelData.levelType == 18)
        {
        }
        else
            curTaskItemCountText.text = taskItemCount.ToString() + "/"
                + DataManagerLevel.getNumberGameFinish(levelData).ToString();
    }

    /// <summary>
    /// 显示连续杀人标志
    /// </summary>
    public void ShowContinueKillSignObj()
    {
        continueKillSignObj.SetActive(true);
        // Each call starts its own hide coroutine, so overlapping calls each run their own timer.
        StartCoroutine(HideContinueKillSignObj());

    }
    IEnumerator HideContinueKillSignObj()
    {

        // The sign stays for 1.3 s and shrinks to nothing over 0.3 s. It is then hidden and its
        // scale restored, so the next show starts at full size.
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
    }
    /// <summary>
    /// 刷新连杀数
    /// </summary>
    /// <param name="killNum"></param>
    public void RefeshContinueKillNum(int killNum)
    {
        // The area is switched on only when a streak starts, and every call restarts the timeout.
        if (!isNeedRefeshContinue)
        {
            isNeedRefeshContinue = true;
            continueKillShowObj.SetActive(true);
        }
        LasrContinueKillTime = Time.time;
        continueKillCounttext.text = killNum.ToString();
    }





    private void Update()
    {
        if (isNeedRefeshContinue)
        {
            // With the default 5 s limit, a kill at time 10 keeps the area up until the first
            // frame after time 15.
            if (Time.time - LasrContinueKillTime > continuKillLimitTime)
            {
                continueKillShowObj.SetActive(false);
                isNeedRefeshContinue = false;
            }
        }
    }


}
