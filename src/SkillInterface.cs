using UnityEngine;

/// <summary>
/// Skill behaviour contract for a character. Use methods return bool to report whether the skill or
/// prop was applied. The YiJiBiSha getters supply that camera's position and look height. Init and
/// change methods build effect prefabs for the given role, pet and driver indices.
/// </summary>
public interface SkillInterface
{
    /// <summary>
    /// 双倍攻击
    /// </summary>
    /// <returns></returns>
    bool IsDoubleAttack();

    /// <summary>
    /// 使用镜头
    /// </summary>
    /// <returns></returns>
    bool IsPushSkillUseCamera();
    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    bool UseProp(TypeProp propType,float duration);
	/// <summary>
	/// 结束技能
	/// </summary>
	/// <returns></returns>
	void EndSkill();
    /// <summary>
    /// 实例化技能特效
    /// </summary>
    /// <param name="roleIndex"></param>
    /// <param name="petIndex"></param>
	void InitSkillPrefab(int roleIndex, int petIndex, int driverID,bool isDriver);
	/// <summary>
	/// 改变宠物技技能特效
	/// </summary>
	/// <param name="petIndex"></param>
	void ChangePetSkillPrefab(int petIndex);
    /// <summary>
    /// 使用技能配置
    /// </summary>
    /// <param name="skill"></param>
    /// <returns></returns>
    bool UseDriverSkill(SkillV2 skill);
    /// <summary>
    /// 使用技能配置
    /// </summary>
    /// <param name="skill"></param>
    /// <returns></returns>
    bool UseSkill(SkillV2 skill);

    /// <summary>
    /// 使用技能配置
    /// </summary>
    /// <param name="skill"></param>
    /// <returns></returns>
    bool UsePetSkill(SkillV2 skill);

	/// <summary>
	/// 使用驾驶攻击
	/// </summary>
	/// <param name="skill"></param>
	/// <returns></returns>
	bool UseDriveAttack(SkillV2 skill);

	/// <summary>
	/// 是否执行一击必杀
	/// </summary>
	/// <returns></returns>
	bool IsYiJiBiSha();

	/// <summary>
	/// 一击必杀镜头位置
	/// </summary>
	/// <returns></returns>
	Vector3 GetYiJiBiShaCameraPos();

	/// <summary>
	/// 一击必杀镜头看点高度
	/// </summary>
	/// <returns></returns>
	float GetYiJiBiShaLookHeight();
}
