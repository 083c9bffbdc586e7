/*
 * Shared enums for UI pages, buttons, pushes, purchases, sounds and animation events. Most values
 * come from declaration order, so adding a member in the middle changes the number of every member
 * after it, which matters wherever these numbers are saved or compared. Some enums pin values
 * explicitly or leave gaps, and those numbers must be kept.
 */
using UnityEngine;
//枚举类型不能用驼峰式
public enum UIAniEventId
{
    screenCrash,
    起身,
    隐藏,
    开场动画结束,
    进入动画,
    开场动画开始,
    隐藏镰刀,
    显示镰刀,
    /// <summary>
    /// Explicit 100 starts a second block, so 特殊待机1 to 特殊待机3 are 101 to 103.
    /// </summary>
    普通待机声音 = 100,
    特殊待机1,
    特殊待机2,
    特殊待机3,
}

public enum BtnType
{
    Buy,
    OneKeyUpgrade,
    /// <summary>
    /// Max is 2, one past the two real button types.
    /// </summary>
    Max
}

public enum BtnState
{
    未购买,
    可升级,
    已满级,
    一键进化
}

public enum BigWheelState
{
    Wheelstart,
    Wheeling,
    Wheelend,
    Refreshing
}

public enum PanelGoToPreview
{
    None = 0,
    PartnerPanel,
    WeaponPanel,
    FlyEquipPanel,
}

public enum OpenUIFrom
{
    None = 0,
    ChooseUIPanel,
    PrepareUIPanel,
}

//通用button的id
public enum ButtonID
{
    关卡模式按钮,
    无尽模式按钮,
    选人界面大礼包按钮,
    选人界面升级按钮,
    选人界面开始游戏按钮,
    选人界面解锁按钮,
    选人界面一健升级按钮,
    装扮界面解锁按钮,
    装扮界面升级按钮,
    变身界面升级按钮,
    宠物界面升级按钮,
    宠物界面冒险按钮,
    宠物界面一健升级按钮,
    宠物界面解锁按钮,

    坐骑界面升级按钮,
    坐骑界面冒险按钮,

    升级界面升级按钮,
    升级界面一键满级按钮,
    商店界面按钮,
    选关界面无尽按钮,
    星级奖励按钮,
    选关界面十连抽按钮,
    关前推送购买按钮,
    关卡描述领取VIP按钮,
    关卡描述我要变强按钮,
    VIP领取按钮,
    结算推送购买按钮,
    复活购买按钮,
    复活按钮,
    游戏中升级,
    游戏中一键满级,
    十连抽单次按钮,
    十连抽十次按钮,
    十连抽再来一次按钮,
    关卡结算领取VIP按钮,
    关卡结算升级按钮,
    运行界面坐骑图标按钮,
    运行界面护盾道具按钮,
    运行界面吸铁石道具按钮,
    运行界面双倍金币按钮,
    升级技能按钮,
    升级人物按钮,
    升级宠物按钮,
    升级坐骑按钮,

    升级装备按钮,

    开始游戏,
   
    VIP卡牌,
    领取全部按钮,

    帽子升级按钮,
    帽子一键升级按钮,
    帽子解锁按钮,

    背包升级按钮,
    背包一健升级按钮,
    背包解锁按钮,

    装备升级按钮,
    装备一健升级按钮,
    装备解锁按钮
}
public enum PageID
{
    主界面 = 1,
    人物界面,
    /// <summary>
    /// Gaps are deliberate numbering: 3 is skipped, and later entries jump to 16, 19 and 21. After
    /// each jump the implicit values continue upward, so 游戏loading界面 is 22.
    /// </summary>
    关于界面 = 4,
    建设完成,
    锻炼物品升级界面,
    选人界面,
    二次确认页面,
    任务界面,
    升级界面,
    游戏中升级界面,
    商店界面,
    运行界面 = 16,
    死亡复活界面,
    待机界面 = 19,
    关卡结算界面 = 21,
    游戏loading界面,
    封面loading界面,
    获得角色界面,
    暂停界面,
    游戏引导界面,
    UI引导界面,
    帮助界面,
    兑换码界面,
    联网界面,
    剧情界面
}
public enum CostType
{
    金币,
    钻石
}

