using UnityEngine;

/// <summary>
/// Options screen: music and sound on/off (each an on/off tab pair showing the saved setting),
/// the story pages, the panel texts, and back to the main menu.
/// </summary>
public class OptionGUIScript : GUIItemsManager
{
	public GameObject _goGameMenu;
	public delegate void callBackDelegate();
	public callBackDelegate callBack = null;

	public AudioClip _audBtnClick;

	void Start ()
	{
		Init();

		// Tab indices follow registration order: 0/1 music on/off, 2/3 sound on/off.
		setAsTabButton("BtnMusicOn");
		setAsTabButton("BtnMusicOff");
		setAsTabButton("BtnSoundOn");
		setAsTabButton("BtnSoundOff");
		SetMusicTabs();
		SetSoundTabs();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.STATE_READY_FOR_INPUT)
		{
			Debug.Log("----- In Derived class event handle : " + item.name);

			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
				AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
			}

			if(item.name == "BtnMusicOn")
			{
				DataHandlerScript.SetData("Music", 1);
				Camera.mainCamera.GetComponent<AudioSource>().Play();
				SetMusicTabs();
			}
			else if(item.name == "BtnMusicOff")
			{
				DataHandlerScript.SetData("Music", 0);
				Camera.mainCamera.GetComponent<AudioSource>().Stop();
				SetMusicTabs();
			}
			else if(item.name == "BtnSoundOn")
			{
				DataHandlerScript.SetData("Sfx", 1);
				SetSoundTabs();
			}
			else if(item.name == "BtnSoundOff")
			{
				DataHandlerScript.SetData("Sfx", 0);
				SetSoundTabs();
			}
			else if(item.name == "BtnStory")
			{
				_goGameMenu.GetComponent<OptionMenuScript>().SetStoryMenu();
				_goGameMenu.GetComponent<OptionMenuScript>().SetStory(1);
				_screenManager.LoadScreen("StoryGUI");
				callBack = null;
			}
			else if(item.name == "BtnControls")
			{
				_goGameMenu.GetComponent<OptionMenuScript>().setControlText(0);
			}
			else if(item.name == "BtnCredits")
			{
				_goGameMenu.GetComponent<OptionMenuScript>().setControlText(1);
			}
			else if(item.name == "BackBtn")
			{
				callBack = OnBackBtnClick;
				_screenManager.closeScreenManager();
			}
		}
	}

	public override void OnExitAnimationCompleted()
	{
		if(callBack != null)
			callBack();
	}

	// The active tab of each pair is the saved setting; an active tab takes no taps.
	void SetMusicTabs()
	{
		setTabButtonActive(0, DataHandlerScript.GetDataInt("Music") == 1);
		setTabButtonActive(1, DataHandlerScript.GetDataInt("Music") == 0);
	}

	void SetSoundTabs()
	{
		setTabButtonActive(2, DataHandlerScript.GetDataInt("Sfx") == 1);
		setTabButtonActive(3, DataHandlerScript.GetDataInt("Sfx") == 0);
	}

	void OnBackBtnClick()
	{
		_screenManager.transform.parent.gameObject.GetComponent<OptionSceneHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadMainMenu();
	}
}
