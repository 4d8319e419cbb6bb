/*
 * Drives the top shop screen: four tabs load Costumes, Boost, Upgrades or Getmore into a
 * separately instantiated sub-screen manager, and Home and Play buttons leave the shop. Start
 * creates that sub-screen manager after a short delay, and clicks are ignored until its entry
 * callback sets subScreenAnimationcomplete. Leaving takes two steps: the button stores callBack
 * and closes this screen, and OnExitAnimationCompleted later runs callBack to close the
 * sub-screens and call the game handler. The coin total label is refreshed from storage every
 * frame.
 */
using UnityEngine;
using System.Collections;

public class ShopScreenScript : GUIItemsManager 
{
	public delegate void callBackDelegate();
	public GameObject	_goShopMenu;
	public	callBackDelegate	callBack;

	public GameObject	subScreenManagerObjPref;
	private ScreenManager 	subScreenManager;

	/// <summary>
	/// Gates OnSelectedEvent. It is false from the start until the sub-screen manager reports its
	/// entry, and each tab switch clears it again until subScreenAnimationComplete runs.
	/// </summary>
	private bool		subScreenAnimationcomplete;
	int miChangeDisable = 0;

	int iCurrentScreen = 0;

	public GameObject _goCostumes;
	public GameObject _goBoost;
	public GameObject _goUpgrades;
	public GameObject _goGetmore;

	public GameObject mlblTotalCoins;


	public AudioClip _audBtnClick;
	bool isCalled;


	void Start () 
	{
		// Reset on entry so the tab buttons start unblocked even if a previous popup left the flag
		// at 1.
		DataHandlerScript.SetData("NotEnough", 0);
		if(DataHandlerScript.GetDataInt("Music") == 0)
		{
			Camera.mainCamera.GetComponent<AudioSource>().Stop();
		}
		Init();
		StartCoroutine(LoadSubScreen());
		
		setAsTabButton("BtnCostumes");
		setAsTabButton("BtnBoost");
		setAsTabButton("BtnUpgrades");	
		setAsTabButton("BtnGetmore");

		setTabButtonActive(0, true);
		setTabButtonActive(1, false);
		setTabButtonActive(2, false);	
		setTabButtonActive(3, false);


		mlblTotalCoins.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("TotalCoinsAvailable").ToString();

	}

