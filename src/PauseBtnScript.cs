/*
 * Shows the in-game pause button and asks for the top banner ad when it starts. BtnPause,
 * Backbutton and the Escape key all open the game menu's pause pop-up, and each plays the click
 * sound when Sfx is 1. The buttons respond only while the base manager is ready for input, but
 * Escape is checked every frame without that gate.
 */
using UnityEngine;

public class PauseBtnScript : GUIItemsManager
{
	public GameObject _goGameMenu;
	public delegate void callBackDelegate();
	public callBackDelegate callBack;
	//---------- Sounds ------------------
	public AudioClip  _audBtnClick;

	// Use this for initialization
	void Start ()
	{
		Init();

		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.STATE_READY_FOR_INPUT)
		{
			Debug.Log ("----- In Derived class event handle : "+item.name);
			
			if (item.name == "BtnPause" )
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
					AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);

				_goGameMenu.GetComponent<GameMenuScript>().PausePopUp();
			}
			if (item.name == "Backbutton" )
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
					AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);

				_goGameMenu.GetComponent<GameMenuScript>().PausePopUp();
			}
		}
	}

	public override void OnExitAnimationCompleted()
	{
	}

	void Update ()
	{
		// Escape skips the ready-for-input check, so it can open the pause pop-up while this
		// screen is still animating.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
				AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);

			_goGameMenu.GetComponent<GameMenuScript>().PausePopUp();
		}
	}
	
}
