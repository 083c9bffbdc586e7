/*
 * Drives the bottom buttons of the result screen. Each time the panel is enabled it refreshes the
 * notice state of both buttons and re-arms a shared one-shot click guard. The start, building and
 * role-select handlers each return early once any of them has set that guard, so only the first
 * click per showing takes effect. Starting a game resets two saved progress values, copies the
 * pickup count and run score into GameData, loads the level scene and hides the result panel.
 */
using UnityEngine;
using Data;
public class ResulrBottomBtn : MonoBehaviour
{
    /// <summary>
    /// Only assigned in Start, which Unity calls after the first OnEnable, so it is null until
    /// then.
    /// </summary>
    public static ResulrBottomBtn Instance;
    public ButtonEffectShow[] btnEffShows;
    public DG.Tweening.DOTweenAnimation hammerTween;

    private void OnEnable()
    {
        RefreshPot();
        // Re-arming the guard here lets the buttons respond again every time the panel is shown.
        isClick = false;
        ShowCommentView();
    }

    void Start()
    {
        Instance=this;
    }

    public void RefreshPot()
    {
        // Callback receives whether the first button has something to notice: the hammer tween
        // plays when it does, otherwise it is restarted then paused so it rests on its first frame.
        btnEffShows[0].RefreshFitPot((hasNotice) =>
        {
            if (hasNotice)
            {
                hammerTween.DOPlay();
            }
            else
            {
                hammerTween.DORestart();
                hammerTween.DOPause();
                
            }
        });
        btnEffShows[1].RefreshRolePot();
    }

    bool isClick = false;
    public void OnStartGame()
    {
        // Shared with the other two handlers: whichever is clicked first blocks the rest.
        if (isClick) return;
        isClick = true;
        UPlayerUtils.Save("KaiJiaCurStar",0);
        UPlayerUtils.Save("KaiJiaResurrection", 0);
        LTUIInterface.instance.GoToLevelModelScene();
        // GameData values are set after the scene request; both read state left by the finished
        // run.
        GameData.curGamePickCoin = UGameDataManager.getVali(GameData.PickUp_Id);
        
        GameData.curGamePickScore = (int)DynamicData.RunScore;
        
        USingletonMono<UPanelManager>.Instance.HidePanel("UIGameResult", false);

    }

    public void OnClickBuilding()
    {
        if (isClick) return;
        
        isClick = true;
        UPlayerUtils.Save("IsNeedPlayBgm", 1);
     
        // Same call as the role-select handler except the first argument, 1 here and 2 there.
        ModelLevelUIController.ModelLevelImpl.OnGameOver(1,2);
    }

    /// <summary>
    /// 成就面板按钮-----点击角色选择按钮
    /// </summary>
    public void OnClickRoleSelect()
    {
        if (isClick) return;
        isClick = true;
     
        UPlayerUtils.Save("IsNeedPlayBgm", 1);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(2, 2);

    }


    void ShowCommentView()
    {
        
    }

    /// <summary>
    /// 好评按钮个数
    /// </summary>
    int GPCommentCount
    {
        // Persisted through UPlayerUtils and read as 0 when nothing has been saved.
        get { return UPlayerUtils.GetInt("GPCommentCount", 0); }
        set { UPlayerUtils.Save("GPCommentCount", value); }
    }
}
