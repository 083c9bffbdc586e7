/*
 * A guide panel that shows one guide image at a time. Show opens it through the panel manager,
 * moves it to local z -5000, and activates only showObjs[index]. The close button hides the panel
 * and then runs the callback passed to Show.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class GuideShowObject
{
	public string key;
	public GameObject[] showObjects;
	public bool isAnim = false;
}

public class UIGuide : UPanelBase<UIGuide> {
	public const string Name = "UIGuide";
	public GameObject[] showObjs;
	public GameObject bacObj;
	
	public static UIGuide instance{
		get{
			return Instance;
		}
	}
	
	public new static void Show(int index, CallBack_Void _callBack){
		Debug.Log("UIGride index" +index);
		USingletonMono<UPanelManager>.Instance.OpenPanel(Name);
		UI_TransformExtension.setLocalZ(instance.transform, -5000);
		//显示引导图
		instance.Init(index, _callBack);
	}
	//回调
	CallBack_Void closeAction;
	
	public override void _OnDisable ()
	{
		base._OnDisable ();
	}
	
	//初始化
	void Init(int index, CallBack_Void _callBack){
		// Assigns the panel's back handler a method that only logs.
		specialBackFunction = DontClose;
		
		//回调点击事件
		closeAction = _callBack;
		for (int i = 0; i < showObjs.Length; i++) {
			// An index outside the array leaves every image hidden.
			if(i == index)
				showObjs[i].SetActive(true);
			else
				showObjs[i].SetActive(false);
		}
	}

	
	void DontClose(){
		Debug.Log("DontClose");
	}
	
	//关闭了
	public void OnClose(){
	}

	//引导界面关闭按钮
	public void OnCloseBtn(){
		USingletonMono<UPanelManager>.Instance.HidePanel(Name);
		if(closeAction != null){
			closeAction();
		}
	}
}
