/*
 * Lets the shop menu register itself with the shop screen and manages a single not-enough-coins
 * popup. Start hands this GameObject to the ShopScreenScript on the first GUI items manager of the
 * assigned screen manager, which later calls DestroyNotenoughPopup when Home or Play is pressed.
 */
using UnityEngine;

public class ShopMenuScript : MonoBehaviour 
{
	public GameObject _goShopScreenManager;
	public GameObject _goNotenoughManagerPrefab;
	private GameObject mgoNotenoughManager;

	void Start () 
	{
		_goShopScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[0].GetComponent<ShopScreenScript>()._goShopMenu = gameObject;
	}

	public void SetTotalCoins()
	{
		_goShopScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[0].GetComponent<ShopScreenScript>().SetLabelforTotalCoins();
	}

	void Update () 
	{
	}

	public void OnCostumesBtnClick()
	{

	}

	public void OnBoostBtnClick()
	{

	}

	public void OnUpgradesBtnClick()
	{

	}




	public void CreateNotenoughPopup()
	{
		// The NotEnough flag set here blocks tab switching in ShopScreenScript until
		// DestroyNotenoughPopup sets it back to 0.
		if(mgoNotenoughManager == null)
		{
			DataHandlerScript.SetData("NotEnough", 1);
			mgoNotenoughManager = Instantiate(_goNotenoughManagerPrefab,_goNotenoughManagerPrefab.transform.position, _goNotenoughManagerPrefab.transform.rotation) as GameObject;
		}
}

	public void DestroyNotenoughPopup()
	{
		if(mgoNotenoughManager != null)
		{
			DataHandlerScript.SetData("NotEnough", 0);
			mgoNotenoughManager.GetComponent<ScreenManager>().closeScreenManager();
		}
	}
}
