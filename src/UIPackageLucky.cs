/*
 * Lucky gift package panel reached through a static instance set in Awake; Show stores the
 * callback, initialises the package and plays the open sound only when a music manager exists.
 */
using UnityEngine;

public class UIPackageLucky : UIPackageBasic {

	public const string c_name = "UIPackageLucky";

	private static UIPackageLucky instance;

	private CallBack_Void_B m_callback = null;


	public UIModelHelper m_model;

	public  void Awake()
	{
		instance = this;
	}

	static public void Show(CallBack_Void_B callback = null)
	{
		instance.m_callback = callback;
		instance.init(123);
 
        if (MusicManager.instance != null)MusicManager.instance.PlayPackageOpen(3);
		instance.RefreshModel();
	}

	private void RefreshModel()
	{
	}

	public override void OnClose()
	{
		PackagePushManage.resetPayPos();
		if(m_callback!=null)
		{
			// Hands the caller the inherited purchase flag after the pay position is reset.
			m_callback(m_isBuy);
		}
	}

    protected override bool isAutoClose()
    {
    	return true;
    }

}
