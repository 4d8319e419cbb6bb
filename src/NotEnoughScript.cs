/*
 * Dialog that handles only BtnClose. That button plays the click sound when Sfx is 1 and closes
 * the screen manager. When the exit animation ends, NotEnough is reset to 0 and callBack runs if
 * one is set.
 */
using UnityEngine;

public class NotEnoughScript : GUIItemsManager 
{
	public delegate void callBackDelegate();
	public callBackDelegate callBack = null;
	
	
	public AudioClip _audBtnClick;
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Active)
		{
			Debug.Log("----- In Derived class event handle : "+item.name);
			
			if(item.name == "BtnClose")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
		 			AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				} 
				callBack = OnCloseBtnClick;
				_screenManager.closeScreenManager();
			}
		}
	}
	
	public override void OnExitAnimationCompleted()
	{
		DataHandlerScript.SetData("NotEnough",0);
		if(callBack != null)
			callBack();
	}
	
	void OnCloseBtnClick()
	{
		
	}
}
