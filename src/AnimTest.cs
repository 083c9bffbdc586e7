/*
 * Context-menu helper that plays stateName on layer 0 from normalized time, then samples it
 * immediately.
 */
using UnityEngine;

public class AnimTest : MonoBehaviour {

	public Animator playerAnimator;
	//动画名称
	public string stateName;
	//动画播放时间
	public float time;

	[ContextMenu("播放动画")]
	void PlayAnim()
	{
		playerAnimator.Play(stateName,0,time);
		//使用Animator.Update立即更新动画状态到update之前
		playerAnimator.Update(0.0f);
	}
}
