/*
 * Evolve page for life growth. On Show it starts the model idle, then InitUI reads the fitness
 * level for ID 301 and that level's HP data. It also hides RoleUI's task button once every task is
 * finished.
 */
using Data;
using DG.Tweening;
using Howin;
using UnityEngine;
using UnityEngine.UI;

public class EvolveMainUI : EvolveBaseUI
{
    public Slider hpSlider;
    public Text hpText;

    private int curLevel; //玩家健身次数
    private UDataFitLevelConfig curLevelData;
    public GameObject taskPanel;
    public static GameObject taskBtn;

    #region 生命成长

    public override void Show(int roleId, UIPlayerModelController _modelAni)
    {
        base.Show(roleId, _modelAni);
        modelAnim.PlayIdle();
    }

    public override void InitUI()
    {
        curLevel = DataManagerFitness.GetFitnessLevel(301);
        curLevelData = DataManagerFitness.GetHPDataByLvel(curLevel);

        CheckTestBtn();
    }

    public void CheckTestBtn()
    {
        // Hides the button only when the finished count equals TaskNum exactly; nothing here shows
        // it again.
        if (DataManagerTask.GetFinishedTaskCount() == DataManagerTask.TaskNum)
        {
            RoleUI.Instance.taskBtn.SetActive(false);
        }
    }

    #endregion
}
