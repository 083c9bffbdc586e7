/*
 * One chest on the achievement-point bar, created by AchivementUI for threshold index m_index.
 * Init shows the threshold from TargetNum and picks one of three states. The chest is opened if
 * DataManagerAchivement reports tier index + 1 as claimed. It is claimable, with its button on, if
 * the count of item 100 reaches that tier's target. Otherwise it is greyed and disabled. The chest
 * whose index equals MaxLevel is hidden and shows a role model instead. OnClickReward marks the
 * tier claimed, sets the level and opens RewardConfirmUI, whose callback reruns AchivementUI.Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

///成就宝箱物体
public class PointItem : MonoBehaviour
{
    public Text targetNum;
    public GameObject openPara;//打开的宝箱
    public GameObject closePara;//关闭的宝箱
	public GameObject roleModel;//角色模型

    public GameObject up;//点击前宝箱上面的红色叹号

    public ButtonShakeCmpt shakeAnim;

    public DOTweenAnimation tweenAnim;

    public GameObject particle;

    public Material greyMat;

    UDataAchievementConfig m_data;
    int m_index;
    bool canRecieve = false;//宝箱是否可领取
    public void Init(UDataAchievementConfig data, int index)
    {
        m_data = data;
        m_index = index;

        string[] numsStr = data.TargetNum.Split(',');
    
        // The index is within range because AchivementUI creates one chest per entry of the same
        // split.
        targetNum.text = numsStr[index];

        print("level:index  " + DataManagerAchivement.GetLevel(data) + ":" + index);
        //成就已领取的宝箱
        if (DataManagerAchivement.RewardIsGotByLv(index + 1))
        {
            openPara.SetActive(true);
            closePara.SetActive(false);
        }
        else if (DataManager.getCount(100) >= DataManagerAchivement.GetTargetNumByLv(data, index))
        {

            //成就可领取的宝箱
            canRecieve = true;

            //将宝箱设为可领取状态
            openPara.SetActive(false);
            closePara.SetActive(true);
            // A null material drops greyMat so the chest renders normally.
            closePara.GetComponent<Image>().material = null;
            closePara.GetComponent<Button>().enabled = true;
            if (particle) particle.SetActive(true);
            if (shakeAnim) shakeAnim.enabled = true;
        }
        else {
            //成就无法领取
            canRecieve = false;
            if (particle) particle.SetActive(false);
            if (shakeAnim) shakeAnim.enabled = false;
            if (tweenAnim) tweenAnim.DOPause();
            //宝箱设为灰度状态
            openPara.SetActive(false);
            closePara.SetActive(true);
            closePara.GetComponent<Button>().enabled = false;
            closePara.GetComponent<Image>().material = greyMat;
        }

        // Runs after the state branches, so for the chest at MaxLevel it overrides whatever they
        // set.
        if (index == DataManagerAchivement.MaxLevel(data))
        {
            //宝箱设为成就完全达成状态（当前状态）
            openPara.SetActive(false);
            closePara.SetActive(false);
            up.SetActive(false);
       
            //角色显示
            GameObject ins = Instantiate(roleModel, transform);
            // Position and scale come from the panel's rolePos, so the panel's Instance must exist
            // before Init.
            ins.transform.localPosition = AchivementUI.Instance.rolePos.pos;//坐标
            ins.transform.localScale = Vector3.one * AchivementUI.Instance.rolePos.size;//缩放

        }

    }

    public void OnClickReward()
    {
        // The claim flag and level are written before the confirm panel opens, so the refresh in
        // its callback sees this chest as opened.
        DataManagerAchivement.SetRewardGotByLv(m_index + 1);

        DataManager.setLevel(m_data, m_index + 1);

        // canRecieve from the last Init is passed on with the reward.
        RewardConfirmUI.Show(DataManagerAchivement.GetReward(m_data), canRecieve, new Action(delegate {
            AchivementUI.Instance.StartCoroutine("Init", false);
        }),"","Congratulations");
    }

    public void CantOpen()
    {
        USingletonMono<UPanelManager>.Instance.ShowTips("Cann't open yet!");
    }
}
