/// <summary>
/// Game状态
/// </summary>
public enum GameMode {
    /// <summary>
    /// 空
    /// </summary>
    None,
    /// <summary>
    /// 正常跑步状态
    /// </summary>
    NormalRun,
    /// <summary>
    /// 样条跑步状态
    /// </summary>
    SplineRun,
	/// <summary>
	/// 死亡状态
	/// </summary>
	Die,
	/// <summary>
	/// 飞行模式
	/// </summary>
	Fly,
	/// <summary>
	/// 高等跳
	/// </summary>
	HighJump,
	/// <summary>
	/// 猴子技能
	/// </summary>
	MonkeyJump,
	/// <summary>
	/// 加速
	/// </summary>
	Acc,
	/// <summary>
	/// 泰坦之力
	/// </summary>
	Titan,
	/// <summary>
	/// Boss关卡中飞船（关卡中飞不算Fly）
	/// </summary>
	BossFly,
	/// <summary>
	/// 新手向导
	/// </summary>
	Guide,
	/// <summary>
	/// 打虎
	/// </summary>
	DriveTiger,
}
