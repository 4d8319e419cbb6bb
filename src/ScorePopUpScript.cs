/*
 * Shows the end-of-run score pop-up. When it starts it hides the banner ad and plays the pop-up
 * sound. It fills the total-score and coins-taken labels from the game menu in yellow and shows
 * one random tip picture. Home and Shop destroy the menu's number objects before closing. Replay
 * and Mission both ask the menu for the mission pop-up: Replay then closes, and Mission loads the
 * MissionPopup screen. The callback stored by each button runs when the exit animation completes.
 * After the entry animation, Escape reloads scene 0 instead.
 */
using UnityEngine;
using System;

public class ScorePopUpScript : GUIItemsManager
{
	public GameObject _goGameMenu;
	public delegate void callBackDelegate();
	public callBackDelegate callBack;
	
	public Texture2D[] textureTips;
	//---------- Sounds ------------------
	public AudioClip  _audBtnClick;
	public AudioClip _audPopUp;
	/// <summary>
	/// Set once the entry animation is done, so Escape has no effect while the pop-up is still
	/// coming in.
	/// </summary>
	private bool isCalled = false;
	
	public GameObject receiveBridge;
	// Use this for initialization
	void Start ()
	{
		Init();
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);

		if(DataHandlerScript.GetDataInt("Sfx") == 1)
			AudioSource.PlayClipAtPoint(_audPopUp, Camera.mainCamera.transform.position);
		
		foreach (Transform childTransform in gameObject.transform)
		{
			if((childTransform.gameObject).name == "LblTotalScore")
			{
				GameObject gotemp = childTransform.gameObject;
				gotemp.GetComponent<GUIText>().material.color = Color.yellow;
				gotemp.GetComponent<GUIText>().text = _goGameMenu.GetComponent<GameMenuScript>().GetTotalScore();
			}
			else if((childTransform.gameObject).name == "LblCoinsTaken")
			{
				GameObject gotemp = childTransform.gameObject;
				gotemp.GetComponent<GUIText>().material.color = Color.yellow;
				gotemp.GetComponent<GUIText>().text = _goGameMenu.GetComponent<GameMenuScript>().GetCoinsTaken();
			}
			else if((childTransform.gameObject).name == "ImgTips")
			{
				GameObject gotemp = childTransform.gameObject;
				// Integer Range leaves out 9, giving indices 0 to 8, so textureTips needs at least
				// nine entries.
				int randomTip = UnityEngine.Random.Range(0,9);
				gotemp.GetComponent<GUITexture>().texture = textureTips[randomTip];
			}
		}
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
				
				_goGameMenu.GetComponent<GameMenuScript>().DestroyNumbers();
				_screenManager.closeScreenManager();
				callBack = new callBackDelegate(OnHomeBtnClick);
			}
			else if (item.name == "BtnShop" )
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
					AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);
				
				_goGameMenu.GetComponent<GameMenuScript>().DestroyNumbers();
				_screenManager.closeScreenManager();
				callBack = new callBackDelegate(OnShopBtnClick);
			}
			else if (item.name == "BtnReplay" )
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
					AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);

				// callBack is set before the screen closes, since OnExitAnimationCompleted invokes
				// it without a null check.
				callBack = new callBackDelegate(OnRestartBtnClick);
				_goGameMenu.GetComponent<GameMenuScript>().MissionPopup();
				_screenManager.closeScreenManager();
			}
			else if (item.name == "BtnMission" )
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
					AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);
				
				_goGameMenu.GetComponent<GameMenuScript>().MissionPopup();
				callBack = new callBackDelegate(OnMissionBtnClick);
				// Mission keeps the flow in the UI: it loads another screen rather than closing,
				// and its callback does nothing.
				_screenManager.LoadScreen("MissionPopup");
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

		_goGameMenu.GetComponent<GameMenuScript>().OnHomeClick();
		
	}
	
	private void OnShopBtnClick()
	{
		
		_goGameMenu.GetComponent<GameMenuScript>().OnShopClick();
		
	}
	
	private void OnRestartBtnClick()
	{
		// Replay resets only the star multiplier; unlike the pause pop-up's restart, the stage and
		// score are left as stored.
		DataHandlerScript.SetData("StarMultiplierValue",1);				
		_goGameMenu.GetComponent<GameMenuScript>().OnRestartClick();
	}
	
	private void OnMissionBtnClick()
	{
		
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && isCalled) 
		{
			isCalled = false;
			// Loads build index 0 directly, without closing the screen manager or running any
			// callBack.
			Application.LoadLevel(0);
		}
	}
	
}
