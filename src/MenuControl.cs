/*
 * On Awake, runs a static once-per-process init guard, then loads scene sounds and logs that it
 * did.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour {

	static bool isInit = false;

	void Awake()
	{
		GlobalInit();
		USoundManager.LoadScene();
		HowinLog.Log("Sound LoadScene Menu");
	}

	void GlobalInit()
	{
		if (isInit) return;
		
		isInit = true;
	}
}
