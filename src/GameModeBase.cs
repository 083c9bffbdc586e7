using GMGUI;
using GMGSDK;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The values are stored and compared as numbers, so 冒险模式 stays 1 and 经典模式 stays 3. Nothing uses 2.
/// </summary>
public enum GameModel
{
    None,
    冒险模式 = 1,
    经典模式 = 3, 
}
///数据的基类
public interface IManager
{
    /// <summary>
    /// IData lists the purchasable entries. ICurrentID holds the single selected id and ICurrentIDs
    /// holds a multi-selection.
    /// </summary>
    List<IPayData> IData { get; }
    int ICurrentID { get; set; }

    List<int> ICurrentIDs { get; set; }

}

public interface IItemData
{
    Item Iitem { get; }
}
public interface IPayData : IItemData
{
    /// <summary>
    /// toLevel is the level the purchase leads to. The reason says which of the getPayConfigID* ids
    /// was charged.
    /// </summary>
    void dealSuccess(DealReason reason, int toLevel); //处理充值成功的方法
    int getPayConfigIDUnlock();//解锁充值物品
    int getPayConfigIDUpgradeByLevel(int level);//升级充值物品
    int getPayConfigIDQuickReborn();//快速复活充值物品
    int getPayConfigIDQuickUpgrade();//快速升级充值物品
    int getMaxLevel();
    int getMinLevel();
    bool isGet();
    int getRebornMaxCount();
    /// <summary>
    /// This offset is an allowance on the max level, as distinct from getMaxLevel.
    /// </summary>
    int getMaxLevelOffset();//最大等级偏移数
    bool isQuickUpgradeAndQuickReborn();
}
public interface IPropertyData
{
    int getPropertyDataByLevel(int level);
}
//充值的类型
public enum DealReason
{
    Unlock,         //解锁
    Upgrade,        //升级
    QuickUpgrade,   //快速升级
    QuickReborn,    //快速复活
    Other,          //其他方式
    MonId, Buy,
}
/// <summary>
/// 装备标记
/// </summary>
public static class TagString
{
    public const string Role = "role";
    public const string Package = "package";
    public const string Equipment = "equipment";
    public const string Hat = "hat";
    public const string Backpack = "backpack";
    public const string Skin = "skin";
    public const string Pet = "pet";
    public const string Collocation = "collocation";
    public const string Fish = "fish";
    public const string Fitness = "fitness";
    public const string Ship = "ship";
    public const string Rider = "rider";
    public const string Companion = "companion";
    public const string Fragment = "fragment";
    public const string Prop = "prop";
    /// <summary>
    /// Wing and Driver are capitalized, unlike the other tags. Ordinal string comparison treats
    /// "wing" as a different tag.
    /// </summary>
    public const string Wing = "Wing";
    public const string Driver = "Driver";
}
/// <summary>
/// 物品ID
/// </summary>
public enum ItemIDCustom
{
    None = 0,//无目标
    Diamond = 1,//钻石
    Coin = 2,//金币
    BonusCoin = 3,//友情彩蛋
    FishQun3 = 5,//小精灵
    FitnessCoin = 6,//钢镚
    血包 = 10,
    Pet_Skill = 11,//宠物技能
    Magnet = 20,//磁力
    RideShard = 21,//坐骑碎片
    Box = 120,

    Pet = 18001,//宠物

    Task_start = 18100,//任务系列

    BonusAdd = 19101,//奖励活动——彩蛋
    CoinAdd = 19102,//奖励活动——金币

    Suipian1 = 51,
    PetNet = 70,//渔网

    Fish1 = 71,//捕获的鱼

    成就点 = 100,

    Fitness = 201,//小金人

    ToyCard2 = 202,//收集道具
    ToyCard3 = 203,//收集道具
    ToyCard4 = 204,//收集道具
    Physical = 240,

    /// <summary>
    /// The *_Start members mark the first id of a series. Later ids in the series are counted up
    /// from them, so they must not overlap the next start.
    /// </summary>
    SceneID_Start = 301,//场景系列
    人物血量 = 401,//人物血量上线

    Resurrect = 800,//复活

    Lottery = 801,//抽奖

    Free_Game = 802,

