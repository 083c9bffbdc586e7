/*
 * Drives the menu character model. It plays named Animator states on request, runs a looping sport
 * animation, and reacts to animation events routed from UIPlayerAniListener. AutoFit records the
 * role id used for sounds. When no Animator is assigned, AutoFit finds one and registers
 * OnAniEvent as the listener's callback. Events are handled only while playEvent is true and lead
 * to sounds, a temporary screen-shake object, scythe visibility, or calls into RoleUI.
 */
using System.Collections.Generic;
using UnityEngine;
using Data;
using System;
using Howin;

/*
 *  首页人物动画播放
 * */
public class UIPlayerModelController : MonoBehaviour
{
    /// <summary>
    /// Cap applied to fitness levels of 6 or more in SetFitnessActive.
    /// </summary>
    const int fitnessMaxLevel = 5;

	public Animator animator;
    public GameObject feibiao;
    public GameObject liandao;
	public bool playEvent;
    public string feibiaoPath1 = "Bone_feibiao xiake/Mod_feibiao_xiake";
    public string feibiaoPath2 = "Bone009/Bone008/Mod feibiao";
    public string liandaoPath = "Mod_sishentuziliandao";
    /// <summary>
    /// -1 means no sport is running; PlaySportOver skips hiding the item in that case.
    /// </summary>
    int curFitnessId = -1;
    List<UDataFitnessConfig> fitnessList;
    GameObject screenCrash;
    int modelId=0;

    void Start()
    {
        fitnessList = DataManagerFitness.FitnessList;
    }

    public void SetTrans(Vector3 vec,Vector3 rotate)
    {
        transform.localPosition = vec;
        transform.localEulerAngles = rotate;
    }

    /// <summary>
    /// 更新具体游戏中有可能出现的飞镖和镰刀
    /// </summary>
    /// <param name="_itemid"></param>
    public void AutoFit(int _itemid)
    {
        modelId = _itemid;
        
        UDataRole roleData = DataManagerRole.getDataByID(modelId);
        if(!animator)
        {
            animator = GetComponentInChildren<Animator>();
            // Only this branch registers OnAniEvent, so an Animator assigned in the Inspector gets
            // no callback here. It throws if the Animator's object lacks UIPlayerAniListener.
            animator.gameObject.GetComponent<UIPlayerAniListener>().SetListerHandle(OnAniEvent);
        }
		Transform t;

        //冷面小子
		if (roleData.id==1000)
        {
            if(!feibiao)
            {
                t = animator.transform.Find(feibiaoPath1);
                if (t)
                {
                    feibiao = t.gameObject;
                }
            }
        }
        else
        {
            //四神图罩和硕博应广泛专用飞镖
            if(!feibiao)
            {
                t = animator.transform.Find(feibiaoPath2);
                if (t)
                {
                    feibiao = t.gameObject;
                }
            }

            //镰刀
            if(!liandao)
            {
                t = animator.transform.Find(liandaoPath);
                if (t)
                {
                    liandao = t.gameObject;
                }
            }
        }
    }

	void OnAniEvent(int id)
	{
        // All events, including scythe toggles, are ignored unless playEvent is set.
        if (!playEvent)
            return;
	    switch ((UIAniEventId) id)
	    {
            case UIAniEventId.隐藏:
                break;
            case UIAniEventId.screenCrash:
                ShowScreenCrash();
                break;
            case UIAniEventId.起身:
                    PlayWalk();
                    break;
            case UIAniEventId.普通待机声音:
                    PlayIdleSound();
                    break;
            //进入动画
            case UIAniEventId.进入动画:
                OnRoleEnterComplete();
                break;
            case UIAniEventId.特殊待机1:
            case UIAniEventId.特殊待机2:
            case UIAniEventId.特殊待机3:
                // Undoes the listener's +100 offset to get the special idle number.
                PlaySpecialIdleSound(id-100);
                break;
            //开场动画结束
            case UIAniEventId.开场动画结束:
                // Both the opening-start and opening-end events end in
                // RoleUI.Instance.OpenAniOver.
                RoleUI.Instance.OpenAniOver();
                break;
            //开场动画开始
            case UIAniEventId.开场动画开始:
                OnRoleShowStart();
                break;
            //隐藏镰刀
            case UIAniEventId.隐藏镰刀:
                SetSycthe(false);
                break;
            //显示镰刀
            case UIAniEventId.显示镰刀:
                SetSycthe(true);
                break;
        }
	}

