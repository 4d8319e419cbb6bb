/*
 * Sells four power-up types, whose counts are stored in DataHandlerScript under NoofPowerUp1 to
 * NoofPowerUp4 and paid for from TotalCoinsAvailable. Start runs Init, then finds the four child
 * GUIText labels by name and fills them. OnSelectedEvent handles the buy buttons only while the
 * manager is active, and afterwards redraws all four labels from stored data through
 * SetLabelforNoofPowerUps. Each purchase reads the coin total once, before choosing a branch, then
 * writes back the reduced total and the count plus one.
 */
using UnityEngine;

public class ShopBoostScript : GUIItemsManager
{	
	public GameObject	_goShopMenu;
	public	callBackDelegate	callBack;
	GameObject mlblNoofPowerUp1;
	GameObject mlblNoofPowerUp2;
	GameObject mlblNoofPowerUp3;
	GameObject mlblNoofPowerUp4;

	public AudioClip _audBtnClick;
	void Start () 
	{
		Init();
		// Only direct children are searched. A label whose name matches nothing here stays
		// unassigned, but SetLabelforNoofPowerUps uses all four.
		foreach(Transform child in gameObject.transform)
		{
			if(child.gameObject.name == "TxtNoofPowerUp1")
			{
				mlblNoofPowerUp1 = child.gameObject;
				mlblNoofPowerUp1.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("NoofPowerUp1").ToString();
				mlblNoofPowerUp1.GetComponent<GUIText>().material = null;
			}
			else if(child.gameObject.name == "TxtNoofPowerUp2")
			{
				mlblNoofPowerUp2 = child.gameObject;
				mlblNoofPowerUp2.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("NoofPowerUp2").ToString();
				mlblNoofPowerUp2.GetComponent<GUIText>().material = null;
			}
			else if(child.gameObject.name == "TxtNoofPowerUp3")
			{
				mlblNoofPowerUp3 = child.gameObject;
				mlblNoofPowerUp3.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("NoofPowerUp3").ToString();
				mlblNoofPowerUp3.GetComponent<GUIText>().material = null;
			}
			else if(child.gameObject.name == "TxtNoofPowerUp4")
			{
				mlblNoofPowerUp4= child.gameObject;
				mlblNoofPowerUp4.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("NoofPowerUp4").ToString();
				mlblNoofPowerUp4.GetComponent<GUIText>().material = null;
			}
		} 
	}


	/// <summary>
	/// Rereads all four counts from storage rather than tracking them locally, so the labels show
	/// whatever DataHandlerScript holds after a purchase.
	/// </summary>
	public void SetLabelforNoofPowerUps()
	{
		mlblNoofPowerUp1.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("NoofPowerUp1").ToString();
		mlblNoofPowerUp2.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("NoofPowerUp2").ToString();
		mlblNoofPowerUp3.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("NoofPowerUp3").ToString();
		mlblNoofPowerUp4.GetComponent<GUIText>().text =  DataHandlerScript.GetDataInt("NoofPowerUp4").ToString();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.STATE_ACTIVE)
		{	
			// This value is read once for whichever branch runs. Prices are 100 for energy and
			// magnet, 200 for BtnBuySP and 250 for the multiplier. For example, 230 coins buys
			// BtnBuySP and leaves 30, but cannot buy the multiplier.
			int iCointsAvailable = DataHandlerScript.GetDataInt("TotalCoinsAvailable");
			Debug.Log("----- In Derived class event handle : " + item.name);
			if(item.name == "BtnBuyEnergy")
			{
				// The click sound plays whenever Sfx is 1, even when the purchase below is refused
				// for lack of coins. A refused purchase changes no stored data.
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				if(iCointsAvailable >= 100)
				{
					DataHandlerScript.SetData("TotalCoinsAvailable", iCointsAvailable - 100);
					DataHandlerScript.SetData("NoofPowerUp1", DataHandlerScript.GetDataInt("NoofPowerUp1") + 1);
				}
			}
			else if(item.name == "BtnBuyMagnet")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				if(iCointsAvailable >= 100)
				{
					DataHandlerScript.SetData("TotalCoinsAvailable", iCointsAvailable - 100);
					DataHandlerScript.SetData("NoofPowerUp2", DataHandlerScript.GetDataInt("NoofPowerUp2") + 1);
				}
			}
			else if(item.name == "BtnBuySP")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				if(iCointsAvailable >= 200)
				{
					DataHandlerScript.SetData("TotalCoinsAvailable", iCointsAvailable - 200);
					DataHandlerScript.SetData("NoofPowerUp3", DataHandlerScript.GetDataInt("NoofPowerUp3") + 1);
				}
			}
			else if(item.name == "BtnBuyMultiplier")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				if(iCointsAvailable >= 250)
				{
					DataHandlerScript.SetData("TotalCoinsAvailable", iCointsAvailable - 250);
					DataHandlerScript.SetData("NoofPowerUp4", DataHandlerScript.GetDataInt("NoofPowerUp4") + 1);
				}
			}

			// Runs for any item while the manager is active, including names that match no branch,
			// which just redraw unchanged counts.
			SetLabelforNoofPowerUps();
		}
	}
	public override void OnExitAnimationCompleted()
	{
	}
	private void OnBuyEnergyBtnClick()
	{
	}
	private void OnBuyMagnetBtnClick()
	{
	}
	private void OnBuySPBtnClick()
	{
	}
	private void OnBuyMultiplierBtnClick()
	{
	}

	public delegate void callBackDelegate();
}
