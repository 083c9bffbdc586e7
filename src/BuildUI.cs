/*
 * A panel wrapper: Show opens it by name through the panel manager, and OnClose hides it.
 */
using UnityEngine;

public class BuildUI : UPanelBase<BuildUI> {

	public const string c_name = "BuildUI";

	public static void Show()
	{
		USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
	}

	public void OnClose()
	{
		base.HidePanelSelf ();
	}
}
