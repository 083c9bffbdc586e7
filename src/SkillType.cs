/// <summary>
/// 道具类型
/// 注意：如果在这里增加新的枚举，请将新增加的枚举往后面加，不要改变枚举顺序，否则会导致保存的技能出错
/// </summary>
public enum SkillType
{
    /// <summary>
    /// 空
    /// </summary>
    NONE,

    /// <summary>
    /// 巨人
    /// </summary>
    GrowUp,
    
    /// <summary>
    /// 宠物磁铁
    /// </summary>
    MAGNET,
    
    /// <summary>
	/// 加速
    /// </summary>
    SPEEDUP,
    
    /// <summary>
    /// 宠物飞行 
    /// </summary>
    FLY_BY_PET,
    
    /// <summary>
    /// 消灭障碍
    /// </summary>
    CLEANOBSTACLE,

    /// <summary>
    /// 护盾
    /// </summary>
    SHIELD,
    
    /// <summary>
    /// 障碍变金币
    /// </summary>
    OBSTACLE_TO_GOLD,

    /// <summary>
    /// 飞行
    /// </summary>
    FLY_BY_ITEM,


    /// <summary>
    /// 骑司机
    /// </summary>
    RIDE_DRIVER,

    /// <summary>
    /// 骑虎
    /// </summary>
    RIDE_TIGER,

    /// <summary>
    /// 音乐改变
    /// </summary>
    ChangeMusic,
    /// <summary>
    /// 雪球
    /// </summary>
    SnowBall,
    /// <summary>
    /// 音乐技能
    /// </summary>
    SkillMusic,
    /// <summary>
    /// 加倍金币
    /// </summary>
    DoubleCoin,
	/// <summary>
	/// 船吃货
	/// </summary>
	ShipEat= 16,
	/// <summary>
	/// 船喷火
	/// </summary>
	ShipFire= 17,
}
