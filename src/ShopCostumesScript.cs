/*
 * Runs the costume shop: five characters can be selected, and four of them must first be bought
 * with coins. Ownership is stored as BuyBtnCostumes1 to 4, and the chosen character as
 * CurrentPlayerNo. The code treats tabs 0 to 4 as select buttons and tabs 5 to 8 as buy buttons;
 * tab n+4 buys the character that tab n selects, and only one tab of each pair is shown. mbCoinVal
 * records which characters are still unbought, and both Start and every OnSelectedEvent copy it
 * onto the coin images under the CostumesBg child. A successful purchase updates the stored flag,
 * the tab pair and mbCoinVal together.
 */
using UnityEngine;

public class ShopCostumesScript : ScrollAndPaging 
{
	/// <summary>
	/// Read only in Start. Selection clicks write CurrentPlayerNo straight to storage without
	/// updating this field.
	/// </summary>
	int miCurrentPlayerNo = 0;
	
	public GameObject	_goShopMenu;
	public AudioClip _audBtnClick;

	/// <summary>
	/// Indexed 0 elf, 1 ninja, 2 genie, 3 mermaid, which is not the BuyBtnCostumes numbering:
	/// BuyBtnCostumes3 is the mermaid and sets index 3, and BuyBtnCostumes4 is the genie and sets
	/// index 2. True means unbought, so the coin price images stay visible.
	/// </summary>
	bool[] mbCoinVal = new bool[4];

