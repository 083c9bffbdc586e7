/// <summary>
/// 事件类型，与Animator参数名，出错时查看这里
/// 实例：角色控制器参数，直接引用名通过控制器参数值控制动画
/// </summary>
public enum AnimatorEventType
{
    /// <summary>
    /// 左转向
    /// </summary>
    Turn_Left,
    /// <summary>
    /// 右转向
    /// </summary>
    Turn_Right,
    /// <summary>
    /// 跳跃
    /// </summary>
    Jump,
    /// <summary>
    /// 大跳跃
    /// </summary>
    HighJump,
    /// <summary>
    /// 滚动
    /// </summary>
    Roll,
    /// <summary>
    /// 受伤
    /// </summary>
    Hurt,
    /// <summary>
    /// 死亡
    /// </summary>
    Dead,
    /// <summary>
    /// 复活
    /// </summary>
    Resurrection,
    /// <summary>
    /// 爆发
    /// </summary>
    SpeedChange,
	/// <summary>
	///犁向上 
	/// </summary>
	Rise_To_Air,
	/// <summary>
	/// 降到地面
	/// </summary>
	Fall_To_Ground,
	/// <summary>
	/// 使用技能1
	/// </summary>
	Use_Skill,
	/// <summary>
	/// 宠物持续动作
	/// </summary>
	Pet_Idle,
	/// <summary>
	/// 玩家持续动作
	/// </summary>
	Role_Idle,
	/// <summary>
	/// 需要宠物
	/// </summary>
	Need_Pet,
	/// <summary>
	/// 任务完成
	/// </summary>
	Mission_Success,
	/// <summary>
	/// 任务失败
	/// </summary>
	Mission_Failed,
	/// <summary>
	/// 扔物品
	/// </summary>
	Throw_Obj,
	/// <summary>
	/// 受到道具效果
	/// </summary>
	Prop_Hited,
	/// <summary>
	/// 道具BUFF结束
	/// </summary>
	Prop_Buff_Over,
	/// <summary>
	/// 打开宝箱
	/// </summary>
	OpenTresure,
	/// <summary>
	/// 玩家跑
	/// </summary>
	Run,
	/// <summary>
	/// 玩家失足
	/// </summary>
	Fall,
	/// <summary>
	/// 技能
	/// </summary>
	Skill,
	/// <summary>
	/// 玩家胜利
	/// </summary>
	Role_Win_Idle,
	/// <summary>
	/// 向上攀爬
	/// </summary>
	Climp_Up,
	/// <summary>
	/// 向下攀爬
	/// </summary>
	Climp_Down,
	/// <summary>
	/// 电梯
	/// </summary>
	Elevator,
	/// <summary>
	/// 站立
	/// </summary>
	Stand,
	/// <summary>
	/// 攻击
	/// </summary>
	Attack,
	/// <summary>
	/// 特殊跳跃
	/// </summary>
	JumpSpecail,
	/// <summary>
	/// 开车
	/// </summary>
	Driver,
	/// <summary>
	/// 开车攻击
	/// </summary>
	DriverAttack,
	GAMEOVER_SUCCESS, GAMEOVER_FAIL,
}