    void SetSycthe(bool active)
    {
        if (liandao) liandao.SetActive(active);
    }

    //出场动画开始
    void OnRoleShowStart()
    {
        RoleUI.Instance.OpenAniOver();
    }

    //人物展示动画结束
    void OnRoleShowEnd()
    {
        // Hides a fixed set of panels by name, including the main, role and shop panels.
        USingletonMono<UPanelManager>.Instance.HidePanel("ModelShow");
        USingletonMono<UPanelManager>.Instance.HidePanel(RoleUI.c_name);
        USingletonMono<UPanelManager>.Instance.HidePanel(RoleSelectUI.c_name);
        USingletonMono<UPanelManager>.Instance.HidePanel(ShopUI.c_name);
        USingletonMono<UPanelManager>.Instance.HidePanel(FitnessUpgradeUI.c_name);
        USingletonMono<UPanelManager>.Instance.HidePanel(TaskPanelUI.c_name);
        USingletonMono<UPanelManager>.Instance.HidePanel(MainUI.c_name);
        USingletonMono<UPanelManager>.Instance.HidePanel("ConfirmUI");
    }

    void OnRoleEnterComplete()
    {
        RoleUI.Instance.loveArea.SetActive(true);
    }

    void PlayIdleSound()
    {
        // Range(0, 5) yields 0 to 4 and only 0 or 1 continues, a 2-in-5 chance, and never before
        // the guide is over. Range(1, 4) picks clip 1, 2 or 3.
        if (UnityEngine.Random.Range(0, 5) > 1 || DataManagerSpeak.IsGuideOver == false)
            return;
        PlaySound(modelId, "idleSound", UnityEngine.Random.Range(1,4));
    }

    void PlaySpecialIdleSound(int id)
    {
        if (UnityEngine.Random.Range(0, 5) > 1 || DataManagerSpeak.IsGuideOver == false)
            return;
        PlaySound(modelId, "specIdleSound", id);
    }

    //播放某个声音
    void PlaySound(int id,string sound,int order=1)
    {
        UIRoleSoundManager.Instance.PlaySound(id, sound, order);
    }

    //屏幕震动
    void ShowScreenCrash()
    {
        // Created once from Resources, parented beside the model, and reused on later shakes.
        if(screenCrash==null)
        {
            screenCrash = Instantiate(Resources.Load ("UIPrefabs/ScreenCrash") as GameObject);
            screenCrash.transform.SetParent(transform.parent);
            screenCrash.transform.localPosition = new Vector3(-49.5f, 576.5f, -467f);
            screenCrash.transform.localScale = new Vector3(52115.84f, 52115.88f ,52115.88f);
        }
        screenCrash.SetActive(true);
        // Each call schedules its own hide two seconds later.
        Invoke("HideScreenCrash", 2f);
    }

    void HideScreenCrash()
    {
        screenCrash.SetActive(false);
    }


    #region normal  animation

    //通过button点击按照某个动作播放
    public void PlayAnim(string anim)
    {
        if (animator)
        {
            // Layer 0 at normalized time 0, so the state restarts from its first frame even if it
            // is already playing.
            animator.Play(anim, 0, 0);
        }
        else
        {
            HowinLog.Error("不应该啊，没有找到Animator组件");
        }
    }

