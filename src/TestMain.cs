/*
 * The Inspector button runs Test, which tweens trans to local (5,0,0) over one second and plays it
 * backwards after two seconds; SetStartFunc assigns trs as the skinned mesh bones.
 */
using UnityEngine;
using DG.Tweening;

public class TestMain : MonoBehaviour 
{

	[HowinInspectorButton("设置","Test")]
	public bool bln;

	public string str;

	public SkinnedMeshRenderer ren;
	public Transform trans;

	public Transform[] trs;

	public void SetStartFunc()
	{
		// trs[0] becomes the root bone, so trs must not be empty.
		ren.rootBone = trs [0];
		ren.bones = trs;

		HowinLog.Log(ren.bones);
		HowinLog.Log(ren.rootBone);
	}

	Sequence seq;
	public void Test()
	{
		seq = DOTween.Sequence ();
		seq.Append(trans.DOLocalMove(new Vector3(5,0,0),1,false));
		// With auto-kill off the sequence survives completion, so Test1 can still rewind it.
		seq.SetAutoKill (false);
		seq.Pause ();
		seq.PlayForward ();
		Invoke ("Test1", 2);
	}

	void Test1()
	{
		seq.PlayBackwards ();
	}

	//test
	void Awake () {
		print("test awake!");
	}
}