public enum AdditionType
{
    NONE,
    NUMBIC,
    Rate
}

public enum TaskType
{
    收集,
    击杀,
    奔跑距离,
    得分,
    飞行距离,
}

public enum RewardType
{
    Coin,
    Score,
}

public enum MusicType
{
    StartGame,//开始游戏
    ScrollLeft,//左滑
    ScrollRight,//右滑
    ScrollUp,//上滑
    ScrollDown,//下滑
    Hurt,//受击
    GiftBag,//礼包
    Resurrect,//死亡复活
    Die,//死亡
    Upgrade,//升级按钮
    UpgradeMax,//升级到满级
    EnterRainbow,//进入彩虹金币
}

public enum FivestarsDir
{
    Horizontally,//横向
    Vertically,//纵向
}

public enum PropConfigType
{
    Normal,
    Model,//模型的
    PropGift,//预留
    RoleGift,
    PetGift,
    RiderGift,
}

public enum PropPushType
{
    All,
    Single,
    Never,
}

public enum BackBtnType
{
    Close,
    Back_Trans,
    Back,
}

public enum TypePos
{
    None,
    封面到选人,
    选人到宠物,
    选人到武器,
    游戏到主菜单,
    大地图到主菜单,
    游戏到大地图,
    loading到封面,
    选人到大地图
}

enum ShowModelType
{
    None,
    Role,
    Partner,
    Weapon,
    FlyEquip,
}

public enum GuidToType
{
    花费大奖赛 = 1,
    全明星赛 = 2,
    重走世界尽头 = 3
}

public enum TypeModelShow
{
    Default,
    PackageArmorHero,
    MapPet,
    UIPetNext,//宠物页面下一个宠物之前播放反应
    UIPetShowCurrent,//宠物页面播放本身反应
    UIGameSkill,//游戏技能播出宠物的反应
    UIPetHideParticle,//宠物页面没有宠物药粒子动画怎么展示宠物呢
}

public enum TypePackage
{
    None,
    人物礼包,
    VIP礼包,
    宠物礼包,
    小额礼包,
    翅膀礼包,
    最强礼包,
}

public enum TypeSubcript
{
    TypePackage
}

public enum PushTime
{
    None,
    /// <summary>
    /// 赢了
    /// </summary>
    Game_Win,
    /// <summary>
    /// 输了
    /// </summary>
    Game_Lose,
    /// <summary>
    /// 死亡，或再次跑步
    /// </summary>
    Resurrect,
    /// <summary>
    /// 游戏结束
    /// </summary>
    Game_Over
}
/// <summary>
/// Serializable on an enum has no effect on its numbers; the values 1 to 13 are pinned explicitly.
/// </summary>
[System.Serializable]
public enum PushType
{
    Random = 1,
    Role = 2,
    Skin = 3,
    Pet = 4,
    Rider = 5,
    RoleGift = 6,
    PetGift = 7,
    RiderGift = 8,
    Prop = 9,
    Equip = 10,
    
    Backpack = 11,
    Hat = 12,
    Ship = 13

}

public enum LotteryType
{
    Magnet = 1,
    Shield = 2,
	/// <summary>
	/// The values are not in declaration order: Coin and Diamond are 20 and 21, while Debris1 to
	/// Debris10 fill 4 to 13.
	/// </summary>
	RideShark =3,
	Coin = 20,//随机金币
	Diamond = 21,//随机钻石
	Debris1= 4,
	Debris2=5,
	Debris3= 6,
	Debris4 =7,
	Debris5 = 8,
	Debris6 = 9,
	Debris7 = 10,
    Debris8 = 11,
    Debris9 = 12,
    Debris10 = 13
}

public enum PushPageType
{
    Normal,
    Resurrect,
}