	void Start () 
	{
		InitScroll();
		miCurrentPlayerNo = DataHandlerScript.GetDataInt("CurrentPlayerNo");

		setAsTabButton("BtnSelectSuperKirara");
		setAsTabButton("BtnSelectElf");
		setAsTabButton("BtnSelectNinja");
		setAsTabButton("BtnSelectMermaid");
		setAsTabButton("BtnSelectGenie");
		setAsTabButton("BtnBuyElf");
		setAsTabButton("BtnBuyNinja");
		setAsTabButton("BtnBuyMermaid");
		setAsTabButton("BtnBuyGenie");

		// A stored 0 means unbought, so the buy tab is shown and the select tab is hidden. The tab
		// 0 costume has no buy flag, and this code never hides it.
		if(DataHandlerScript.GetDataInt("BuyBtnCostumes1") == 0)
		{
			setTabButtonVisible(5, true);
			setTabButtonVisible(1, false);
			mbCoinVal[0] = true;
		}
		else
		{
			setTabButtonVisible(5, false);
			setTabButtonVisible(1, true);
			mbCoinVal[0] = false;
		}

		if(DataHandlerScript.GetDataInt("BuyBtnCostumes2") == 0)
		{
			setTabButtonVisible(6, true);
			setTabButtonVisible(2, false);
			mbCoinVal[1] = true;
		}
		else
		{
			setTabButtonVisible(6, false);
			setTabButtonVisible(2, true);
			mbCoinVal[1] = false;
		}

		if(DataHandlerScript.GetDataInt("BuyBtnCostumes3") == 0)
		{
			setTabButtonVisible(7, true);
			setTabButtonVisible(3, false);
			mbCoinVal[3] = true;
		}
		else
		{
			setTabButtonVisible(7, false);
			setTabButtonVisible(3, true);
			mbCoinVal[3] = false;
		}
		
		if(DataHandlerScript.GetDataInt("BuyBtnCostumes4") == 0)
		{
			setTabButtonVisible(8, true);
			setTabButtonVisible(4, false);
			mbCoinVal[2] = true;
		}
		else
		{
			setTabButtonVisible(8, false);
			setTabButtonVisible(4, true);
			mbCoinVal[2] = false;
		}

		foreach(Transform child in gameObject.transform)
		{
			// Only direct children of CostumesBg are checked. Each coin image and its
			// CoinImageItem counterpart share one mbCoinVal entry; for example, GenieCoin and
			// CoinImageItem3 both use index 2.
			if(child.gameObject.name == "CostumesBg")
			{
				foreach(Transform mChild in child) {
					if(mChild.gameObject.name == "ElfCoin")
					{
						mChild.gameObject.SetActive(mbCoinVal[0]);
					}
					if(mChild.gameObject.name == "NinjaCoin")
					{
						mChild.gameObject.SetActive(mbCoinVal[1]);
					}					
					if(mChild.gameObject.name == "GenieCoin")
					{
						mChild.gameObject.SetActive(mbCoinVal[2]);
					}
					if(mChild.gameObject.name == "MermaidCoin")
					{
						mChild.gameObject.SetActive(mbCoinVal[3]);
					}
					if(mChild.gameObject.name == "CoinImageItem1")
					{
						mChild.gameObject.SetActive(mbCoinVal[0]);
					}
					if(mChild.gameObject.name == "CoinImageItem2")
					{
						mChild.gameObject.SetActive(mbCoinVal[1]);
					}					
					if(mChild.gameObject.name == "CoinImageItem3")
					{
						mChild.gameObject.SetActive(mbCoinVal[2]);
					}
					if(mChild.gameObject.name == "CoinImageItem4")
					{
						mChild.gameObject.SetActive(mbCoinVal[3]);
					}
				}
			}
		}

		// Clears every tab, then highlights the stored CurrentPlayerNo's select tab; the genie is
		// player 3 on tab 4 and the mermaid player 4 on tab 3.
		setTabButtonActive(0, false);
		setTabButtonActive(1, false);
		setTabButtonActive(2, false);	
		setTabButtonActive(3, false);
		setTabButtonActive(4, false);
		setTabButtonActive(5, false);
		setTabButtonActive(6, false);	
		setTabButtonActive(7, false);
		setTabButtonActive(8, false);

		// Other values pass through unchanged, so a stored 0, 1 or 2 highlights tab 0, 1 or 2.
		setTabButtonActive(miCurrentPlayerNo == 3 ? 4 : miCurrentPlayerNo == 4 ? 3 : miCurrentPlayerNo, true);
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.STATE_ACTIVE)
		{	
			Debug.Log("----- In Derived class event handle : " + item.name);
			if(item.name == "BtnSelectSuperKirara")
			{	
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				// Only the five select tabs are toggled here, so buy tabs 5 to 8 keep their state
				// from Start.
				setTabButtonActive(0, true);
				setTabButtonActive(1, false);
				setTabButtonActive(2, false);	
				setTabButtonActive(3, false);
				setTabButtonActive(4, false);
				// No ownership check is made here. An unbought costume's select tab is hidden by
				// Start or stays hidden until its buy branch shows it.
				DataHandlerScript.SetData("CurrentPlayerNo", 0);

			}
			else if(item.name == "BtnSelectElf")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				setTabButtonActive(0, false);
				setTabButtonActive(1, true);
				setTabButtonActive(2, false);	
				setTabButtonActive(3, false);
				setTabButtonActive(4, false);
				DataHandlerScript.SetData("CurrentPlayerNo", 1);
			}
			else if(item.name == "BtnSelectNinja")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				setTabButtonActive(0, false);
				setTabButtonActive(1, false);
				setTabButtonActive(2, true);	
				setTabButtonActive(3, false);
				setTabButtonActive(4, false);
				DataHandlerScript.SetData("CurrentPlayerNo", 2);
			}
			else if(item.name == "BtnSelectMermaid")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				setTabButtonActive(0, false);
				setTabButtonActive(1, false);
				setTabButtonActive(2, false);	
				setTabButtonActive(3, true);
				setTabButtonActive(4, false);
				DataHandlerScript.SetData("CurrentPlayerNo", 4);
			}
			else if(item.name == "BtnSelectGenie")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				setTabButtonActive(0, false);
				setTabButtonActive(1, false);
				setTabButtonActive(2, false);	
				setTabButtonActive(3, false);
				setTabButtonActive(4, true);
				DataHandlerScript.SetData("CurrentPlayerNo", 3);
			}

			// This starts a separate if-chain, so buy names are tested after the select chain; a
			// given name matches at most one branch across both chains.
			if(item.name == "BtnBuyElf")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				// Prices rise by 1000 per costume: elf 1000, ninja 2000, mermaid 3000, genie 4000.
				// For example, with 2500 coins the ninja purchase leaves 500, while the mermaid
				// purchase only plays the click sound.
				int iCointsAvailable = DataHandlerScript.GetDataInt("TotalCoinsAvailable");
				if(iCointsAvailable >= 1000)
				{
					DataHandlerScript.SetData("TotalCoinsAvailable", iCointsAvailable - 1000);
					DataHandlerScript.SetData("BuyBtnCostumes1", 1);
					// Swaps the tab pair so the bought costume shows its select tab. Buying does
					// not select the costume or change CurrentPlayerNo.
					setTabButtonVisible(5, false);
					setTabButtonVisible(1, true);
					mbCoinVal[0] = false;
				}
			}
			else if(item.name == "BtnBuyNinja")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				int iCointsAvailable = DataHandlerScript.GetDataInt("TotalCoinsAvailable");
				if(iCointsAvailable >= 2000)
				{
					DataHandlerScript.SetData("TotalCoinsAvailable", iCointsAvailable - 2000);
					DataHandlerScript.SetData("BuyBtnCostumes2", 1);
					setTabButtonVisible(6, false);
					setTabButtonVisible(2, true);
					mbCoinVal[1] = false;
				}
			}
			else if(item.name == "BtnBuyMermaid")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				int iCointsAvailable = DataHandlerScript.GetDataInt("TotalCoinsAvailable");
				if(iCointsAvailable >= 3000)
				{
					DataHandlerScript.SetData("TotalCoinsAvailable", iCointsAvailable - 3000);
					DataHandlerScript.SetData("BuyBtnCostumes3", 1);
					setTabButtonVisible(7, false);
					setTabButtonVisible(3, true);
					// The mermaid clears index 3, which drives the MermaidCoin and CoinImageItem4
					// images.
					mbCoinVal[3] = false;
				}
			}
			else if(item.name == "BtnBuyGenie")
			{
				if(DataHandlerScript.GetDataInt("Sfx") == 1)
				{
					AudioSource.PlayClipAtPoint(_audBtnClick, Vector3.zero);
				}
				int iCointsAvailable = DataHandlerScript.GetDataInt("TotalCoinsAvailable");
				if(iCointsAvailable >= 4000)
				{
					DataHandlerScript.SetData("TotalCoinsAvailable", iCointsAvailable - 4000);
					DataHandlerScript.SetData("BuyBtnCostumes4", 1);
					setTabButtonVisible(8, false);
					setTabButtonVisible(4, true);
					mbCoinVal[2] = false;
				}
			}
		}

		// This loop sits outside the active-state check, so every event, even one ignored above,
		// reapplies mbCoinVal to the coin images. This is what hides the price of a costume that
		// was just bought.
		foreach(Transform child in gameObject.transform)
		{
			if(child.gameObject.name == "CostumesBg")
			{
				foreach(Transform mChild in child) {
					if(mChild.gameObject.name == "ElfCoin")
					{
						mChild.gameObject.SetActive(mbCoinVal[0]);
					}
					if(mChild.gameObject.name == "NinjaCoin")
					{
						mChild.gameObject.SetActive(mbCoinVal[1]);
					}					
					if(mChild.gameObject.name == "GenieCoin")
					{
						mChild.gameObject.SetActive(mbCoinVal[2]);
					}
					if(mChild.gameObject.name == "MermaidCoin")
					{
						mChild.gameObject.SetActive(mbCoinVal[3]);
					}
					if(mChild.gameObject.name == "CoinImageItem1")
					{
						mChild.gameObject.SetActive(mbCoinVal[0]);
					}
					if(mChild.gameObject.name == "CoinImageItem2")
					{
						mChild.gameObject.SetActive(mbCoinVal[1]);
					}					
					if(mChild.gameObject.name == "CoinImageItem3")
					{
						mChild.gameObject.SetActive(mbCoinVal[2]);
					}
					if(mChild.gameObject.name == "CoinImageItem4")
					{
						mChild.gameObject.SetActive(mbCoinVal[3]);
					}
				}
			}
		}
	}

	public override void OnExitAnimationCompleted()
	{
	}	
}
