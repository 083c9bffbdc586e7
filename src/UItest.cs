/*
 * A debug helper that edits saved game data. Each inspector flag pairs with an action. Execute
 * runs the actions whose flags are set and always adds addAchieve achievement points, and the
 * context-menu entries run single actions from the inspector. Counters go through DataManager by
 * id, and the settings properties read and write UPlayerUtils keys on every access. Awake
 * publishes the component as Instance.
 */
using UnityEngine;

public class UItest : MonoBehaviour
{
	[HowinInspectorLabel("全选/全不选")]
	public bool selectAll = false;
	[HowinInspectorLabel("反选")]
	public bool reverseAll = false;

	[HowinInspectorLabel("增加1万钻石")]
	public bool addDiamond = false;
	[HowinInspectorLabel("刷新任务")]
	public bool refreshTask = false;
	[HowinInspectorLabel("清空金币钻石")]
	public bool clearMoney = false;
	[HowinInspectorLabel("清空已购角色")]
	public bool clearRole = false;
	[HowinInspectorLabel("解锁所有器材")]
	public bool unlockFit = false;
	[HowinInspectorLabel("清空已购器材")]
	public bool clearFit = false;
	[HowinInspectorLabel("清空成就")]
	public bool clearAchieve = false;
	[HowinInspectorLabel("增加成就点")]
	public int addAchieve = 0;
	[HowinInspectorLabel("1w钻,1w积分币,10w金币")]
	public bool treasure = false;

	[HowinInspectorLabel("是否显示日志")]
	public bool showLog = true;

	private static UItest instance;
	public static UItest Instance
	{
		get { return instance; }
		private set { instance = value; }
	}

	[ContextMenu("增加1万钻石")]
	public void AddDiamond()
	{
		DataManager.addCount((int)DataType.货币, 10000);
	}
	public void AddBonusCoin()
	{
		DataManager.addCount((int)DataType.积分币, 10000);
	}
	public void AddTreasure()
	{	
		// Adds 10000 to each of the first two DataType counts and 100000 to the third, matching
		// the treasure flag's label.
		DataManager.addCount((int)DataType.货币, 10000);
		DataManager.addCount((int)DataType.积分币, 10000);
		DataManager.addCount((int)DataType.行囊, 100000);
	}
	
	[ContextMenu("刷新任务")]
	public void RefreshTask()
	{
		DataManagerTask.ClearTempStatus();
		DataManagerTask.InitAllTask();
	}
	
	[ContextMenu("清空金币钻石")]
	public void ClearMoney()
	{
		DataManager.setCount((int)DataType.货币, 0);
		DataManager.setCount((int)DataType.行囊, 0);
	}
	
	[ContextMenu("清空已购角色")]
	public void ClearRole()
	{
		// Role counts sit at consecutive ids from 1001, one per role in DataManagerRole, so three
		// roles clear ids 1001 to 1003.
		for (int i = 0; i < DataManagerRole.getCount(); i++)
		{
			DataManager.setCount(1001 + i, 0);
		}
		UnlockRoleVideoCount = 0;
	}

	public int UnlockRoleVideoCount
	{
		get{
			return UPlayerUtils.GetInt("UnlockRoleVideoCount", 0);
		}
		set{
			UPlayerUtils.Save("UnlockRoleVideoCount",value);
		}
	}
	
	[ContextMenu("解锁所有器材")]
	public void UnlockFit()
	{
		// Equipment levels sit at consecutive ids from 201. Unlocking sets each level to 6, and
		// ClearFit resets each to 1.
		for (int i = 0; i < DataManagerFitness.GetCount(); i++)
		{
			DataManager.setLevel(201 + i, 6);
		}
	}
	
	[ContextMenu("清空已购器材")]
	public void ClearFit()
	{
		for (int i = 0; i < DataManagerFitness.GetCount(); i++)
		{
			DataManager.setLevel(201 + i, 1);
		}
	}
	
	[ContextMenu("清空成就")]
	public void ClearAchievement()
	{
		for (int i = 0; i < DataManagerAchivement.AchivesList.Count; i++)
		{
			DataManager.setLevel(DataManagerAchivement.AchivesList[i], 1);
			DataManager.setCount(DataManagerAchivement.AchivesList[i], 0);
		}
		// Id 100 holds the achievement points that AddAchievement increases.
		DataManager.setCount(100, 0);
	}