/// <summary>
/// UIActivity
/// </summary>
public enum TypeActivity
{
    /// <summary>
    /// /捕鱼有幸运鱼
    /// </summary>
    Fish,
    /// <summary>
    /// 打猎有大奖
    /// </summary>
    Shoot,
    /// <summary>
    /// /执行

    /// </summary>
    Run,
}

public enum TypeChannel
{
    Type360,
}

public enum HomeLoveClickType
{
    空,
    头部,
    身体
}

/// <summary>
/// 进度条产量的面板
/// </summary>
public enum ItemIndex
{
    /// <summary>
    /// These two members mark a numeric range of ids from 1000 to 1006, not consecutive enum steps.
    /// </summary>
    RoleStart = 1000,
    RoleEnd = 1006,
}

public enum FitnessState
{
    未锻炼 = 1,
    锻炼中 = 2,
    锻炼结束 = 3
}

public enum PrepareType
{
    Partner,
    Weapon,
    FlyEquip,
}

public enum PromotionType
{
    ICON,
    BANNER
}

public enum PromotionPos
{
    NONE,
    选人界面,
    关卡选择顶部,
    关卡选择按钮,
    复活界面,
    结算界面
}

public enum SkillTypeV2
{
    None,
    SpeedUp,
    Fly,
    Magnet,
    GrowUp,
    ClearObstacle,
    Resurrect,
    DeathGoOn,
    ObstacleToGold,
    Shield
}

public enum petId
{
    pet1 = 6001,
    pet2 = 6003
}

public enum DealSkillReason
{
    Unlock,
    Upgrade,
    QuickUpgrade,
}

public enum DealSkinReason
{
    Unlock,
    Upgrade,
    QuickUpgrade,
}

public enum AddAttrType
{
    Life,
    Attack,
    Defense,
}

public enum AttrLevelType
{
    Life,
    Attack,
    Defense
}

public enum ConsumePosition
{
	/// <summary>
	/// None is -1, so the default value 0 matches no member here.
	/// </summary>
	None = -1,
	UnLock_Role = 1,
	Unlock_Weapon = 2,
	Upgrade_Role = 3,
	Upgrade_Weapon = 4,
	Buy_Prop = 5,
	Buy_Physical = 6,
	Buy_Physical_Forever = 7,
	Resurrect = 8,
	Unlock_Level = 9,
	OneKey_Role = 10,
	OneKey_Weapon = 11,
	Coin_Shop = 12,
	Prop_Shop =13,
	Game_Run = 14,
	Lottery = 15,
    Level_Star = 16,
    Note_Unlock_Role = 17,
    Colelct_Weapon   = 18,
    Game_Level_Resurrect = 19,
    Quick_MAX_UI     = 20
}

public enum RandomMissionType
{
    None,
    Xiaobai,
    TresureBox,
    CoinBag,
    PropItem,
    PlayerRank
}

public enum SceneIndex
{
    健身房 = 2,
    书房 = 3
}


public enum ModelType
{
    Role,
    Pet,
    Weapon,
    WarWing,
    Driver,
    Fitness,

    None
}

public enum GuessResult
{
    Win,
    Lose,
    BigWin
}

public enum GuessState
{
    ChooseStart,
    Choosing,
    Choosed,
    Refreshing
}

enum BlockState
{
    FAR,
    CENTER,
    NEAR
}

public enum ComboType
{
    MeshRoom,
    Hit,
    Track,
    Star
}

public enum Gesture
{
    Left,
    Right,
    Up,
    Down,
    Click,
    Dark,
    ShowTip,
    MeshRoom,
    Slingshot_1,
    SlingShot_2,
    River,
    End,
    None
}

public enum LoadOverResault
{
    SET,
    CALLBACK
}

enum MusicFace
{
    NONE,
    DEFAULT,
    HIT,
    /// <summary>
    /// TAPE and PIANO sit on one line but are still separate members, 3 and 4.
    /// </summary>
    TAPE, PIANO
}

public enum MusicSite
{
    LEFT,
    CENTER,
    RIGHT
}
