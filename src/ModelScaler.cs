/*
 * Animates a model's local scale toward a target size over time, one tween per model. The lazily
 * created singleton owns a hidden persistent GameObject and a map from model to tween. Each
 * ScaleMode call cancels any earlier tween for that model, adds a ModelScaleUtils component to the
 * shared object and starts it. The component reports back through ScaleComplete, which removes the
 * entry and schedules the component's destruction.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelScaleUtils : MonoBehaviour 
{
	private GameObject targetObj = null;
	private Vector3 targetSize = Vector3.one;
	private bool startScale = false;
	public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

	private float startTime = 0; 
	private Vector3 originalScaleVec = Vector3.one;
	public void ScaleModel(GameObject model, Vector3 size)
	{
		targetObj = model;
		targetSize = size;
		originalScaleVec = model.transform.localScale;
		startTime = Time.time;
		startScale = true;
	}

	void Update()
	{
		if (!startScale) return;
		if(targetObj != null)
		{
			// Interpolates with the curve value at the elapsed seconds. The default curve past its
			// last key holds 1, which gives exactly targetSize, for example after 1 second.
			targetObj.transform.localScale = originalScaleVec + scaleCurve.Evaluate(Time.time - startTime) 
				* (targetSize - originalScaleVec);
			// Unity's Vector3 equality is approximate, so nearly reaching the target is enough to
			// finish.
			if (targetObj.transform.localScale == targetSize)
			{
				startScale = false;
				ModelScaler.instance.ScaleComplete(targetObj);
			}
		}
		else
		{
			// The model was destroyed before the tween ended: its entry and this component go too.
			ModelScaler.instance.ScaleComplete(targetObj);
		}
	}

	/// <summary>
	/// Stops updates at once, while the component itself is removed 0.1 seconds later.
	/// </summary>
	public void destroyThis()
	{
		startScale = false;
		targetObj = null;
		Destroy(this, 0.1f);
	}

}

public class ModelScaler 
{
	private static ModelScaler _instance;
	private GameObject scalerObj = null;
	private Dictionary<GameObject, ModelScaleUtils> modelList = null;
	/// <summary>
	/// Removing inside the foreach is acceptable here only because the loop breaks right after.
	/// </summary>
	public void ScaleComplete(GameObject model)
	{
		foreach (KeyValuePair<GameObject, ModelScaleUtils> kp in modelList)
		{
			if(kp.Key == model)
			{
				kp.Value.destroyThis();
				modelList.Remove(kp.Key);
				break;
			}
		}
	}

	private void CheckIsNeedBreak(GameObject model)
	{
		foreach (KeyValuePair<GameObject, ModelScaleUtils> kp in modelList)
		{
			if (kp.Key == model)
			{
				if (kp.Value == null)
				{
					continue;
				}
				kp.Value.destroyThis();
				modelList.Remove(kp.Key);
				break;
			}
		}
	}

	/// <summary>
	/// Any running tween on the same model is cancelled first, so a second call restarts from the
	/// model's current scale. A null curve keeps the component's default 0-to-1 linear curve.
	/// </summary>
	public void ScaleMode(GameObject model,Vector3 size,AnimationCurve animCurve = null)
	{
		CheckIsNeedBreak(model);
		ModelScaleUtils scaleUtils = scalerObj.AddComponent<ModelScaleUtils>();
		if (scaleUtils != null)
		{
			if (animCurve != null) scaleUtils.scaleCurve = animCurve;
			modelList.Add(model, scaleUtils);
			scaleUtils.ScaleModel(model,size);
		}
	}

	public static ModelScaler instance 
	{
		get
		{
			if (_instance == null)
				_instance = new ModelScaler();
			return _instance;
		}
	}


	private ModelScaler()
	{
		scalerObj = new GameObject();
		// Keeps the host object, and with it every running tween component, alive across scene
		// loads.
		GameObject.DontDestroyOnLoad(scalerObj);
		scalerObj.name = "ModelScaler";
		modelList = new Dictionary<GameObject, ModelScaleUtils>();
	}
}