	public void AddAchievement()
	{
		DataManager.addCount(100, addAchieve);
	}

	[ContextMenu("清除评价数据")]
	public void ClearEvaluate()
	{
		GPNeverRateAgain = 0;
		NewRoleUIShowCount = 0;
		// This string is also the getter's fallback, so the stored time reads the same as when the
		// key is absent.
		GetLocalTime = "5/4/2000 5:57:23 PM";
	}

	[ContextMenu("重置视频抽奖次数")]
	public void ClearWatchAdCount(){
		WatchTimeforLottery = 0;
		CoinLotteryCount = 0;
		diamondLotteryCount = 0;
		// Each key joins the ad type's integer value with a suffix; RANDOMINDEX is reset to -2 for
		// both types.
		UPlayerUtils.Save ((int)AdType.Rewardsvideo + "RandomAD", 0);
				UPlayerUtils.Save ((int)AdType.Rewardsvideo + "RANDOMINDEX", -2);
				UPlayerUtils.Save ((int)AdType.Video + "RandomAD", 0);
				UPlayerUtils.Save ((int)AdType.Video + "RANDOMINDEX", -2);
		
	}

	// 积分币抽奖次数数据
	public int CoinLotteryCount
	{
		get { return UPlayerUtils.GetInt("CoinLotteryCount", 0); }
		set { UPlayerUtils.Save("CoinLotteryCount", value); }
	}
	// 钻石抽奖次数数据
	public int diamondLotteryCount
	{
		get { return UPlayerUtils.GetInt("diamondLotteryCount", 0); }
		set { UPlayerUtils.Save("diamondLotteryCount", value); }
	}
	// 积分币&钻石抽奖，观看成功一次视频广告可抽奖次数
	public int WatchTimeforLottery
	{
		get { return UPlayerUtils.GetInt("WatchTimeforLottery", 0); }
		set { UPlayerUtils.Save("WatchTimeforLottery", value); }
	}
	//上次评价时间，从0开始一共4次机会， 第4次失效
	public int GPNeverRateAgain
	{
		get { return UPlayerUtils.GetInt("NeverRateAgain", 0); }
		set { UPlayerUtils.Save("NeverRateAgain", value); }
	}
		
	// 更换角色 UI 在今日出现的次数, 最多三次
	public int NewRoleUIShowCount {
		get {
			return UPlayerUtils.GetInt("NewRoleUIShowCount", 0);
		}
		set {
			UPlayerUtils.Save("NewRoleUIShowCount", value);
		}
	}
	
	// 获得上次时间
	public string GetLocalTime {
		get {
			return UPlayerUtils.GetString("GetLocalTime", "5/4/2000 5:57:23 PM");
		}
		set {
			UPlayerUtils.Save("GetLocalTime", value);
		}
	}

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		Init();
	}

	void Init()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// The flags are read but not cleared, so each call repeats every selected action. selectAll,
	/// reverseAll and showLog are not read here.
	/// </summary>
	public void Execute()
	{
		
		if (addDiamond)
		{
			AddDiamond();
		}

		if (refreshTask)
		{
			RefreshTask();
		}

		if (clearMoney)
		{
			ClearMoney();
		}

		if (clearRole)
		{
			ClearRole();
		}

		if (unlockFit)
		{
			UnlockFit();
		}

		if (clearFit)
		{
			ClearFit();
		}

		if (clearAchieve)
		{
			ClearAchievement();
		}

		if (treasure)
		{
			AddTreasure();
		}
		// Runs regardless of any flag; with addAchieve at its default of 0, it adds nothing.
		AddAchievement();
	}
	
	[ContextMenu("找到ubutton")]
	public void FindUButton()
	{
		// Passing true includes inactive children. Each run adds another Recognize to every
		// matching button, even one that already has one.
		var all = GetComponentsInChildren<UButton>(true);
		for (int i = 0; i < all.Length; i++)
		{
			if(all[i].needSendPageLog)
			{
				print(all[i].name);
				all[i].gameObject.AddComponent<Recognize>();
			}
		}
	}
}
/// <summary>
/// An empty marker component added by FindUButton.
/// </summary>
public class Recognize : MonoBehaviour{}