    Level_Star = 804,	//关卡星级

    Car = 805,
    Boomb = 806,
    Grass = 807,
    Time = 808,
    Oil = 820,

    Equip_Start = 850,//装备系列

    Skin_Start = 900,//皮肤系列

    Rider_Start = 930,//驾驶系列

    Snow_Board = 960,

    /// <summary>
    /// Role_UI is derived from this value: 1000 + 4 = 1004. Moving Role1 moves Role_UI too.
    /// </summary>
    Role1 = 1000,
    HpRecover = 1001,//生命恢复
    YiJiBiSha = 1002, //出现必杀福猪	
    PAOZHU = 1003,   //跑猪技能 

    Role_UI = Role1 + 4,

    ReelStart = 1020,
    FragmentStart = 1040,

    WeaponStart = 1100,//武器
    Weapon = 4001,

    /// <summary> 关卡id </summary>
    GameLevel = 1150,//关卡骰子
    Egg = 1160,//六一儿童节彩蛋

    VIP = 5001,

    /// <summary>
    /// BonusId and CoinsId share the numbers 19101 and 19102 with BonusAdd and CoinAdd. A switch
    /// cannot hold both names of a pair. Casting 19101 back to the enum may print either name.
    /// </summary>
    BonusId = 19101,
    CoinsId = 19102,
    HPId = 19103,
    张小杰=103,

    /// <summary>
    /// 红包炸弹 shares 808 with Time, so the two cannot be told apart once cast to an int.
    /// </summary>
    红包炸弹=808,

    实物转盘消耗=300,
    在线领取奖励 = 3000,
    导演的礼物 = 3001,

    翻牌界面消耗 =3002,

    重新录制=3003,

    兑换券瓦努阿图 = 2000,
    兑换券加拿大 = 2001,
    兑换券澳大利亚 = 2002,
    兑换券斯里兰卡 = 2003,
    兑换券古巴 = 2004,
    兑换券泰国 = 2005,
    兑换券日本 = 2006,
    话费=2007,
    红包 = 2008,

    #region 检查外部方法
    Skill = 150,
    /// <summary>
    /// Package shares 120 with Box, so the two cannot be told apart once cast to an int.
    /// </summary>
    Package = 120,
    Hat = 400,
    Backpack = 500,
    Collocation = 600,
    Fish = 1200,
    Ship = 1300,
    Companion = 1400,
    Wing = 9001,
    Mount = 8001,
}
#endregion
/// <summary>
/// 付费点位置
/// </summary>
public enum PayPosCustom
{
    /// <summary> 自动 </summary>
    AUTO = -3,
    /// <summary>
    /// The negative values are sentinels, not real pay points. Real positions start at 1.
    /// </summary>
    UnDefine = -2,
    /// <summary> 无目标 </summary>
    None = -1,
    /// <summary> 广告 </summary>
    AD = 1,
    /// <summary> 选人界面 </summary>
    选人界面 = 2,
    ///// <summary> 武器界面 </summary>
    武器界面 = 3,
    /// <summary> 宠物界面 </summary>
    宠物界面 = 4,
    /// <summary> 坐骑界面 </summary>
    坐骑界面 = 5,
    /// <summary> 换肤界面 </summary>
    换肤界面 = 6,
    /// <summary> 选关界面 </summary>
    选关界面 = 7,
    /// <summary> 关前推送界面 </summary>
    关前推送界面 = 8,
    /// <summary> 结算推送界面 </summary>
    结算推送界面 = 9,
    /// <summary> 角色升级 </summary>
    升级界面 = 10,
    /// <summary> 游戏中升级 </summary>
    游戏中升级界面 = 11,
    /// <summary> 商店界面 </summary>
    商店界面 = 12,
    /// <summary> 十连抽界面 </summary>
    十连抽界面 = 13,
    /// <summary> 大转盘界面 </summary>
    大转盘界面 = 14,
    /// <summary> VIP界面 </summary>
    VIP界面 = 15,
    /// <summary> 运行界面 </summary>
    运行界面 = 16,
    /// <summary> 死亡复活界面 </summary>
    死亡复活界面 = 17,
    /// <summary> 提升能力界面 </summary>
    提升能力界面 = 18,
    /// <summary> 账号升级界面 </summary>
    账号升级界面 = 19,
    /// <summary> 掉落礼包 </summary>
    掉落礼包 = 20,
    /// <summary> 大礼包界面 </summary>
    大礼包界面 = 21,
    /// <summary> 关卡结算界面 </summary>
    关卡结算界面 = 22,
    翻牌界面 = 23,
    结束重新开始游戏界面 = 24,
    装备界面 = 30,
    试衣间 = 31,
    在线奖励界面 = 32,
    热气球界面 = 33,
    船界面 = 34,
    全明星赛入口=35,
    导演的礼物界面 = 36,
    重走世界尽头入口=37,


