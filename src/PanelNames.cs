/// <summary>
/// 在这个类中定义所有的UPanel的名字
/// </summary>
public class PanelNames {

	/// <summary>
	/// These two are mutable statics, unlike the const names below, so they can be reassigned at
	/// runtime and are not usable in switch cases or attributes.
	/// </summary>
	public static string Name = "BearPetAtlasPanel";
	public static string RetreatPanel = "GameRetreatPanel";

	/// <summary>
	/// 主面板
	/// </summary>
	public const string MainPanel = "MainPanel";		

	/// <summary>
	/// 商店面板
	/// </summary>
	public const string ShopPanel = "ShopPanel";

	/// <summary>
	/// 升级最大值面板
	/// </summary>
	public const string UpgradeMaxPanel = "UpgradeMaxPanel";

	/// <summary>
	/// 解锁道具
	/// </summary>
	public const string UnlockRole = "UnlockRolePanel";

	/// <summary>
	/// 过渡场景
	/// </summary>
	public const string LoadGameScene = "LoadGameScenePanel";
	 
	/// <summary>
	/// 充值面板
	/// </summary>
	public const string ChargePanel = "ChargePanel";
		
	/// <summary>
	/// 退出游戏
	/// </summary>
	public const string ExitGame = "ExitGamePanel";
		
	/// <summary>
	/// 新手引导
	/// </summary>
	public const string TutorialPanel = "TutorialPanel";
		
	/// <summary>
	/// 使用道具面板
	/// </summary>
	public const string UseGamePropsPanel = "UseGamePropsPanel";

	/// <summary>
	/// 未联网提示
	/// </summary>
	public const string NoNetworkAlertView= "NoNetworkAlertView";

	/// <summary>
	/// 兑换道具
	/// </summary>
	public const string ExchangePanel = "ExchangePanel";

	/// <summary>
	/// 转盘
	/// </summary>
	public const string ActivityPanel  = "ActivityPanel";

	/// <summary>
	/// 抽奖礼包
	/// </summary>
	public const string LotteryPanel = "LotteryPanel";

	/// <summary>
	/// 弹出广告
	/// </summary>
	public const string PopAdPanel = "PopAdPanel";

	/// <summary>
	/// 弹出gif广告
	/// </summary>
	public const string GifPanel = "GifPanel";

	/// <summary>
	/// 跳过CG
	/// </summary>
	public const string SkipCGPanel = "SkipCGPanel";
		

	/// <summary>
	/// 修改昵称
	/// </summary>
	public const string UpdateNicknamePanel = "UpdateNicknamePanel";

	/// <summary>
	/// 弹出提示 6颗钻
	/// </summary>
	public const string BuyDiamondTipOnResurrection6 = "BuyDiamondTipOnResurrection6Panel";


	/// <summary>
	/// 弹出提示 12颗钻
	/// </summary>
	public const string BuyDiamondTipOnResurrection12 = "BuyDiamondTipOnResurrection12Panel";
	/// <summary>
	/// 兑换玩具
	/// </summary>
	public const string ToyExchangePanel ="ToyExchangePanel";
	/// <summary>
	/// 首次登陆坐骑选择
	/// </summary>
	public const string RideChoosePanel = "RideChoosePanel";

	/// <summary>
	/// 首次登陆宠物选择
	/// </summary>
	public const string PetChoosePanel = "PetChoosePanel";

	/// <summary>
	/// 角色面板
	/// </summary>
	public const string RoleChoosePanel = "RolesPanel";

	/// <summary>
	/// 加载所有宠物资源
	/// </summary>
	public const string LoadingAllPetAssetPanel = "LoadingAllPetAssetPanel";
	
	/// <summary>
	/// The constant's name differs from its string; lookups use the string "BearTaskPanel".
	/// </summary>
	public const string TaskPanel = "BearTaskPanel";
}
