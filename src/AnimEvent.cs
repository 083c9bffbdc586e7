/*
 * Logs the object's name and then deactivates the whole GameObject, so an animation event that
 * calls it hides the object.
 */
using UnityEngine;

public class AnimEvent : MonoBehaviour 
{
	/// <summary>
    /// 动画组默认状态置为非激活；根据动画组中动画状态不同，调用不同制作动画播放调用此函数
    /// </summary> 
	//动画最后一帧调用此函数
	public void SetDisable() 
	{
		print(name + " animEvent: SetDisable");
		gameObject.SetActive(false);
	}
	

}