	public	void	SetLabelforTotalCoins()
	{

	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// isCalled is set only by OnEntryAnimationCompleted, so Escape does nothing during the
			// entry animation. Afterwards Escape loads scene 0 directly, skipping the Home close
			// sequence.
			if(isCalled)
			{
				Application.LoadLevel(0);
			}
		}
		mlblTotalCoins.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("TotalCoinsAvailable").ToString();
	}

	IEnumerator LoadSubScreen()
	{
		// The sub-screen manager is created 0.05 seconds after Start, and its entry callback is
		// attached right after it is instantiated.
		yield return new WaitForSeconds(0.05f);
		GameObject obj = Instantiate(subScreenManagerObjPref) as GameObject;
		subScreenManager = obj.GetComponent<ScreenManager>();
		subScreenManager.onScreenEntryComplete = new ScreenManager.actionComplete(subScreenAnimationComplete);
	}

	void subScreenAnimationComplete()
	{
		// Always takes slot 0 as the costumes manager and passes it _goShopMenu.
		_goCostumes = subScreenManager._GUIItmManagerArr[0];
		_goCostumes.GetComponent<ShopCostumesScript>()._goShopMenu = _goShopMenu;
		subScreenAnimationcomplete = true;
	}

	public override void OnSelectedEvent(GUIItem item)
	{

		if(meState == eGUI_ITEMS_MANAGER_STATE.STATE_ACTIVE && subScreenAnimationcomplete)
		{
			Debug.Log("----- In Derived class event handle : " + item.name);
			if(item.name == "BtnHome")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				// callBack must be set before closeScreenManager, because OnExitAnimationCompleted
				// invokes it when the exit animation ends.
				callBack = new callBackDelegate(OnHomeBtnClick);
				_screenManager.closeScreenManager();


				_goShopMenu.GetComponent<ShopMenuScript>().DestroyNotenoughPopup();
			}
			else if(item.name == "BtnCostumes")
			{
				// Tab switches are refused while the not-enough popup has set NotEnough to 1; Home
				// and Play are not refused.
				if(DataHandlerScript.GetDataInt("NotEnough") == 0)
				{
					if(DataHandlerScript.GetDataInt("Sfx") == 1)
					{
						AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
					}
					// Cleared before loading so that further clicks wait for the new sub-screen's
					// entry.
					subScreenAnimationcomplete = false;
					OnCostumesBtnClick();

					setTabButtonActive(0, true);
					setTabButtonActive(1, false);
					setTabButtonActive(2, false);	
					setTabButtonActive(3, false);
				}
			}
			else if(item.name == "BtnBoost")
			{
				if(DataHandlerScript.GetDataInt("NotEnough") == 0)
				{
					if(DataHandlerScript.GetDataInt("Sfx") == 1)
					{
						AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
					}
					subScreenAnimationcomplete = false;
					OnBoostBtnClick();

					setTabButtonActive(0, false);
					setTabButtonActive(1, true);
					setTabButtonActive(2, false);	
					setTabButtonActive(3, false);
				}
			}
			else if(item.name == "BtnUpgrades")
			{
				if(DataHandlerScript.GetDataInt("NotEnough") == 0)
				{
					if(DataHandlerScript.GetDataInt("Sfx") == 1)
					{
						AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
					}
					subScreenAnimationcomplete = false;
					OnUpgradesBtnClick();
					
					setTabButtonActive(0, false);
					setTabButtonActive(1, false);
					setTabButtonActive(2, true);	
					setTabButtonActive(3, false);
				}
			}
			else if(item.name == "BtnGetmore")
			{
				if(DataHandlerScript.GetDataInt("NotEnough") == 0)
				{
					if(DataHandlerScript.GetDataInt("Sfx") == 1)
					{
						AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
					}
					subScreenAnimationcomplete = false;
					 OnGetmoreBtnClick();

					setTabButtonActive(0, false);
					setTabButtonActive(1, false);
					setTabButtonActive(2, false);	
					setTabButtonActive(3, true);
				}

			}
			else if(item.name == "BtnPlay")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				callBack = new callBackDelegate(OnPlayBtnClick);
				_screenManager.closeScreenManager();
				_goShopMenu.GetComponent<ShopMenuScript>().DestroyNotenoughPopup();
			}
		}
	}

	public void GetMore()
	{

		print ("GetMore1");
		iCurrentScreen = 1;
		miChangeDisable = 1;

		print ("GetMore2");
	}

	public override void OnEntryAnimationCompleted()
	{
		isCalled = true;
		// Requests a bottom banner ad each time the entry animation completes.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
	}

	public override void OnExitAnimationCompleted()
	{
		callBack();
	}

	private void OnHomeBtnClick()
	{
		subScreenManager.closeScreenManager();
		// Reaches the game handler through the parent of this screen's manager, which must carry a
		// ShopHandlerScript.
		_screenManager.transform.parent.gameObject.GetComponent<ShopHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadMainMenu();
	}

	private void OnCostumesBtnClick()
	{	
		subScreenManager.LoadScreen("ShopCostumes");
	}

	private void OnBoostBtnClick()
	{
		subScreenManager.LoadScreen("ShopBoost");
		// The manager is read by fixed slot right after LoadScreen: 0 costumes, 1 boost, 2
		// upgrades, 3 getmore.
		_goBoost = subScreenManager._GUIItmManagerArr[1];
		_goBoost.GetComponent<ShopBoostScript>()._goShopMenu = _goShopMenu;

	}

	private void OnPlayBtnClick()
	{
		subScreenManager.closeScreenManager();
		_screenManager.transform.parent.gameObject.GetComponent<ShopHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadGamePlay();
	}

	private void OnUpgradesBtnClick()
	{
		subScreenManager.LoadScreen("ShopUpgrades");
		_goUpgrades = subScreenManager._GUIItmManagerArr[2];
		_goUpgrades.GetComponent<ShopUpgradesScript>()._goShopMenu = _goShopMenu;
	}

	public void OnGetmoreBtnClick()
	{
		subScreenManager.LoadScreen("ShopGetmore");
		_goGetmore = subScreenManager._GUIItmManagerArr[3];
		_goGetmore.GetComponent<GetmoreScript>()._goShopMenu = _goShopMenu;
	}

}