    学习技能界面 = 38,
    实物转盘界面 = 39,

    重新录制 = 40,

    购买红包炸弹 = 41,

    装扮界面 = 42,

    帽子界面 = 43,

    背包界面 = 44,

    鱼界面 = 45,

    春日防卫队界面 = 46,

    春日防卫队升级界面 = 47,

    船升级界面=48,

    春日防卫队主界面 = 49,

    提升战力界面 = 50,

    提示界面 = 51,

    活动界面 = 52,
    捕鱼争霸赛详情界面 = 53,//捕鱼争霸赛详情界面
    道具购买界面 = 54,//道具购买界面
    继续追击界面 = 55,
    备战界面=56,

    主界面=57,
    关卡详情界面 = 58,
    体力界面 = 59,//购买/恢复体力-主界面
    宠物小视频界面 = 60,

    武器小视频界面 = 61,
    选关宠物浮动界面 = 62,
    选关宠物固定界面 = 63,
    已拥有界面 = 64,
    翅膀界面 = 65,

    选关守望先锋界面 = 66,
    选关翅膀界面 = 67,
    Buy_FlyEquip = 68,



    /// <summary>
    /// Push transitions use a separate block from 100, which leaves room for more screens below it.
    /// </summary>
    推送封面到选人 = 100,
    推送选人到宠物 = 101,
    推送选人到武器 = 102,
    推送游戏到主菜单 = 103,
    /// <summary> 推送大地图界面到主菜单 </summary>
    推送大地图到主菜单 = 104,
    推送loading到封面 = 105,
    推送游戏到大地图 = 106,
    推送选人到大地图 = 107,
}

public enum TypeButtonPay
{
    None = 0,
    /// <summary>
    /// Unlock starts at 1 because None takes 0. DealReason starts Unlock at 0, so do not cast
    /// between the two enums.
    /// </summary>
    Unlock,
    Upgrade,
    Reborn,
    QuickUpgrade,
    QuickReborn,
    Buy, OneKeyMaxLevel, ONLY_COUNT, GROWING_COST, GROWING_VIDEO, buyPromotion, support, Singleable_ShopCoral, Repeatable,
}

//平台类型
public enum TypeIOSPayIdentifier
{
    专属腰带 = 7,
    捕王机甲 = 8,
    超强铠甲 = 9,
    超强觉醒 = 10,
    凯兽合体 = 12,
    铠甲合体 = 13,
    /// <summary>
    /// VIP is 0 even though it is declared last. The numbers skip 11.
    /// </summary>
    VIP = 0,
}

//加载资源的类型
public enum TypeLoad
{
    Intelligent,    //智能加载
    Manually,       //手动加载
}
//特殊模式类型
public enum TypeModelSpecial
{
    /// <summary>
    /// This 经典模式 is 501, not the 3 used by GameModel.经典模式. The two enums cannot be cast into each
    /// other.
    /// </summary>
    经典模式 = 501,
    Boss争霸 = 502,
}
//道具类型
public enum TypeProp
{
    /// <summary>
    /// 双倍分数
    /// </summary>
    Double = 3,
    /// <summary>
    /// 护盾
    /// </summary>
    Shield,
    /// <summary>
    /// 清屏
    /// </summary>
    Clear,
}
//计时器类型
public enum TypeTimer
{
    /// <summary> 时:分:秒 </summary>
    Hours_Minuts_Seconds,
    /// <summary> 分:秒 </summary>
    Minuts_Seconds,
    /// <summary> 秒 </summary>
    Seconds,
}
//视频类型
public enum TypeVideo
{
    None,
    Diamond,    //钻石
    Coin,       //金币
}

