/*
 * A MonoBehaviour singleton that UI and gameplay code call into. It forwards HP, splash, prop,
 * trail and coin updates to GameRunUI when that panel exists, and hands game state, pausing,
 * resurrection and load progress to the UIInterface held in mInf. Coroutines drive scene changes
 * between the menu (build index 1) and the game (index 2). Counters such as NeverShowVideoUI and
 * EnterGameTimes are read and written through UPlayerUtils under fixed keys. Awake must run before
 * other calls, since it sets both instance and mInf, which most methods dereference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LTUIInterface : MonoBehaviour {

	/// <summary>
	/// Counts menu returns that did not show the video role panel. ShowVideoRoleUI raises it and
	/// resets it to 0 whenever it shows the panel. It is read through UPlayerUtils with default 0.
	/// </summary>
	public int NeverShowVideoUI
	{
		get{
			return UPlayerUtils.GetInt("NeverShowVideoUI", 0);
		}
		set{
			UPlayerUtils.Save("NeverShowVideoUI", value);
		}
	}

	

	/// <summary>
	/// Stored as 1 for true and 0 for false, so any stored value other than 1 reads as false.
	/// </summary>
	public bool IsMute
	{
		get
		{
			return UPlayerUtils.GetInt("IsMute", 0) == 1;
		}
		set
		{
			UPlayerUtils.Save("IsMute", value ? 1 : 0);
		}
	}
	/// <summary>
	/// Set in Awake. Static callers such as OnPayEvent dereference it, so this component must have
	/// woken first.
	/// </summary>
	public static LTUIInterface instance;
	//用于限制捡到卡片的距离
	int acquiredToyCardDistance = -1;
	//用于测试船的旋转角度是否正确
	int disCheck = 1;
	//用于设置船的长度
	bool isPre1000 = true;
	public Item acquriedToyCard;
	public int AcquriedToyCardDistance {
		get{ return acquiredToyCardDistance;}
		set { acquiredToyCardDistance = value;}
	}
	public int DisCheck {
		get{ return disCheck;}
		set { disCheck = value;}
	}
	public bool IsPre1000 {
		get{ return isPre1000;}
		set { isPre1000 = value;}
	}
	public UnityEngine.AsyncOperation async;
	/// <summary>
	/// Holds 1 while the menu is the load target and 2 once LoadGameScene starts.
	/// GetLevelLoadProgress picks its progress source from this value.
	/// </summary>
	int loadScene = 1;
	public int lookVideoCount = 5;
	public bool isPushNewRole;
	
	bool isTutorialOver;
	
	bool isTestPet = false;
	
	public int UnlockRoleVideoCount
	{
		get{
			return UPlayerUtils.GetInt("UnlockRoleVideoCount", 0);
		}
		set{
			UPlayerUtils.Save("UnlockRoleVideoCount", value);
		}
	}
	
	public bool IsTestPet
	{
		get	{ return isTestPet; }
		set	{ isTestPet = value; }
	}
	
	public int EnterGameTimes
	{
		get{
			return UPlayerUtils.GetInt("EnterGameTimes", 0);
		}
		set{
			
			UPlayerUtils.Save("EnterGameTimes", value);
		}
	}
	
	/// <summary>
	/// The cached flag only latches to true. Once PlayerPrefs "IsTutorial" reads 0, the key is no
	/// longer read, while a false result is read again on every access. The default of 1 means the
	/// tutorial is not finished.
	/// </summary>
	public bool IsTutorialOver
	{
		get
		{
			if (!isTutorialOver)
			{
				isTutorialOver = PlayerPrefs.GetInt("IsTutorial", 1) == 0;
			}
			return isTutorialOver;
		}
	}

	public UIInterface mInf = null;
	int SelectRoleId = 0;
	int upgradeRoleId = 0;
	int vipResurrectCount = 0;
	public void SetUIInterface(UIInterface inf)
	{
		this.mInf = inf;
	}

	/// <summary>
	/// Assigns the TestUIInterface delegate before publishing instance, so any caller reaching
	/// instance finds mInf already set.
	/// </summary>
	void Awake(){
        SetUIInterface(new TestUIInterface());
		instance = this;
	}

    public void OnPlayerAutoHurt(float hurt)
    {
        if (GameRunUI.Instance != null)
        {
            GameRunUI.Instance.m_normalUI.SetAutoHurt(hurt);
        }
    }

    /// <summary>
    /// The second argument to RefeshHpSlider separates damage (2) from healing (1, as OnPlayerHeal
    /// passes).
    /// </summary>
    public void OnPlayerHurt(int health)
    {
        if (GameRunUI.Instance != null)
        {
            GameRunUI.Instance.m_normalUI.RefeshHpSlider(health, 2, false);
        }
    }

    public void OnPlayerHeal(int health)
    {
        if (GameRunUI.Instance != null)
        {
            GameRunUI.Instance.m_normalUI.RefeshHpSlider(health, 1, false);
        }
    }

    /// <summary>
    /// Max health is the HP buff of the role whose id is stored under GameData.Role_Id.
    /// </summary>
    public int GetPlayerMaxHealth()
    {
        int health = 0;
        UDataRole roledata = DataManagerRole.getDataByID(UGameDataManager.getVali(GameData.Role_Id));

        health = DataManagerRole.GetBuffByRole(roledata, (int)ItemIDCustom.HPId);        

        return health;
    }

    /// <summary>
    /// Starts from the role's attack at its current level, with the float truncated by the int
    /// cast. Wing attack and mount attack (the mount comes from GameData.Driver_Id) are added only
    /// when their lookups return non-null.
    /// </summary>
    public int GetPlayerMaxAttack()
    {
        int attack = 0;

        UDataRole roledata = DataManagerRole.getDataByID(UGameDataManager.getVali(GameData.Role_Id));
        attack = (int)DataManagerRole.getAttackByLevel(roledata, DataManager.getLevel(roledata));

        UDataEquip equipData = null;
        if (equipData != null)
            attack +=(int)DataManagerEquip.getAttackByLevel(equipData, DataManager.getLevel(equipData));

        UDataWingsConfig wingsData = DataManagerRole.getWing(roledata);
        if (wingsData != null)
            attack += DataManagerWing.getAttack(wingsData);

        UDataMountConfig mountData = DataManagerMount.getDataByID(UGameDataManager.getVali(GameData.Driver_Id));
        if (mountData != null)
            attack += DataManagerMount.getAttackByLevel(mountData, DataManager.getLevel(mountData));

        return attack;
    }

    public int GetPlayerDebris()
    {
        return -1;
    }
    public string GetPlayerRunTime()
    {
        return null;
    }
    public int GetPlayerRunScore()
    {
        return -1;
    }
    /// <summary>
    /// The bonus is the boosted score minus the base. For example, a base of 100 boosted to 123.7
    /// floors to 123, giving a bonus of 23.
    /// </summary>
    public int GetPlayerRunScoreAdd()
    {
        return GetPlayerRunScoreWithAdd() - GetPlayerRunScore();
    }
    /// <summary>
    /// Requires AdditionManager.instance to exist. The boosted float is rounded down by FloorToInt.
    /// </summary>
    public int GetPlayerRunScoreWithAdd()
    {
        float baseScore = GetPlayerRunScore();
        float result = AdditionManager.instance.CalcScoreResult(baseScore);
        return Mathf.FloorToInt(result);
    }
    #region 角色类接口
    public void UnlockRole(int roleId,bool sendLog = false)
    {
    }
	
	/// <summary>
	/// 角色是否解锁
	/// </summary>
    public bool IsRoleUnlock(int roleId)
    {
        return true;
    }

    public int GetRoleMaxLevel()
    {
        return 5;
    }

    public int GetRoleLevel(int roleId)
    {
        return 1;
    }
    public void UpgradeMax(int roleId)
    {
    }


    /// <summary>
    /// Rebuilds road and role only when IsRowing reports a scene other than "Menu".
    /// </summary>
    public void UpgradeRole(int roleId)
    {
        //游戏中角色升级 升级后的模型添加到游戏中
        if (IsRowing())
        {
            mInf.createRoadAndRole(true);
        }
    }

    public int GetRolesNum()
    {
        return 5;
    }
	public GameObject GetMaxRoleModel(){
		return LTUITest.instance.GetMaxRoleModel();
	}
	
	public GameObject GetBoatModelByLevel ( int level){
		return LTUITest.instance.GetBoatModelByLevel(level);
	}
    public void SelectRole(int roleId)
    {
        SelectRoleId = roleId;
    }

    public int GetSelectedRoleId()        
    {
        return SelectRoleId;
    }
    #endregion  
    #region 游戏/背景音乐/音效 相关接口
	//停止音乐
    public bool PauseGame()
    {
		return mInf.PauseGame();
    }
	//启动播放音乐
    public void ResumeGame(bool isResumeMusic = false)
    {
        // Re-enables the GameRunUI state before mInf resumes the game.
        if (GameRunUI.Instance != null)
        {
            GameRunUI.Instance.SetState(true);
        }
		mInf.ResumeGame();
    }
    
    /// <summary>
    /// Hides the push and game-over panels and shows the game UI before mInf revives the player.
    /// GameRunUI.Instance is used without a check, so the game scene UI must exist.
    /// </summary>
    public void PlayerResurrection()
    {
        PushUI.Hide(false);
        GameOverUI.Hide();
        GameRunUI.Instance.setVisibleForGame(true);

		mInf.Resurrection();
    }
    #endregion
    
    #region 切换场景相关接口
    // 跳转到游戏场景
    public void GotoGameScene()
    {
		// Sounds are unloaded and data saved before the asynchronous load starts, so nothing from
		// the current scene keeps playing or goes unsaved.
		StopAllSound();

        DataController.instance.SaveGameData(false,false);//跳转场景前保存数据

        StartCoroutine(LoadGameScene());
    }


    public int getLoadScene()
    {
        return loadScene;
    }
    /// <summary>
    /// Setting loadScene to 2 first makes GetLevelLoadProgress report mInf's asset percent rather
    /// than async.progress during this load.
    /// </summary>
    IEnumerator LoadGameScene()
    {
        loadScene = 2;
        async = Application.LoadLevelAsync(loadScene);
        yield return async;
    }

    public void GoToLevelModelScene()
    {
		StopAllSound();
		// Resets the free resource count to 0 and resurrection times to 1 for a fresh run.
		PushUI.freeResCount = 0;
		PushUI.resurrectionTimes = 1;

		StartCoroutine(LoadLevelModelScene());
    }
    /// <summary>
    /// loadScene is left unchanged here, so after a menu visit (value 1) GetLevelLoadProgress
    /// reports this async's progress. The extra null yield waits one frame after the load before
    /// the loading panel is hidden.
    /// </summary>
    IEnumerator LoadLevelModelScene()
    {
        DataController.instance.SaveGameData(false,false);
        LoadingUI.Show();
        USingletonMono<UPanelManager>.Instance.HidePanel("ModelShow", true);

        async = SceneManager.LoadSceneAsync(2);
        yield return async;
        yield return null;
        USingletonMono<UPanelManager>.Instance.HidePanel(LoadingUI.c_name);

        if (PlayerPrefs.GetInt("IsTutorial", 1) == 1)
        {
            TutorialUI.Show();
        }
        // Incremented once per entry to the level scene. ShowVideoRoleUI only considers the video
        // panel once this exceeds 3.
        EnterGameTimes += 1;

		UICameraListener.Instance.SetUIAudioListenerState(false);
    }

    IEnumerator HideModelShow()
    {
        // Waits 0.2 s of scaled time before hiding ModelShow.
        yield return new WaitForSeconds(0.2f);
        USingletonMono<UPanelManager>.Instance.HidePanel("ModelShow", true);
    }
    #endregion
    #region 通用接口
    private void StopAllSound()
    {
		USoundManager.UnLoadScene();
        Howin.HowinLog.Log("Sound UnLoadScene");
    }
    #endregion
    /// <summary>
    /// Restores timeScale to 1 so the scaled WaitForSeconds in LoadMenuScene can elapse even if the
    /// game was paused through the time scale.
    /// </summary>
    public void GotoMenuScene(int menu_map_activity_select, int index = 2)
    {
        StopAllSound();
        DataController.instance.GameTimes += 1;
        GameRunUI.Hide(false);
        UISpeak.Hide();
        Time.timeScale = 1;
        print("timeScale =1");

		isPushNewRole = true;

        StartCoroutine(LoadMenuScene(menu_map_activity_select, index));
    }

    /// <summary>
    /// menu_map_activity_select picks the panels: 0 opens the role UI at the saved window index; 1
    /// opens the role UI, then the fitness upgrade after a frame; 2 opens role selection with game
    /// state 0; 3 opens the model level; 4 opens the level builder; 5 opens the role UI at index.
    /// Other values open none. SceneManager.LoadScene(1) runs after the switch.
    /// </summary>
    IEnumerator LoadMenuScene(int menu_map_activity_select, int index = 2)
    {
		print ("enterCoroutine");
		loadScene = 1;
		// The menu scene loads without an async operation, so the earlier, finished one is dropped.
		async = null;
		Time.timeScale = 1;
		print ("after waited 0.1s");
        ScenesPreview.initPoor();
		UICameraListener.Instance.SetUIAudioListenerState(true);
		
        switch (menu_map_activity_select)
        {
            case 0:{
                    ModelShow.Show();
                    print ("final step");

                    int target = DataManager.getDataCurrent(UDataType.WindowIndex, 2); ;

                    // 广告位 -- 随机白骨精角色
                    if (Random.Range(0, 100) < 50 && UPlayerUtils.GetInt("otherBanner", 0) == 1)
                    {
                        List<UDataRole> list = DataManagerRole.GetLockRoleList();
                        if (list.Count > 0)
                            DataManager.setDataCurrent(UDataType.ROLE, list[UnityEngine.Random.Range(0, list.Count)].id);
                    }

                    RoleUI.Show(true, target);

                }
				break;
            case 1: { ModelShow.Show();
				RoleUI.Show();
				yield return Yielders.EndOfFrame;
				FitnessUpgradeUI.Show(2);

			}break;
            case 2: ModelShow.Show();
                RoleSelectUI.Show(true, 2, false);
				LTUIInterface.instance.mInf.SetGameState(0);
                break;
            case 3:
                ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
                break;

            case 4:
                LevelBuilderUI.Show(true, -1);
                break;
            case 5:
                {
                    ModelShow.Show();

                    RoleUI.Show(true, index);
                    Howin.HowinLog.Error("jumpIndex: " + index);

                }
                break;
        }

        SceneManager.LoadScene(1);
        // After the 0.2 s wait, the result panel is hidden, menu music starts and the game panels
        // are hidden.
        yield return new WaitForSeconds(0.2f);
		USingletonMono<UPanelManager>.Instance.HidePanel("UIGameResult", true);
            USoundManager.Play("UI背景音乐");

        //隐藏游戏界面

        GameRunUI.Hide(false);

        //隐藏失败界面
        GameOverUI.Hide();

        ShowVideoRoleUI();

		// Pausing first stops the running BGM before the menu track plays.
		if(MusicManager.instance!=null)    MusicManager.instance.PauseBGM();
        if (MusicManager.instance != null) MusicManager.instance.PlayMenuBGM();
    }


	//显示视频启示界面
    private void ShowVideoRoleUI()
    {
        if (NeverShowVideoUI >= 5)
        {
            VideoRoleUI.Show();
            NeverShowVideoUI = 0;
            return;
        }
        else
        {
            //还没有解锁的角色才可以获得
            if (EnterGameTimes > 3 && !DataManager.isGet(DataManager.getDataByID(1005)))
            {
                if (Random.Range(0, 100) > 70)
                {
                    VideoRoleUI.Show();
                    NeverShowVideoUI = 0;
                }
                else
                {
                    NeverShowVideoUI += 1;
                }
            }
        }
    }

    public float GetLevelLoadProgress()
    {
        // The async operation is only read while loadScene is 1; LoadMenuScene sets it to 1 and
        // the game-scene loader sets it to 2. Before any async load, or while the menu loads, it
        // is unset and the progress is 0.
        if (loadScene == 1) {
			return async != null ? async.progress : 0;
		}

        // With loadScene 2, progress comes from mInf's asset loading percentage.
        return LTUIInterface.instance.mInf.getLoadAssetPercent();
    }

    #region 物品系统接口
    public int GetItemTotalCount()
    {
        return 0;
    }
    #endregion

	public void ReverseGameState(){
		mInf.ReverseGameState();
	}
	
	public void SaveGameStateAndPause(){
		mInf.SaveGameStateAndPause();
	}

	public bool IsGameRunState(){
		return mInf.IsGameRunState();
	}
	
	/// <summary>
	/// 获取最大和最小之间的随机起点
	/// </summary>
	public int GetNextCardDistance ()
    {
		// The integer Random.Range includes the minimum and excludes the maximum, so the result
		// lies in [CardMinDistance, CardMaxDistance).
		return Random.Range(ItemDropMgr.instance.CardMinDistance, ItemDropMgr.instance.CardMaxDistance);
	}
    
    /// <summary>
    /// 返回是否是游戏中（是否是主界面）
    /// </summary>
    public bool IsRowing()
    {
		// Logs the scene name on each call. Any loaded scene other than "Menu" counts as in game.
		Howin.HowinLog.Log("now scene is " + Application.loadedLevelName);
        if(Application.loadedLevelName != "Menu")
        {
           return true;
        }
        return false;
    }
    
    public Vector3 GetEnemyPosition()
    {
        return new Vector3(0,0,0);
    }
    

	public void SetIsShowEnemy(bool isShow)
    {

    }

    #region 秒赠流程接口
    #region  水花或其他光效
    /// <summary>
    /// 播放一个水花效果
    /// </summary>
    public void ShowWaterView(float time = 0.5f)
    {
        if (GameRunUI.Instance != null)
        {
            GameRunUI.Instance.ShowWaterAnima(time);
        }
    }
    #endregion

    #region 新手引导
    // 引导选择动画
    // 1 选择船动画
    // 2 选择角色动画
    // 3 选择坐骑动画
    IEnumerator doPlayIdleAni(int id)
    {
		Howin.HowinLog.Log("doPlayIdleAni start");
        // The short delay lets the panel settle before mInf plays the choice animation for id.
        yield return new WaitForSeconds(0.01f);
        LTUIInterface.instance.mInf.PlayChoiceAnima(id);
		Howin.HowinLog.Log("doPlayIdleAni end");

    }

    // 引导播放需要坐骑界面动画
    IEnumerator PlayNeedPetAnim()
    {
        //坐骑动画需要等待灭屏开屏之后在开始
        yield return new WaitForSeconds(0.1f);
        LTUIInterface.instance.mInf.PlayNeedPetAni();
    }

    /// <summary>
    /// Editor context menu entry that sets IsTestPet.
    /// </summary>
    [ContextMenu("坐骑引导")]
    public void ShowTestPetPanl()
    {
        Howin.HowinLog.Log("showTestPet");
        IsTestPet = true;
    }
    #endregion

    #region 时空裂缝
    public void HidePropInGameRun()
    {
        if(GameRunUI.Instance != null)
        {
            GameRunUI.Instance.HideProp(true);
        }
    }
    #endregion
    #endregion
    
    #region 强止视频播放后跳转
    public bool ShowTipUI(bool IsWin)
    {		

		// Ends the model level through gameOverAndGetReward and shows the result panel; returns
		// true on this path.
		GameOverMessage message = ModelLevelManager.instance.gameOverAndGetReward(-1, true, true, true);
		UIGameResult.Show(message, true);
		return true;
    }
	
	public int GetTopDepth(){
		return 0;
	}
    #endregion
    
	#region  支付结果
	/// <summary>
	/// Only a request (isReq true) acts: it saves state and pauses when the game is running. False
	/// does nothing. Uses the static instance.
	/// </summary>
	public static void OnPayEvent(bool isReq){
		if(isReq){
			if(instance.IsGameRunState()){
				instance.SaveGameStateAndPause();
			}
		}
	}
	#endregion
	#region//  道具

	public void ShowTrail(Vector3 position, int trailId = 0)
	{
		// Unlike its neighbours, this call does not check GameRunUI.Instance, so the game UI must
		// exist.
		GameRunUI.Instance.SetTrail(position, trailId);
	}
    #endregion


    public void SetPropInfo(string spriteName)
    {
        if (GameRunUI.Instance != null)
        {
            GameRunUI.Instance.SetPropInfo(spriteName);
        }
    }
    
    public void UsePrivilege()
    {
        if(GameRunUI.Instance != null)
        {
			GameRunUI.Instance.RefreshCollectCoin();
		}
    }
	
    public void PayUnlockRole(int roleId,bool force = false)
    {
	}

    public bool CanFreeResurrect()
    {
        return false;
    }

    //当前复活是否为免费复活
    public bool isFirstFreeResurrect()
    {
        return true;
    }

    public void PayPlayerResurrection(bool force = false)
    {
        // Free resurrection is checked first, then VIP resurrection, which also records the use
        // through VIPManager.AddResurrectd after reviving. Both paths add 1 to vipResurrectCount.
        if (CanFreeResurrect())
        {
            vipResurrectCount += 1;
            PlayerResurrection();
        }
        else if (VIPManager.canResurrect())
        {
            vipResurrectCount += 1;
            PlayerResurrection();
            VIPManager.AddResurrectd();
        }
        else
        {
            // When neither applies, the cost maps to a price tier: above 70 gives 180, otherwise
            // 70.
            int cost = getResurrectCost();
			int pricetemp = 0;
			if(cost > 70)
			{
				pricetemp = 180;
			}
			else{

				pricetemp = 70;
			}
			PayConfigItem payconfig = new PayConfigItem();
        }
        
    }

    //获取复活的价格
    public int getResurrectCost()
    {
        // Checks the free path, then the VIP path; each path returns 0.
        if (CanFreeResurrect())
        {
            return 0;
        }
        if (VIPManager.canResurrect())
        {
            return 0;
        }

        return 0;
    }

    public void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData)
    {
    }
}
