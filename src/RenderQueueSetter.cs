/*
 * Keeps the render queue of this object's Renderer material equal to renderQueue, set on Awake and
 * reapplied in Update whenever the value changes.
 */
using UnityEngine;

public class RenderQueueSetter : MonoBehaviour {

	private int lastRenderQueue;

	public int renderQueue = 3100;//设置的模型层级
	public bool isSpine;//是否是spine动画
	public void Awake()
	{
		lastRenderQueue = renderQueue;
		gameObject.GetComponent<Renderer>().material.renderQueue = renderQueue;
	}

	void Update () {
		if(lastRenderQueue != renderQueue)
		{
			lastRenderQueue = renderQueue;
			// For Spine the shared material is written, so every renderer sharing it changes too.
			if(isSpine)
				gameObject.GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
			else
				gameObject.GetComponent<Renderer>().material.renderQueue = renderQueue;
		}
	}
}
