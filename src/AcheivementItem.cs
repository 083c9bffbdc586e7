/*
 * Fills one achievement row from a UDataAchievementConfig and pays out its reward when clicked.
 * Init picks the finished or unfinished layout by comparing the level from DataManagerAchivement
 * with its max level. It then writes the texts, icons and slider fill from the same source, and
 * starts or pauses a pulse tween depending on whether the current tier can be claimed.
 * OnClickReward credits the item reward and achievement points through DataManager, raises the
 * level, and asks AchivementUI to run its Init coroutine again so the whole list is rebuilt.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class AcheivementItem : MonoBehaviour
{
    public Text targetText;
    public Text progressText;
    public Text acheviementPointTxt;
    public Text rewardText;
    public Image rewardIcon;
    public Image targetIcon;
    public Slider slider;
    public GameObject finishGameObj;
    public GameObject unFinishedObj;
    public GameObject btn;

    public GameObject particlePref;
    public DOTweenAnimation tweenAnim;

    private UDataAchievementConfig m_data;

    public void Init(UDataAchievementConfig data)
    {
        m_data = data;

        // Only a level past the max level shows the finished layout and hides the claim button; a
        // level equal to the max still counts as unfinished.
        if (DataManagerAchivement.GetLevel(data) > DataManagerAchivement.MaxLevel(data))
        {
            slider.value = 1;
            unFinishedObj.SetActive(false);
            finishGameObj.SetActive(true);
            btn.SetActive(false);
        }
        else
        {
            unFinishedObj.SetActive(true);
            finishGameObj.SetActive(false);
            btn.SetActive(true);
        }

        targetText.text = DataManagerAchivement.GetTargetDesc(data);
        progressText.text = TransNum(DataManagerAchivement.GetProgress(data)) + "/" + TransNum(DataManagerAchivement.GetTargetNumByLv(data));
        acheviementPointTxt.text = "+" + DataManagerAchivement.GetAchivPointByLv(data).ToString();
        rewardText.text = DataManagerAchivement.GetRewardNumByLv(data).ToString();
        ImageUtil.SetSprite(targetIcon, data.icon);
        ImageUtil.SetSprite(rewardIcon, DataManagerItem.getDataByID(DataManagerAchivement.GetRewardIdByLv(data)).icon);

        // Integer progress is cast to float before dividing so the fill is fractional, e.g. 250 of
        // a 1000 target gives 0.25.
        slider.value = (float)DataManagerAchivement.GetProgress(data) / DataManagerAchivement.GetTargetNumByLv(data);


        // The pulse plays only when the current tier is complete and the level is not past the
        // max; in every other case it is paused, so finished or unreachable rows stay still.
        if(DataManagerAchivement.IsFinishByLv(data) && DataManagerAchivement.GetLevel(data) <= DataManagerAchivement.MaxLevel(data))
        {
            tweenAnim.DORestart();
        }
        else
        {
            tweenAnim.DOPause();
        }

    }

    /// <summary>
    /// Shortens counts for the progress label. Values above 1000 show thousands with one decimal
    /// (1500 gives "1.5k"). From 100000 they show whole thousands (250000 gives "250k"), and from
    /// 1000000 whole millions (3000000 gives "3M"). Exactly 1000 and below stay as plain digits
    /// because the first thousands test is strict.
    /// </summary>
    private string TransNum(int num)
    {
        string result = num.ToString();
        if (num >= 1000000)
        {
            result = ((float)num / 1000000).ToString("####");
            result += "M";
        }
        else if (num >= 100000)
        {
            result = ((float)num / 1000).ToString("####");
            result += "k";
        }
        else if (num > 1000)
        {
            result = ((float)num / 1000).ToString("F1");
            result += "k";
        }
        else
        {

        }
        return result;
    }

    /// <summary>
    /// 点击领取奖励
    /// </summary>
    public void OnClickReward()
    {
        // The claim is gated on the current tier being complete; otherwise only a tip is shown and
        // nothing is granted.
        if (!DataManagerAchivement.IsFinishByLv(m_data))
        {
            USingletonMono<UPanelManager>.Instance.ShowTips("Achievement has not been reached!");
        }
        else
        {
            // Id and amount are read before addLevel, so the tip and the particle use the values
            // of the tier being claimed.
            var rewardNum = DataManagerAchivement.GetRewardNumByLv(m_data);
            var rewardId = DataManagerAchivement.GetRewardIdByLv(m_data);

            DataManager.addCount(DataManagerAchivement.GetRewardIdByLv(m_data), DataManagerAchivement.GetRewardNumByLv(m_data));
            // Achievement points are added to the count of ItemIDCustom.成就点, which AchivementUI
            // reads to fill its point bar.
            DataManager.addCount((int)ItemIDCustom.成就点, DataManagerAchivement.GetAchivPointByLv(m_data));
			print("成就点："+DataManager.getCount((int)ItemIDCustom.成就点));
            USingletonMono<UPanelManager>.Instance.ShowTips("Congradulations! You got " + rewardNum + " " + DataManagerItem.getDataByID(rewardId).name + "s");
            
            // The particle goes under the panel's transform rather than this row, which the
            // refresh below rebuilds.
            ParticlePlayer.PlayParticle(rewardId,AchivementUI.Instance.transform);

            // The level is raised only after all grants, so the refresh started next reads the new
            // tier.
            DataManager.addLevel(m_data);

            //刷新
            AchivementUI.Instance.StartCoroutine("Init", false);
        }
    }

    /// <summary>
    /// Spawns particlePref at the point text's position and moves it to the handle of the panel's
    /// point slider over 0.5 s. On completion it destroys the particle and reruns the panel's Init.
    /// </summary>
    void PlayParticle(TweenCallback callBack)
    {
        var particle = Instantiate(particlePref, AchivementUI.Instance.transform);
        particle.transform.localPosition = acheviementPointTxt.transform.position;

        var target = AchivementUI.Instance.pointSlider.handleRect.position;

        particle.transform.DOMove(target, 0.5f).OnComplete(delegate {
            Destroy(particle);
            AchivementUI.Instance.Init();
        });
    }

    void AnimCallback()
    {
        
    }
}
