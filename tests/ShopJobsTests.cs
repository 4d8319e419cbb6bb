/*
 * Drives the shop through simulated taps from the main menu and checks the saved values, visible
 * items and button states each action leaves behind. Each test starts a fresh game with
 * Play.Start; EnterShop then sets the coin total and taps into the shop, and Tab and ReopenShop
 * build on it so that no tap is sent before the screen it targets is ready for input. Ready, Shown
 * and Locked only read state: a screen's GUIItemsManager state, whether an object is active in the
 * hierarchy, and a GUIItem's _bActive flag. Coin packs go through NativePlatform, whose storePaid
 * flag decides whether a purchase completes.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ShopJobsTests
	{
		// From the main menu into the shop with that many coins, until the shop and its costumes tab take taps.
		static void EnterShop(int coins)
		{
			// The total is written before the tap, so the shop has it when it opens; TxtTotalCoins
			// then shows it, as the first test checks with 1234.
			DataHandlerScript.SetData("TotalCoinsAvailable", coins);
			Assert.True(Host.Tap("BtnShop"));
			// Both the shop and its costumes page, the one open on entry, must be ready before the
			// test taps anything inside them.
			Assert.True(Play.Until(() => Ready("ShopGUI") && Ready("ShopCostumes"), 3));
		}

		// Home to the main menu, then into the shop again.
		static void ReopenShop()
		{
			Assert.True(Host.Tap("BtnHome"));
			Assert.True(Play.Until(() => Ready("MainMenuGUI"), 3));
			// Passes the current saved total back in, so reopening leaves the coins as they were.
			EnterShop(DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
		}

		// Taps a shop tab and waits until its page is up.
		static void Tab(string button, string page)
		{
			Assert.True(Host.Tap(button));
			Assert.True(Play.Until(() => Ready(page), 3));
			Host.Step();
		}

		static bool Ready(string screen)
		{
			GameObject go = GameObject.Find(screen);
			// The null check comes first because a screen that is closed or not yet built is not
			// found; any object of that name is assumed to carry a GUIItemsManager.
			return go != null && go.GetComponent<GUIItemsManager>().meState == eGUI_ITEMS_MANAGER_STATE.STATE_READY_FOR_INPUT;
		}

		static bool Shown(string name)
		{
			// activeInHierarchy is false when the object or any of its parents is inactive, so
			// hiding a page hides everything under it.
			return Host.Find(name).activeInHierarchy;
		}

		static bool Locked(string name)
		{
			// A true _bActive is what these tests read as locked: the open tab's button or the
			// chosen costume's select button.
			return Host.Find(name).GetComponent<GUIItem>()._bActive;
		}

		[Fact]
		public void TabsShowTheirPageAndLockTheirButton()
		{
			Play.Start();
			EnterShop(1234);
			Assert.Equal("1234", Host.Text(Host.Find("TxtTotalCoins")));
			// The costumes tab is open on entry, so its button starts locked.
			Assert.True(Locked("BtnCostumes"));

			Tab("BtnBoost", "ShopBoost");
			Assert.False(Shown("ShopCostumes"));
			Assert.True(Locked("BtnBoost"));
			Assert.False(Locked("BtnCostumes"));
			Tab("BtnUpgrades", "ShopUpgrades");
			Tab("BtnGetmore", "ShopGetmore");
			Assert.False(Shown("ShopUpgrades"));
			Tab("BtnCostumes", "ShopCostumes");
			Assert.True(Locked("BtnCostumes"));
			Assert.False(Locked("BtnGetmore"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void CostumesBuyWithEnoughCoinsAndSelect()
		{
			Play.Start();
			EnterShop(1999);
			Assert.False(Shown("BtnSelectElf"));
			Assert.True(Host.Tap("BtnBuyNinja"));     // 2000: not enough, nothing changes
			Assert.Equal(1999, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
			Assert.True(Shown("NinjaCoin"));

			Assert.True(Host.Tap("BtnBuyElf"));
			// The elf costs 1000 here: 1999 - 1000 = 999. BuyBtnCostumes1 records the purchase,
			// and the buy button and price images hide.
			Assert.Equal(999, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
			Assert.Equal(1, DataHandlerScript.GetDataInt("BuyBtnCostumes1"));
			Assert.False(Shown("BtnBuyElf"));
			Assert.False(Shown("ElfCoin"));
			Assert.False(Shown("CoinImageItem1"));

			Assert.True(Host.Tap("BtnSelectElf"));
			// Selecting the elf stores costume number 1 and moves the lock from the first
			// costume's select button to the elf's.
			Assert.Equal(1, DataHandlerScript.GetDataInt("CurrentPlayerNo"));
			Assert.True(Locked("BtnSelectElf"));
			Assert.False(Locked("BtnSelectSuperKirara"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void BoostBuysAPowerUpAndShowsTheCount()
		{
			Play.Start();
			EnterShop(350);
			int energy = DataHandlerScript.GetDataInt("NoofPowerUp1");
			int multiplier = DataHandlerScript.GetDataInt("NoofPowerUp4");
			Tab("BtnBoost", "ShopBoost");

			Assert.True(Host.Tap("BtnBuyMultiplier"));
			// The multiplier boost costs 250: 350 - 250 = 100, so the second tap falls short and
			// the count stays the same.
			Assert.Equal(100, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
			Assert.Equal(multiplier + 1, DataHandlerScript.GetDataInt("NoofPowerUp4"));
			Assert.Equal((multiplier + 1).ToString(), Host.Text(Host.Find("TxtNoofPowerUp4")));
			Assert.True(Host.Tap("BtnBuyMultiplier"));    // 250: not enough
			Assert.Equal(multiplier + 1, DataHandlerScript.GetDataInt("NoofPowerUp4"));
			Assert.True(Host.Tap("BtnBuyEnergy"));
			// The energy boost then takes the remaining 100 down to 0.
			Assert.Equal(0, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
			Assert.Equal((energy + 1).ToString(), Host.Text(Host.Find("TxtNoofPowerUp1")));
			Assert.Equal("0", Host.Text(Host.Find("TxtTotalCoins")));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void UpgradesSpendCoinsAndShortOfCoinsShowTheNotEnoughPopUp()
		{
			Play.Start();
			// Starting the reducer at 0.002 leaves only the last magnet step to buy, and that step
			// takes all 5000 coins.
			DataHandlerScript.SetData("MagnetPowerUpReducer", 0.002f);
			EnterShop(5000);
			Tab("BtnUpgrades", "ShopUpgrades");
			Assert.False(Locked("BtnUpgradeMagnetLength"));

			// The last magnet step: spent, and the maxed upgrade locks.
			Assert.True(Host.Tap("BtnUpgradeMagnetLength"));
			Assert.Equal(0, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
			Assert.True(DataHandlerScript.GetDataFloat("MagnetPowerUpReducer") <= 0.001f);
			Assert.True(Locked("BtnUpgradeMagnetLength"));

			// Short of coins: the pop-up, and the tabs stay until it is closed.
			float shield = DataHandlerScript.GetDataFloat("ShieldPowerUpReducer");
			Assert.True(Host.Tap("BtnUpgradeSP"));
			Assert.True(Play.Until(() => Ready("NotEnoughPopUp"), 2));
			// The saved NotEnough flag is 1 while the pop-up is open and goes back to 0 once it is
			// closed.
			Assert.Equal(1, DataHandlerScript.GetDataInt("NotEnough"));
			Assert.Equal(shield, DataHandlerScript.GetDataFloat("ShieldPowerUpReducer"));
			// While the pop-up is open a tab tap does not switch pages.
			Assert.True(Host.Tap("BtnBoost"));
			Assert.True(Shown("ShopUpgrades"));
			Assert.False(Shown("ShopBoost"));

			Assert.True(Host.Tap("BtnClose"));
			Assert.True(Play.Until(() => Host.Find("NotEnoughPopUp") == null, 2));
			Assert.Equal(0, DataHandlerScript.GetDataInt("NotEnough"));
			Tab("BtnBoost", "ShopBoost");
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void CoinPacksStayUnpaidAndGiveTheirCoinsOncePaid()
		{
			Play.Start();
			EnterShop(100);
			Tab("BtnGetmore", "ShopGetmore");
			Assert.True(Host.Tap("BtnBuy1"));
			// Without storePaid the request is recorded as unpaid and no coins are added, so the
			// total stays at 100.
			Assert.Contains("InAppConsumable 1 unpaid", NativePlatform.requests);
			Assert.Equal(100, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));

			// The flag is static state shared between tests, so the finally block resets it even
			// when an assertion fails.
			NativePlatform.storePaid = true;
			try
			{
				Assert.True(Host.Tap("BtnBuy2"));
				// Pack 2 adds 1400 (100 + 1400 = 1500); pack 5 then adds 10000, giving 11500.
				Assert.Equal(1500, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
				Host.Swipe(-8);     // the next page: packs 4 and 5
				Assert.True(Host.Tap("BtnBuy5"));
				Assert.Contains("InAppConsumable 5 paid", NativePlatform.requests);
				Assert.Equal(11500, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
				Assert.Equal("11500", Host.Text(Host.Find("TxtTotalCoins")));
			}
			finally
			{
				NativePlatform.storePaid = false;
			}
			Assert.Empty(Engine.Errors);
		}

		// The mermaid's and the genie's price images and select tabs after reopening the shop.
		[Fact]
		public void AfterBuyingTheMermaidTheGeniePriceStillShows()
		{
			Play.Start();
			EnterShop(3000);
			Host.Swipe(-8);
			Assert.True(Host.Tap("BtnBuyMermaid"));
			Assert.Equal(1, DataHandlerScript.GetDataInt("BuyBtnCostumes3"));
			Assert.False(Shown("MermaidCoin"));

			ReopenShop();
			Assert.False(Shown("MermaidCoin"));
			// BuyBtnCostumes3 marks the mermaid as bought, and CoinImageItem4 is the mermaid's
			// price image while CoinImageItem3 is the genie's.
			Assert.False(Shown("CoinImageItem4"));
			Assert.False(Shown("BtnBuyMermaid"));
			Assert.True(Shown("BtnSelectMermaid"));
			Assert.True(Shown("GenieCoin"));
			Assert.True(Shown("CoinImageItem3"));
			Assert.True(Shown("BtnBuyGenie"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TheChosenGeniesAndMermaidsTabsAreActiveOnReopening()
		{
			Play.Start();
			// Both costumes are marked as bought, so their select buttons can be used with no
			// coins.
			DataHandlerScript.SetData("BuyBtnCostumes3", 1);
			DataHandlerScript.SetData("BuyBtnCostumes4", 1);
			EnterShop(0);
			Host.Swipe(-8);
			Assert.True(Host.Tap("BtnSelectGenie"));
			// Selecting the genie stores 3 and selecting the mermaid stores 4, numbers that differ
			// from those in the BuyBtnCostumes keys.
			Assert.Equal(3, DataHandlerScript.GetDataInt("CurrentPlayerNo"));

			ReopenShop();
			// After reopening, the lock follows the saved CurrentPlayerNo.
			Assert.True(Locked("BtnSelectGenie"));
			Assert.False(Locked("BtnSelectMermaid"));
			Assert.False(Locked("BtnSelectSuperKirara"));

			Host.Swipe(-8);
			Assert.True(Host.Tap("BtnSelectMermaid"));
			Assert.Equal(4, DataHandlerScript.GetDataInt("CurrentPlayerNo"));
			ReopenShop();
			Assert.True(Locked("BtnSelectMermaid"));
			Assert.False(Locked("BtnSelectGenie"));
			Assert.Empty(Engine.Errors);
		}
	}
}
