/*
 * Holds a particle effect and the objects it clears, both assigned in the inspector.
 */
using UnityEngine;

public class ClearGuideItem : MonoBehaviour {

	//clear掉的粒子特效
	public GameObject clearPar;
	//clear掉的物体列表
	public GameObject[] clearObjects;
}
