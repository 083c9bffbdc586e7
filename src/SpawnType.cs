/// <summary>
/// 集群类型
/// </summary>
public enum SpawnType
{
	/// <summary>
	/// 石块1
	/// </summary>
	Shikuai1 = 0,
	/// <summary>
	/// 石块2
	/// </summary>
	Shikuai2 = 1,
	/// <summary>
	/// 石块3
	/// </summary>
	Shikuai3 = 2,
	/// <summary>
	/// 跳台
	/// </summary>
	Tiaotai = 3,
	/// <summary>
	/// 金币
	/// </summary>
	Gold = 4,
	/// <summary>
	/// 固定屁蛇
	/// </summary>
	Gudingpxie = 5,
	/// <summary>
	/// 气球炸弹
	/// </summary>
	Qiqiuzhadan = 6,
	/// <summary>
	/// 蓝色大象
	/// </summary>
	Lansedaxiang = 7,
	/// <summary>
	/// 小码头
	/// </summary>
	Xiaomatou = 8,
	/// <summary>
	/// 移动饿鱼
	/// </summary>
	Yidongeyu = 9,
	/// <summary>
	/// 固定饿鱼
	/// </summary>
	Gudingeyu = 10,
	/// <summary>
	/// 小黄鸭
	/// </summary>
	Xiaohuangya = 11,
	/// <summary>
	/// 跳出水面青蛙
	/// </summary>
	Tiaochushuimianqingwa = 12,
	/// <summary>
	/// 鱼网
	/// </summary>
	Yuwang = 13,
	/// <summary>
	/// 水雷
	/// </summary>
	Shuilei = 14,
	/// <summary>
	/// 鱼群
	/// </summary>
	Yuqun = 15,
	/// <summary>
	/// 蝠母
	/// </summary>
	Fumu = 16,
	/// <summary>
	/// 新飘
	/// </summary>
	Xinbiao = 17,
	/// <summary>
	/// 雪山烟识1
	/// </summary>
	Shandongyanshi1 = 18,
	/// <summary>
	/// 雪山烟识2
	/// </summary>
	Shandongyanshi2 = 19,
	/// <summary>
	/// 宝石依偎1
	/// </summary>
	Shizhu1 = 20,
	/// <summary>
	/// 宝石依偎2
	/// </summary>
	Shizhu2 = 21,
	/// <summary>
	/// 钟乳石
	/// </summary>
	Zhongrushi = 22,
	/// <summary>
	/// 石人鱼
	/// </summary>
	Gudingshirenyu = 23,
	/// <summary>
	/// 戴棋青蛙
	/// </summary>
	Daijiqingwa = 24,
	/// <summary>
	/// 石人花1
	/// </summary>
	Shirenhua1 = 25,
	/// <summary>
	/// 漂浮水牌
	/// </summary>
	Piaofumuban = 26,
	/// <summary>
	/// 海豚
	/// </summary>
	Haitun = 27,
	/// <summary>
	/// 石人花2
	/// </summary>
	Shirenhua2 = 28,
	/// <summary>
	/// 鲨鱼头
	/// </summary>
	ShaYuTou = 29,
	/// <summary>
	/// 海豚头
	/// </summary>
	HaitunTou = 30,
	/// <summary>
	/// 回动饱蟹
	/// </summary>
	HuidongPanxie = 31,
	/// <summary>
	/// 回动饿鱼
	/// </summary>
	HuidongEyu = 32,
	/// <summary>
	/// 移动石人鱼
	/// </summary>
	YidongShirenyu = 33,
	/// <summary>
	/// 移动石人鱼红
	/// </summary>
	YidongShirenyuHong = 34,
	/// <summary>
	/// 移动石人鱼兰
	/// </summary>
	YidongShirenyuLan = 35,

	/// <summary>
	/// Boss
	/// </summary>
	Boss1 = 36,

	/// <summary>
	/// Values are stored in level data; never renumber existing entries.
	/// </summary>
	上跳石头 = 37,

	下滑单道木牌 = 38,
	下滑双道木牌 = 39,
	下滑三道木牌 = 40,

	下滑树 = 41,

	大渔网 = 42,
	大石头1 = 43,
	大石头2 = 44,
	小石头门 = 45,
	大石头门 = 46,

	木桶 = 47,

	加速带 = 48,
	单道障碍树 = 49,
	单道上走树 = 50,
	三道下滑树 = 51,
	汉堡 = 52,
	NPC小人 = 53,


    // 必须是连续54个枚举才能保证关卡数据中跳过超过54的枚举
    /// <summary>
    /// 障碍物
    /// </summary>
    障碍物 = 54,
    /// <summary>
    /// 收集物
    /// </summary>
    收集物 = 55,
    /// <summary>
    /// 道具
    /// </summary>
    道具 = 56,

    /// <summary>
    /// Num is followed by more members, so it is not a count of the enum.
    /// </summary>
    Num = 57,

    道具赛道具 = 58,

    小怪 = 59,

    /// <summary>
    /// Append new types after the last value to keep saved numbers valid.
    /// </summary>
    Fish = 60,
    /// <summary>
    /// 防守关障碍物
    /// </summary>
    防守关障碍物 = 61,
}
