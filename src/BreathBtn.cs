using UnityEngine;
using DG.Tweening;

public class BreathBtn : MonoBehaviour {
	[HowinInspectorLabel("缩放倍数")]
	public float size = 1.2f;
	[HowinInspectorLabel("缩放时间")]
	public float time = 1f;
	public AnimationCurve curve;

	Tweener tween;
	
	/// <summary>
	/// Scales from the current scale to size times it and repeats forever; e.g. 1 becomes 1.2 with
	/// the defaults.
	/// </summary>
	void OnEnable()
	{
		Vector3 originalScle = transform.localScale;
		
		tween = transform.DOScale(originalScle * size, time).SetEase(curve).SetLoops(-1);
	}
	
	void OnDisable()
	{
		// Rewound to the scale it started from and killed on disable, so that re-enabling neither
		// starts from an enlarged scale nor stacks a second looping tween.
		tween.Rewind();
		tween.Kill();
	}
	
}
