/// <summary>
/// 在新手引导中使用的道具枚举
/// 顺序必须与SkillType一致，否则guidestep转换时会出错
/// </summary>
public enum TempSkillTypeV2
{
	/// <summary>
	/// Values are positional. Insert nothing in the middle; append at the end only.
	/// </summary>
	None,

	SpeedUp,

	Fly,

	Magnet,

	GrowUp,

	ClearObstacle,

    /// <summary>
    /// 复活
    /// </summary>
    Resurrect,
    /// <summary>
    /// 死后继续
    /// </summary>
    DeathGoOn,
    /// <summary>
    /// 障碍物转金币
    /// </summary>
    ObstacleToGold,
    /// <summary>
    /// 护盾
    /// </summary>
    Shield,
    /// <summary>
    /// 改变音乐
    /// </summary>
    ChangeMusic,
    /// <summary>
    /// 双倍金币
    /// </summary>
    DoubleCoin,
    /// <summary>
    /// 导演卡
    /// </summary>
    DirectorCard,
    /// <summary>
    /// 吸引磁铁
    /// </summary>
    SkillMagnet,
    /// <summary>
    /// 雪球
    /// </summary>
    SnowBall,
    /// <summary>
    /// 音乐技能
    /// </summary>
    SkillMusic,
	/// <summary>
	/// 船吃货
	/// </summary>
	ShipEat,
	/// <summary>
	/// 船喷火
	/// </summary>
	ShipFire,
}