    /// <summary>
    /// Gets the curr animation length.
    /// </summary>
    /// <value>The curr animation length.</value>
    public float GetCurrAnimLength()
    {
        // A zero-length update applies a pending Play, so the state info describes the newly
        // requested state.
        animator.Update(0.0f);
        return animator.GetCurrentAnimatorStateInfo(0).length;
    }

    public void PlayIdle()
    {
		animator.Play("待机",0,0);
    }


	public void PlaySlide(bool fromRight)
	{
        if(fromRight)
        {
            animator.Play("huadong1", 0, 0);
        }
        else
        {
            animator.Play("huadong", 0, 0);
        }

    }
    #endregion

    #region sport
    [ContextMenu("播放运动")]
    public void TestSport()
    {
        PlaySport(1);
    }

    public void PlaySport(int id)
    {
        // Order matters: all fitness items are hidden before the current one is shown, then the
        // trigger and SportId (the config's type) start the sport animation.
        curFitnessId = id;
        OnlyShowRole();
        SetFitnessActive(curFitnessId, true);
        int type = DataManagerFitness.GetDataById(id).type;
        animator.SetTrigger("PlaySport");
        animator.SetInteger("SportId", type);
        SportLoop();
    }

    void SportLoop()
    {
        // Re-rolls SportRandomId to 1 or 2 every three seconds until PlaySportOver cancels the
        // Invoke.
        animator.SetInteger("SportRandomId", UnityEngine.Random.Range(1, 3));
        Invoke("SportLoop", 3f);
    }

    public void PlaySportOver()
    {
        CancelInvoke("SportLoop");
        if (curFitnessId != -1)
            SetFitnessActive(curFitnessId, false);
        UnityEngine.Debug.Log("PlaySportOver");
        // Fitness 216 ends with its own tired clip; every other sport plays SportOver.
        if(curFitnessId==216)
        {
            animator.Play("look book_intotired", 0, 0);
        }
       else
        animator.Play("SportOver", 0, 0);
    }
    #endregion

    #region shadow
    public void SetShadow(bool active)
    {

    }
    #endregion

    #region fitness item

    public void SetFitnessActive(int id, bool active)
    {
        UDataFitnessConfig data = DataManagerFitness.GetDataById(id);
        int level = DataManager.getLevel(data);
        // Example: a level of 7 becomes 5.
        if (level >= 6) level = fitnessMaxLevel;
    }
    #endregion

    /// <summary>
    /// 体重变化选择当前头部类型   轻1 普通2 中3 重
    /// </summary>
    /// <param name="ind"></param>
    public void SetHeadWeightType(int ind)
    {
        animator.SetInteger("HeadWeight", ind);
    }

    public void PlayStandUp()
    {
        animator.Play("StandUp", 0, 0);//起身
    }

    public void PlayWalk()
    {
        animator.Play("walk", 0, 0);
    }

    public void PlayRun()
    {
        animator.Play("run", 0, 0);
    }

    //颜值升阶 对框等级升阶
    public void PlayHappyLvUp()
    {
        animator.Play("happy_LevelUp", 0, 0);
    }

	public void PlayShow()
	{
        animator.Play("enter", 0, 0);//出场动画
    }


    //缺省状态
    public void OnlyShowRole()
    {
        if (fitnessList == null)
        {
            // This may run before Start has cached the list, so the list is loaded here as well.
            fitnessList = DataManagerFitness.FitnessList;
        }
        for (int i = 0; i < fitnessList.Count; i++)
        {
            SetFitnessActive(fitnessList[i].id, false);
        }
    }

    //人物出场动画播放
    public void PlayUIOpenAni()
    {
        // The opening clip starts with the darts and scythe hidden; scythe events can show the
        // scythe again.
        animator.Play("kaichang", 0, 0);
        if (feibiao)
        {
            feibiao.SetActive(false);
        }
        if (liandao) liandao.SetActive(false);
    }
}
