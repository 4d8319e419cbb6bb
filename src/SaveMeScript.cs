/*
 * Shows the save-me countdown pop-up with the player's total coins in yellow. A progress bar
 * shrinks each frame. When it runs out, or the player presses close, the ScorePopUpAdv screen
 * loads and the callBack is set to the game menu's OnSaveMeClose. Save Me stops the countdown,
 * loads the pause button screen and routes to OnSaveMeBtnClick. The chosen callback runs when the
 * exit animation completes.
 */
using UnityEngine;

public class SaveMeScript : GUIItemsManager
{
	public GameObject _goGameMenu;
	public delegate void callBackDelegate();
	public callBackDelegate callBack;
	
	private GameObject mgoProgressBar;
	private Vector3 vectScaleProgressBar;
	private Vector3 vectPositionprogressBar;
	/// <summary>
	/// Keeps the countdown running; every path that leaves the pop-up clears it, so the timeout
	/// cannot fire after a button press.
	/// </summary>
	private bool mbUpdate;
	
	//---------- Sounds ------------------
	public AudioClip  _audBtnClick;
	public AudioClip _audPopUp;
	
	// Use this for initialization
	void Start ()
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
			AudioSource.PlayClipAtPoint(_audPopUp, Camera.mainCamera.transform.position);
		
		mbUpdate = true;
		Init();
		
		// Starting width 0.18 and centre 0.5 in screen units; the bar's left edge sits at 0.5 -
		// 0.09 = 0.41.
		vectScaleProgressBar = new Vector3(0.18f,0.035f,0.1f);
		vectPositionprogressBar = new Vector3(0.5f, 0.145f, 1.1f);
		foreach (Transform childTransform in gameObject.transform)
		{
			if((childTransform.gameObject).name == "ProgressBar")
				mgoProgressBar = childTransform.gameObject;
			else if((childTransform.gameObject).name == "lblCoins")
			{
				GameObject gotemp = childTransform.gameObject;
				gotemp.GetComponent<GUIText>().material.color = Color.yellow;
				GUIText gui = gotemp.GetComponent<GUIText>();
				gui.text = DataHandlerScript.GetDataInt("TotalCoinsAvailable").ToString();
			}
		}
	}
	
	void Update()
	{
		if(mbUpdate)
		{
			// The centre moves by half of the width lost each frame, so the left edge stays at
			// 0.41 while the right edge closes in. Counting is per frame, not per second: 0.18 /
			// 0.0005 gives 360 frames, about 6 seconds at 60 fps.
			vectScaleProgressBar.x -= 0.0005f;
			vectPositionprogressBar.x -= 0.00025f;
			
			// The last frame in which width reaches 0 or below is never applied, so the bar is not
			// given a zero or negative scale.
			if(vectScaleProgressBar.x > 0)
			{
				mgoProgressBar.transform.localScale = vectScaleProgressBar;
				mgoProgressBar.transform.position = vectPositionprogressBar;
			}
			else
			{
				// Call OnCloseBtnClick on Losing. 
				mbUpdate = false;
				// The countdown running out takes the same path as the close button: the run is
				// banked into level progress, then the level-up or score pop-up shows.
				_screenManager.LoadScreen("ScorePopUpAdv");
				callBack = new callBackDelegate(OnCloseBtnClick);
			}
		}
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.STATE_READY_FOR_INPUT)
		{
			Debug.Log ("----- In Derived class event handle : "+item.name);
			
			if (item.name == "BtnSaveMe" ) 
			{
				mbUpdate = false;				
				_screenManager.LoadScreen("PauseBtn");
				callBack = new callBackDelegate(OnSaveMeBtnClick);
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
					AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);
			}
			else if (item.name == "BtnClose" )
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
					AudioSource.PlayClipAtPoint(_audBtnClick, Camera.mainCamera.transform.position);
				
				mbUpdate = false;
				_screenManager.LoadScreen("ScorePopUpAdv");
				callBack = new callBackDelegate(OnCloseBtnClick);
			}
		}
	}
	
	public override void OnExitAnimationCompleted()
	{
		// Guarded because the exit animation can finish before any path has set callBack.
		if(callBack!=null)
			callBack.Invoke();
	}
	
	private void OnCloseBtnClick()
	{
		_goGameMenu.GetComponent<GameMenuScript>().OnSaveMeClose();
	}
	
	private void OnSaveMeBtnClick()
	{		
		_goGameMenu.GetComponent<GameMenuScript>().OnSaveMeBtnClick();	
	}
	
}
