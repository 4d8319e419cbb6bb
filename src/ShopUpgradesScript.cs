/*
 * Runs the shop's upgrade screen, where each of four buttons spends saved coins to move one stored
 * upgrade value a fixed step toward its cap. Start looks up the four progress bar objects by name
 * and registers the four buttons as tabs. The first Update then reads the stored values once to
 * fill the bars, and calls setTabButtonActive for any upgrade already at its cap. OnSelectedEvent
 * repeats this on each click: it checks the coin price and the cap, writes the new coin total and
 * value through DataHandlerScript, redraws the bar, shows or clears the not-enough popup on the
 * shop menu, and checks the cap again.
 */
using UnityEngine;

public class ShopUpgradesScript : GUIItemsManager
{
	public GameObject		_goShopMenu;
	public callBackDelegate	callBack;

	/// <summary>
	/// Set by the first Update once the bars and capped buttons are in sync, so that work runs only
	/// once.
	/// </summary>
	bool					initialize;
	/// <summary>
	/// Progress bar objects found by name in Start; Update and OnSelectedEvent write their
	/// _Completion.
	/// </summary>
	GameObject				mproSPLength;
	GameObject				mproEnemyResistance;
	GameObject				mproMagnetLength;
	GameObject				mproScoreMultiplier;

	public AudioClip		_audBtnClick;

	void Start ()
	{
		Init();
		mproSPLength = GameObject.Find("ProSPLength");
		mproEnemyResistance = GameObject.Find("ProEnemyResistance");
		mproMagnetLength = GameObject.Find("ProMagnetLength");
		mproScoreMultiplier = GameObject.Find("ProScoreMultiplier");

		setAsTabButton("BtnUpgradeEnemyResistance");
		setAsTabButton("BtnUpgradeMagnetLength");
		setAsTabButton("BtnUpgradeMultiplier");
		setAsTabButton("BtnUpgradeSP");
	}

	// Update is called once per frame
	void Update ()
	{
		if (initialize == false)
		{
			// Indexes 0 to 3 follow the order of the setAsTabButton calls in Start, and each cap
			// test matches the one used in OnSelectedEvent.
			if (DataHandlerScript.GetDataFloat("PlayerEnergyReducerOnEnemy") <= 0.0004f)
			{
				setTabButtonActive(0, true);
			}
			
			if (DataHandlerScript.GetDataFloat("MagnetPowerUpReducer") <= 0.001f)
			{
				setTabButtonActive(1, true);
			}
			
			if (DataHandlerScript.GetDataFloat("StarMultiplierUpgraderValue") >= 0.05f)
			{
				setTabButtonActive(2, true);
			}
			
			if (DataHandlerScript.GetDataFloat("ShieldPowerUpReducer") <= 0.001f)
			{
				setTabButtonActive(3, true);
			}

			initialize = true;

			// Each bar maps its value linearly: a magnet reducer of 0.006 gives -1.2 + 1.2 = 0,
			// and 0.001 gives -0.2 + 1.2 = 1.0, a full bar at the cap.
			mproMagnetLength.GetComponent<ProgrssbarScript>()._Completion = (DataHandlerScript.GetDataFloat("MagnetPowerUpReducer"))*(-200f) + 1.2f;
			mproSPLength.GetComponent<ProgrssbarScript>()._Completion = (DataHandlerScript.GetDataFloat("ShieldPowerUpReducer"))*(-200f) + 1.2f;
			// A value of 0.01 gives 0.2 - 0.2 = 0, and each +0.01 step adds 0.2, so 0.03 gives
			// 0.4.
			mproScoreMultiplier.GetComponent<ProgrssbarScript>()._Completion = (DataHandlerScript.GetDataFloat("StarMultiplierUpgraderValue"))*20f - 0.2f;
			// Scaled for 0.0001 steps: 0.0009 gives -1.8 + 1.8 = 0, and the 0.0004 cap gives -0.8
			// + 1.8 = 1.0.
			mproEnemyResistance.GetComponent<ProgrssbarScript>()._Completion = (DataHandlerScript.GetDataFloat("PlayerEnergyReducerOnEnemy"))*(-2000f) + 1.8f;
		}
	}