//视频广告类型
public enum TypeVideoAD
{
    /// <summary>
    /// 抽奖界面
    /// </summary>
    抽奖界面 = -13,
    /// <summary>
    /// 人物页面
    /// </summary>
    人物页面 = -12,
    /// <summary>
    /// 游戏页面
    /// </summary>
    游戏页面 = -11,
    /// <summary>
    /// 死亡复活
    /// </summary>
    死亡复活 = -10,
    /// <summary>
    /// 商城
    /// </summary>
    商城 = -9,
    /// <summary>
    /// 选人界面
    /// </summary>
    选人界面 = -8,
    /// <summary>
    /// 计费不足提示
    /// </summary>
    计费不足提示框 = -7,
    /// <summary>
    /// 结算界面
    /// </summary>
    结算界面 = -6,
    /// <summary>
    /// 封面奖励
    /// </summary>
    封面 = -4,
    /// <summary>
    /// 宠物界面
    /// </summary>
    宠物界面 = -3,
    /// <summary>
    /// 追加奖励
    /// </summary>
    推送 = -2,
    /// <summary>
    /// 建造界面
    /// </summary>
    建造界面 = -1,
    /// <summary>
    /// 封面插屏
    /// </summary>
    封面插屏 = 1,
    /// <summary>
    /// 人物插屏
    /// </summary>
    人物插屏 = 2,
    /// <summary>
    /// 选人插屏
    /// </summary>
    选人插屏 = 3,
    /// <summary>
    /// 建造插屏
    /// </summary>
    建造插屏 = 4,
    /// <summary>
    /// 结算插屏
    /// </summary>
    结算插屏 = 5,
    /// <summary>
    /// 每日任务插屏
    /// </summary>
    每日任务插屏 = 6,
    /// <summary>
    /// 成就插屏
    /// </summary>
    成就插屏 = 7,
    /// <summary>
    /// 抽奖插屏
    /// </summary>
    抽奖插屏 = 8,
    /// <summary>
    /// 暂停插屏
    /// </summary>
    暂停插屏 = 9,
    /// <summary>
    /// 排行榜插屏
    /// </summary>
    排行榜插屏 = 10,
    Banner, TYPE_PAUSE_AD, LevelComplete, 角色, 免费升级, Resurrect, STICKER, VIDEOUNLOCKROLE, PickMore, NewRoleUp, LotteryUIOpenAD, LOTTERYFREECOIN, NoviceUnlockRole, TaskUI, LevelAD2, 升级体能, 建造详情_level,
}
//iOS视频类型
public enum TypeVideoIOS
{
    Home,   //封面
    结算,    //结算
    建造,    //建造
    选人,     //选人
    角色, 体能升级弹窗,
}
//视频奖励类型
public enum TypeVideoReward 
{
    /// <summary> 金币 </summary>
    金币 = 0,
    /// <summary> 钻石 </summary>
    钻石 = 1,
    /// <summary> 随机 </summary>
    随机 = 2,
}
public delegate void CallBack_Void();
public delegate void CallBack_Void_B(bool isOk);
public delegate void CallBack_Void_callbackVB(CallBack_Void_B callbackVb);
public delegate bool Callback_B_IPayData(IPayData data);
public delegate int Callback_I_ListString(List<string> ls);
public delegate GameObject Callback_GameObject_V();
public delegate IPayData Callback_IPayData_V();
/// <summary>
/// chargeId and productIdentifier describe the purchase that result reports on.
/// </summary>
public delegate void Callback_V_BIS(bool result, int chargeId, string productIdentifier);
public delegate void Callback_V_III(int itemID, int oldLevel, int newLevel);
public delegate void Callback_Void_II(int finished, int Counted);
public delegate void CallBack_Void_I(int i);
[System.Serializable]
public delegate bool CallBack_Bool_V();
/// <summary>
/// This pairs a loaded sprite with the name it was looked up by.
/// </summary>
internal class __ImageCache
{
    public Sprite sprite;
    public string spriteName;
}
