/*
 * Coin-pack page built on ScrollAndPaging. Selecting BtnBuy1 to BtnBuy5 plays the click sound when
 * Sfx is 1, records the pack number in ival, and sends a consumable purchase request that uses
 * that number as its id. The success callback maps the current ival to a coin amount and adds it
 * to TotalCoinsAvailable.
 */
using UnityEngine;

public class GetmoreScript : ScrollAndPaging
{

 	public GameObject _goShopMenu;
	
	public AudioClip _audBtnClick;
	/// <summary>
	/// The last pack number chosen. It stays 0 when the selected item is not a buy button, and that
	/// blocks the request.
	/// </summary>
	int ival;
	// Use this for initialization
	void Start () 
	{
		InitScroll();
	}
	public override void OnSelectedEvent(GUIItem item)
	{
		ival=0; 	//check the amount to be purchased
		
		Debug.Log("------- IN derived Class.. GUI item selected : "+ item.name);
		
				
		
		if(item.name == "BtnBuy1")
		{											
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
             AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
			}
			ival=1;
		}
		else if(item.name == "BtnBuy2")
		{			
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
             AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
			}
			ival=2;			
		}
		else if(item.name == "BtnBuy3")
		{		
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
             AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
			}
			
			ival=3;			
			
		}
		else if(item.name == "BtnBuy4")
		{
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
             AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
			}
			
			ival=4;
		}
		else if(item.name == "BtnBuy5")
		{
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
             AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
			}
			
			ival=5;
		}
		
		
		if(ival>0)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, ival.ToString(), onPurchaseSucceedCallback);
		}
		
		
	}
	
	
	public void onPurchaseSucceedCallback(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		int i;
		i = 0;
		// For example, ival 3 adds 2400 coins. Any other value, including 0, adds nothing.
		switch(ival)
		{
			case 1: 
				i = 600; break;
			case 2:
				i = 1400; break;
			case 3:
				i = 2400; break;
			case 4:
				i = 4800; break;
			case 5:
				i = 10000; break;
		}
		
		DataHandlerScript.SetData("TotalCoinsAvailable",DataHandlerScript.GetDataInt("TotalCoinsAvailable") + i);
		
		i = 0;
	}
	
	public void iosReceiveCallBack(string[] array)
	{
		
	}
}
