/*
 * Drives the main menu. Start sends a Hide_Banner_Ads request and hides the remove-ads button when
 * that purchase is recorded. It also resets per-session values and seeds defaults on first launch.
 * Navigation buttons store a callback and close the screen manager, and the callback runs only
 * when the exit animation completes, so the screen switch waits for the animation. Other buttons
 * send external requests right away, and Escape requests a popup.
 */
using UnityEngine;

public class MainMenuScript : GUIItemsManager
{
	public GameObject _goHomeKirara;
	public delegate void callBackDelegate();
	/// <summary>
	/// OnExitAnimationCompleted calls this without a null check, so every path that closes the
	/// screen must set it first.
	/// </summary>
	public callBackDelegate callBack = null;
	public AudioClip _audBtnClick;
	
	void Start ()
	{
		Init();
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		
		if(PlayerPrefs.GetInt("DreamChaserRemoveAds") == 1)
		{
			// GameObject.Find only finds active objects, so this lookup depends on the button
			// still being active at this point.
			GameObject.Find("BtnRemoveAds").SetActive(false);
		}
		
		setAsTabButton("BtnRemoveAds");
		
		// These are reset on every menu entry, not only on the first launch.
		DataHandlerScript.SetData("CurrentStage",0);
		DataHandlerScript.SetData("RateitCount",0);
		
		// Any value other than 1 triggers the seeding block. The block sets FirstLaunch to 1, so
		// it runs once per saved profile.
		if (DataHandlerScript.GetDataInt("FirstLaunch")!=1)
		{
			DataHandlerScript.SetData("Sfx",1);
			DataHandlerScript.SetData("Music",1);
			// Music is switched on in the same step, so the main camera's AudioSource is started
			// to match.
			Camera.mainCamera.GetComponent<AudioSource>().Play();
			
			DataHandlerScript.SetData("CurrentPlayerNo",0);
			DataHandlerScript.SetData("StarMultiplierValue",1);
			
			DataHandlerScript.SetData("FirstLaunch",1);
			DataHandlerScript.SetData("BuyBtnCostumes1",0);
			DataHandlerScript.SetData("BuyBtnCostumes2",0);
			DataHandlerScript.SetData("BuyBtnCostumes3",0);
			DataHandlerScript.SetData("BuyBtnCostumes4",0);
			
			DataHandlerScript.SetData("TotalCoinsAvailable",0);
			
			// These reducers are stored as floats, unlike the integer counters around them.
			DataHandlerScript.SetData("ShieldPowerUpReducer",0.006f);
			DataHandlerScript.SetData("MagnetPowerUpReducer",0.006f);
			DataHandlerScript.SetData("PlayerEnergyReducerOnEnemy",0.0009f);
			DataHandlerScript.SetData("StarMultiplierUpgraderValue",0.010f);
			
			DataHandlerScript.SetData("NoofPowerUp1",1);
			DataHandlerScript.SetData("NoofPowerUp2",1);
			DataHandlerScript.SetData("NoofPowerUp3",1);
			DataHandlerScript.SetData("NoofPowerUp4",1);
		}
		
		
		
	}
	
	
	public override void OnSelectedEvent(GUIItem item)
	{
		// Taps are ignored unless meState is Active.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Active)
		{
			Debug.Log("----- In Derived class event handle : " + item.name);
			
			if(item.name == "BtnAdventure")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				callBack = loadLevel;
				_screenManager.closeScreenManager();
			}
			else if(item.name == "BtnSettings")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				callBack = OptionClick;
				_screenManager.closeScreenManager();
			}
			
			else if(item.name == "BtnShop")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				callBack = ShopBtnClick;
				_screenManager.closeScreenManager();
			}
			else if(item.name == "BtnRemoveAds")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				// Remove-ads, Game Center and achievements act at once and leave the menu open.
				onRemoveAdsBtnClick();
			}
			
			
			else if(item.name == "BtnGamecenter")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				onGamecenterBtnClick();
			}
			else if(item.name == "BtnAchievement")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				onAchievementBtnClick();
			}
		}
		
			
	}
	
	
	public override void OnEntryAnimationCompleted()
	{
		// The bottom banner is requested only after the entry animation completes, which pairs
		// with the hide request in Start.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
	}
	
	public override void OnExitAnimationCompleted()
	{
		callBack();
	}
	
	void loadLevel()
	{
		_goHomeKirara.GetComponent<HomeKiraraScript>().SetTransition();
	}
	
	void ShopBtnClick()
	{
		
		_goHomeKirara.GetComponent<HomeKiraraScript>().LoadShop();
	}
	void OptionClick()
	{
		_goHomeKirara.GetComponent<HomeKiraraScript>().LoadOption();
	}
	
	void onGamecenterBtnClick()
	{
		Debug.Log("Show_Score");
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, "Test_Displayed", null);
	}
	
	void onAchievementBtnClick()
	{
		Debug.Log("Show_Achievement");
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement, "Test_Displayed", null);
	}
	
	void onRemoveAdsBtnClick()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "0", AdsRemovedCallBack);
	}
	
	public void AdsRemovedCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		// The flag check makes the grant happen once. For example, 100 coins become 700 and the
		// flag becomes 1, and a second callback changes nothing.
		if(DataHandlerScript.GetDataInt("DreamChaserRemoveAds") == 0)
		{
			DataHandlerScript.SetData("TotalCoinsAvailable",DataHandlerScript.GetDataInt("TotalCoinsAvailable") + 600);
			
			DataHandlerScript.SetData("DreamChaserRemoveAds",1);
			
			GameObject.Find("BtnRemoveAds").SetActive(false);
		}
	}
	
	void Update()
	{
		// Checked every frame, so each Escape press sends one popup request.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShowPopup, string.Empty, null);
		}
	}
	
}
