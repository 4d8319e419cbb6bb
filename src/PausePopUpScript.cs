/*
 * Shows the pause pop-up. When it starts it hides the banner ad and plays the pop-up sound. Each
 * button stores a callBack and then starts a screen change. When the exit animation finishes,
 * OnExitAnimationCompleted runs that callBack, so the game menu only acts once the pop-up has
 * left. Home and Restart tell the menu, then reset the stage to 0, the star multiplier to 1 and
 * the score to 0. Resume, and Escape after the entry animation, reload the pause button screen.
 */
using UnityEngine;

public class PausePopUpScript : GUIItemsManager
{
	public GameObject _goGameMenu;
	public delegate void callBackDelegate();
	public callBackDelegate callBack;
	//---------- Sounds ------------------
	public AudioClip  _audBtnClick;
	public AudioClip _audPopUp;
	/// <summary>
	/// Set only after the entry animation finishes, so Escape cannot resume before the pop-up is
	/// fully shown. Home and Restart clear it, so Escape cannot replace their callback.
	/// </summary>
	private bool isCalled = false;
	// Use this for initialization
	void Start ()
	{
		Init();

		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);

		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		AudioSource.PlayClipAtPoint(_audPopUp, Camera.mainCamera.transform.position);
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.STATE_READY_FOR_INPUT)
		{
			Debug.Log ("----- In Derived class event handle : "+item.name);
			
			if (item.name == "BtnHome" ) 
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);

				isCalled = false;
				// callBack must be set before the exit animation ends, because
				// OnExitAnimationCompleted invokes it without a null check.
				callBack = new callBackDelegate(OnHomeBtnClick);
				_screenManager.closeScreenManager();
							
			}
			else if (item.name == "BtnResume" )
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);

				callBack = new callBackDelegate(OnResumeBtnClick);
				// Loading the pause button screen is what removes this pop-up; OnResumeBtnClick
				// then runs from the exit callback.
				_screenManager.LoadScreen("PauseBtn");
			}
			else if (item.name == "BtnRestart" )
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
					AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);

				isCalled = false;
				callBack = new callBackDelegate(OnRestartBtnClick);
				_screenManager.closeScreenManager();
			}
			
		}
	}

	public override void OnEntryAnimationCompleted()
	{

		isCalled = true;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
	}

	public override void OnExitAnimationCompleted()
	{
		callBack.Invoke();
	}

	private void OnHomeBtnClick()
	{

		_goGameMenu.GetComponent<GameMenuScript>().onHomeBtnClick();

		// The saved progress is reset after the menu has been told about the click and before
		// OnHomeClick runs.
		DataHandlerScript.SetData("CurrentStage",0);
		DataHandlerScript.SetData("StarMultiplierValue",1);
		DataHandlerScript.SetData ("CurrentScore", 0);
		_goGameMenu.GetComponent<GameMenuScript>().OnHomeClick();	
	}

	private void OnRestartBtnClick()
	{
		_goGameMenu.GetComponent<GameMenuScript>( ).onRestartBtnClick();
		
		DataHandlerScript.SetData("CurrentStage",0);
		DataHandlerScript.SetData("StarMultiplierValue",1);
		DataHandlerScript.SetData ("CurrentScore", 0);
		_goGameMenu.GetComponent<GameMenuScript>().OnRestartClick();
	}

	private void OnResumeBtnClick()
	{
		_goGameMenu.GetComponent<GameMenuScript>( ).OnResumeBtnClick();
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && isCalled)
		{
			// Cleared first, so a second Escape press during the exit animation does not start
			// another screen load.
			isCalled = false;
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
				AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);
			
			callBack = new callBackDelegate(OnResumeBtnClick);
			_screenManager.LoadScreen("PauseBtn");
		}
	}
}
