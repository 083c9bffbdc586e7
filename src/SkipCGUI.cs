using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SkipCGUI:MonoBehaviour
{
	/// <summary>
	/// Button handler; ending the cutscene is left entirely to overCg on the shared interface.
	/// </summary>
	public void SkipCG()
	{
		LTUIInterface.instance.mInf.overCg();
	}
}