	// ********************************************************
	public override void OnSelectedEvent (GUIItem item) 
	{
		int			score;
		float		fValue;

		// "Normal" - Tab selectable
		if (meState == eGUI_ITEMS_MANAGER_STATE.NORMAL)
		{
			Debug.Log("----- In Derived class event handle : " + item.name);
			score = DataHandlerScript.GetDataInt("TotalCoinsAvailable");
			if (item.name == "BtnUpgradeEnemyResistance")
			{
				if (DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}

				fValue = DataHandlerScript.GetDataFloat("PlayerEnergyReducerOnEnemy");
				// Costs 7000 coins and lowers the value by 0.0001 while it is above the 0.0004
				// floor.
				if (score >= 7000 && fValue > 0.0004f)
				{
					_goShopMenu.GetComponent<ShopMenuScript>().DestroyNotenoughPopup();
					DataHandlerScript.SetData("TotalCoinsAvailable", score - 7000);
					DataHandlerScript.SetData("PlayerEnergyReducerOnEnemy", fValue - 0.0001f);
					mproEnemyResistance.GetComponent<ProgrssbarScript>()._Completion = (DataHandlerScript.GetDataFloat("PlayerEnergyReducerOnEnemy"))*(-2000f) + 1.8f; 
				}
				else if (score < 7000)
				{
					_goShopMenu.GetComponent<ShopMenuScript>().CreateNotenoughPopup();
				}
				
				// Checked after the purchase, so the button is set active as soon as the last step
				// is bought.
				if (DataHandlerScript.GetDataFloat("PlayerEnergyReducerOnEnemy") <= 0.0004f)
				{
					setTabButtonActive(0, true);
				}
			}
			else if (item.name == "BtnUpgradeMagnetLength")
			{
				if (DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}

				fValue = DataHandlerScript.GetDataFloat("MagnetPowerUpReducer");
				// Costs 5000 coins and lowers the value by 0.001 while it is above 0.001.
				if (score >= 5000 && fValue > 0.001f)
				{
					_goShopMenu.GetComponent<ShopMenuScript>().DestroyNotenoughPopup();
					DataHandlerScript.SetData("TotalCoinsAvailable", score - 5000);
					DataHandlerScript.SetData("MagnetPowerUpReducer", fValue - 0.001f);
					mproMagnetLength.GetComponent<ProgrssbarScript>()._Completion = (DataHandlerScript.GetDataFloat("MagnetPowerUpReducer"))*(-200f) + 1.2f; 
				}
				else if (score < 5000)
				{
					_goShopMenu.GetComponent<ShopMenuScript>().CreateNotenoughPopup();
				}
				
				if (DataHandlerScript.GetDataFloat("MagnetPowerUpReducer") <= 0.001f)
				{
					setTabButtonActive(1, true);
				}
			}
			else if (item.name == "BtnUpgradeMultiplier")
			{
				if (DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}

				fValue = DataHandlerScript.GetDataFloat("StarMultiplierUpgraderValue");
				// Costs 8000 coins and raises the value by 0.01 while it is below 0.05; the
				// comparisons point the other way because this value grows.
				if (score >= 8000 && fValue < 0.05f)
				{
					_goShopMenu.GetComponent<ShopMenuScript>().DestroyNotenoughPopup();
					DataHandlerScript.SetData("TotalCoinsAvailable", score - 8000);
					DataHandlerScript.SetData("StarMultiplierUpgraderValue", fValue + 0.01f);
					mproScoreMultiplier.GetComponent<ProgrssbarScript>()._Completion = (DataHandlerScript.GetDataFloat("StarMultiplierUpgraderValue"))*20f - 0.2f;
				}
				else if (score < 8000)
				{
					_goShopMenu.GetComponent<ShopMenuScript>().CreateNotenoughPopup();
				}
				
				if (DataHandlerScript.GetDataFloat("StarMultiplierUpgraderValue") >= 0.05f)
				{
					setTabButtonActive(2, true);
				}
			}
			else if (item.name == "BtnUpgradeSP")
			{
				if (DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}

				fValue = DataHandlerScript.GetDataFloat("ShieldPowerUpReducer");
				// Same price and step as the magnet upgrade; the value is read again from storage
				// before subtracting.
				if (score >= 5000 && fValue > 0.001f)
				{
					_goShopMenu.GetComponent<ShopMenuScript>().DestroyNotenoughPopup();
					DataHandlerScript.SetData("TotalCoinsAvailable", (score - 5000));
					DataHandlerScript.SetData("ShieldPowerUpReducer", DataHandlerScript.GetDataFloat("ShieldPowerUpReducer") - 0.001f);
					mproSPLength.GetComponent<ProgrssbarScript>()._Completion = (DataHandlerScript.GetDataFloat("ShieldPowerUpReducer"))*(-200f) + 1.2f; 
				}
				else if (score < 5000)
				{
					_goShopMenu.GetComponent<ShopMenuScript>().CreateNotenoughPopup();
				}
				
				if (DataHandlerScript.GetDataFloat("ShieldPowerUpReducer") <= 0.001f)
				{
					setTabButtonActive(3, true);
				}
			}
		}
	}

	// ********************************************************
	public override void OnExitAnimationCompleted () 
	{
	}

	// --------------------------------------------------------
	// Call back delegate definition
	// --------------------------------------------------------
	public	delegate	void	callBackDelegate();
}
