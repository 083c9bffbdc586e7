/*
 * Turns a click on the character into a reaction: an animation picked from two, an occasional
 * voice line, and a count of head clicks that switches the model to a special head animation.
 * Awake wires OnBtnClick to the required Button, and OnDestroy unwires it. Each click keeps or
 * re-picks the animation and finds the model controller once, caching it. PlayerClick then plays
 * the animation, may play a sound, and updates the head count.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BearPlayerBtn : MonoBehaviour {

	[HowinInspectorLabel("爱心组对象")]
	public RoleSelectUI group;
	[HowinInspectorTag("头部重击参数")]
	[HowinInspectorBoxStart(false)]
	[HowinInspectorLabel("头部重击次数")]
	public int headWeightCount = 3;
	[HowinInspectorBoxEnd]
	[HowinInspectorLabel("头部重击动画数量")]
	public int headWeightAnimCount = 2;
	
	[HowinInspectorLabel("动画点击类型")]
	public HomeLoveClickType clickType;
	
	[HowinInspectorLabel("播放动画1")]
	public string anim;
	[HowinInspectorLabel("播放动画2")]
	public string anim2;
	private string randomAnim;

	[HowinInspectorLabel("随机动画间隔")]
	public float randomAnimTimeGap = 0f;
	private float randomAnimTime = 0f;

	[HowinInspectorLabel("声音")]
	public string sound;

	[HideInInspector]
	public int curRoleId;
	Button selfBtn;
	UIPlayerModelController modelAnim;
	
	void Awake()
	{
		
		selfBtn = GetComponent<Button>();
		
		selfBtn.onClick.AddListener(OnBtnClick);
	}
	
	void OnDestroy() 
	{
		selfBtn.onClick.RemoveListener (OnBtnClick);
	}
	
	void OnBtnClick() 
	{
		// A new animation is picked only when no gap is set, when the gap has passed since the
		// last click, or when none has been picked yet. Every click restarts the timer, so with a
		// 2 s gap, clicks at 0, 1.5 and 3 s all keep the first pick.
		if(randomAnimTimeGap <= 0 || randomAnimTimeGap+randomAnimTime <= Time.time || string.IsNullOrEmpty(randomAnim))
		{
			randomAnim = GameUtils.RandomString(anim, anim2);
		}
		randomAnimTime = Time.time;
		
		// The controller is cached. The role model from ModelShow is tried first, then the one
		// from the role-select UI.
		if(modelAnim == null)
		{
			modelAnim = ModelShow.Instance.GetModelController("role");
		}
		if(modelAnim == null)
		{
			modelAnim = RoleSelectUI.Instance.roleModelHelper.GetModelController();
		}
		
		PlayerClick(clickType, randomAnim, sound);
	}
	
	/// <summary>
	/// 玩家点击角色
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="anim">Animation.</param>
	/// <param name="sound">Sound.</param>
	public void PlayerClick(HomeLoveClickType type, string anim, string sound)
	{
		PlayAnim(anim);//大熊动画
		
		curRoleId = DataManager.getDataCurrent(UDataType.ROLE);
		
		
		if(curRoleId != -1)
		{
			// The integer Range excludes 11, so only 8, 9 and 10 pass, giving a 3 in 10 chance of
			// the touch voice.
			if(UnityEngine.Random.Range(1,11) > 7)
				PlaySound(curRoleId, "touchSound");
		}
		else
		{
			HowinLog.Error("当前roleId错误");
		}
		CheckHeadWeight(type, anim);
	}
	
	/// <summary>
	/// 播放语音
	/// </summary>
	/// <param name="roleId">Role identifier.</param>
	/// <param name="sound">Sound.</param>
	public void PlaySound(int roleId, string sound)
	{
		UIRoleSoundManager.Instance.PlaySound(roleId, sound);
	}
	
	/// <summary>
	/// 播放动画
	/// </summary>
	/// <param name="anim">Animation.</param>
	protected void PlayAnim(string anim)
	{
		modelAnim.PlayAnim(anim);
	}

	void InitHeadWeight()
	{
		headWeightCountCurr = 0;
	}
	
	/// <summary>
	/// Static, so every instance of this button shares one head count; a click of any other type
	/// resets it to 0.
	/// </summary>
	static int headWeightCountCurr;
	float headWeightGapTimeCurr;
	void CheckHeadWeight(HomeLoveClickType type, string normalAnim)
	{
		if(headWeightAnimCount <= 0) return;
		
		if(type == HomeLoveClickType.头部)
		{
			headWeightCountCurr ++;
			// Below the threshold the normal type 0 is set. Exactly at it, a random type from 1 to
			// headWeightAnimCount plays with its sound. Clicks past it change nothing until a
			// non-head click resets the count.
			if(headWeightCountCurr < headWeightCount) 
			{
				SetHeadWeightType(0);
			}
			else if(headWeightCountCurr == headWeightCount)
			{
				print("headWeightCount: " + headWeightCount);
				SetHeadWeightType((UnityEngine.Random.Range(0, headWeightAnimCount) + 1));
				PlaySound(curRoleId, "bitDownSound");
			}
		}
		else 
		{
			SetHeadWeightType(0);
			InitHeadWeight();
		}
	}
	
	/// <summary>
	/// 设置多动画模型间的切换
	/// </summary>
	/// <param name="ind">Ind.</param>
	protected void SetHeadWeightType(int ind)
	{
		modelAnim.SetHeadWeightType(ind);
	}
	
	/// <summary>
	/// 拿到当前动画的持续时间
	/// </summary>
	/// <returns>The length.</returns>
	protected float GetCurrAnimLength()
	{
		return modelAnim.GetCurrAnimLength();
	}
	
	
}
