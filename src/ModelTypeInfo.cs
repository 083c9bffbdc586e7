/*
 * Inspector data for one model; Init caches the model's parent transform and that parent's
 * starting local position.
 */
using UnityEngine;

[System.Serializable]
public class ModelTypeInfo {

	public GameObject gameObj;
	public Texture[] levelTex;
	public Vector3[] pos;
	[HideInInspector]
	public Transform parent;
	[HideInInspector]
	public Vector3 originPos;
	public int type = 0;

	public void Init() {
		parent = gameObj.transform.parent;
		originPos = parent.localPosition;
	}
}
