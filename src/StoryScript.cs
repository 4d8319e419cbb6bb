/*
 * Story screen controls. BackBtn, which plays the click sound when Sfx is 1, and the Escape key
 * both hide the story view through the game menu's SetStory(0), load the OptionGUI screen and set
 * callBack to null. This class only ever sets callBack to null, so OnExitAnimationCompleted does
 * nothing unless other code assigns it.
 */
using UnityEngine;

public class StoryScript : GUIItemsManager
{
	 public GameObject _goGameMenu;
	 public delegate void callBackDelegate();
	 public callBackDelegate callBack = null;
	
	 public AudioClip _audBtnClick;
	 void Start () 
	{
		Init();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{	
		if(meState == eGUI_ITEMS_MANAGER_STATE.Active)
		{
			Debug.Log("----- In Derived class event handle : "+item.name);
		
			if(item.name == "BackBtn")
			{
				if(DataHandlerScript.GetDataInt("Sfx")==1)
				{
		 			AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				_goGameMenu.GetComponent<OptionMenuScript>().SetStory(0);
                _screenManager.LoadScreen("OptionGUI");	
				callBack = null;
			}
			
		}
			
	}
	
	public override void OnExitAnimationCompleted()
	{
		if (callBack != null)
			callBack();
		
	}
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			{
				_goGameMenu.GetComponent<OptionMenuScript>().SetStory(0);
				_screenManager.LoadScreen("OptionGUI");	
				callBack = null;
			}
				
		
	}
}
