/*
 * Rating-prompt panel. Static Show opens it through UPanelManager, can remember a bubble object to
 * hide later, and pushes the panel forward on local z. While the panel is enabled, the back action
 * runs OnClose and the show time is saved. Choosing to review sends the player to the store for
 * the platform and sets a persisted never-rate-again flag. Both reviewing and closing hide the
 * remembered bubble.
 */
using System;
using Data;
using Howin;
using UnityEngine;
using UnityEngine.UI;
using UTools;

public class GPCommentUI : UPanelBase<GPCommentUI> {
	
	const string c_name = "GPCommentUI";
	static GameObject EvaluteBubble;

	public int maxRateDelays = 3;

	static GPCommentUI instance;
	public static GPCommentUI Instance { get { return instance; } private set { instance = value; } }

	public static void Show() {
		USingletonMono<UPanelManager>.Instance.OpenPanel (c_name);
		// Instance is only set in _Awake, so this relies on OpenPanel having awakened the panel
		// before it returns.
		Instance.transform.setLocalZ (-1000);
	}

	public static void Show(GameObject bubble) {
		USingletonMono<UPanelManager>.Instance.OpenPanel (c_name);
		Instance.transform.setLocalZ (-1000);
		// Kept in a static field, so it outlives this panel and a later close still hides it.
		EvaluteBubble = bubble;
	}


	public override void _Awake() {
		base._Awake ();
		Instance = this;
	}

	public override void _OnEnable() {
		base._OnEnable ();
		specialBackFunction = OnClose;
		// Stores the time the prompt was last shown, written in the invariant culture that its
		// readers parse.
		GetLocalTime = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
		Popup popup = GetComponent<Popup>();
		if (popup) popup.Open();
	}

	public void OnDisable() {
		specialBackFunction = null;
	}

	public void OnCommentClick(){
		if (!GameHelper.isIOS) {
			GMGSDK.GMGSDK.jumpToGP ();
			Debug.Log ("jump to GP!");
		} else {
			Application.OpenURL ("https://itunes.apple.com/cn/app/idYOUR_APP_ID?mt=8&action=write-review");
			Debug.Log ("jump to IOS!");
		}
		GPNeverRateAgain = 1;
		if (EvaluteBubble != null) {
			EvaluteBubble.SetActive (false);
		}
	}

	public void OnClickAdvice(){
		EvaluateComplaintUI.Show (null);
	}

	public int GPNeverRateAgain{
		get{
			return UPlayerUtils.GetInt ("NeverRateAgain", 0);
		}
		set{
			UPlayerUtils.Save ("NeverRateAgain", value);
		}
	}

	public void OnDialogClick(){
		GMGSDK.GMGSDK.showComplaintDialog ();
	}

	public string GetLocalTime{
		get{
			return UPlayerUtils.GetString ("GetLocalTime", "5/4/2000 5:57:23 PM");
		}
		set{
			UPlayerUtils.Save ("GetLocalTime", value);
		}
	}
		
	#region UI Events
	public void OnClose() {
		HidePanelSelf();
		Popup popup = GetComponent<Popup>();
		if (popup) popup.RunPopupDestroyImme ();

		if (EvaluteBubble != null) {
			EvaluteBubble.SetActive (false);
		}
	}
	#endregion

}
