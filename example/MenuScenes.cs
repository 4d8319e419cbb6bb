using UnityEngine;

// The main-menu, shop and options prefabs: the objects and components their scripts look up by name or field.
// Each method returns the prefab's root (Scene marks it as a prefab). Art is blank placeholders.
public static class MenuScenes
{
	// MainMenu (MainMenuHandlerScript)
	//   MainMenuSpriteManager            sprite manager (HomeKirara and rotor frames)
	//   MainMenuScreenManager            ScreenManager: [0] MainMenuGUI
	//     MainMenuGUI (MainMenuScript)   BtnAdventure, BtnShop, BtnSettings, BtnGamecenter, BtnAchievement, BtnRemoveAds
	//   HomeKirara (SpriteData "HomeKiraraAnim", HomeKiraraScript)
	//   TransitionRotor (MeshRenderer, SpriteData "Transition")
	public static GameObject MainMenu()
	{
		GameObject root = SceneKit.Make("MainMenu", null, Vector3.zero);
		root.AddComponent<MainMenuHandlerScript>();
		GameObject sprites = SceneKit.SpriteManager("MainMenuSpriteManager", root.transform);

		MainMenuScript menu = SceneKit.Page<MainMenuScript>("MainMenuGUI", root.transform, Vector3.zero);
		menu._audBtnClick = SceneKit.Clip();
		Transform t = menu.transform;
		SceneKit.Button("BtnAdventure", t, new Vector3(0, -1.5f, 0), 2, 1);
		SceneKit.Button("BtnShop", t, new Vector3(-4.5f, -3.5f, 0));
		SceneKit.Button("BtnSettings", t, new Vector3(-3, -3.5f, 0));
		SceneKit.Button("BtnGamecenter", t, new Vector3(3, -3.5f, 0));
		SceneKit.Button("BtnAchievement", t, new Vector3(4.5f, -3.5f, 0));
		SceneKit.Button("BtnRemoveAds", t, new Vector3(4.5f, 3.5f, 0));
		ScreenManager manager = SceneKit.Manager("MainMenuScreenManager", root.transform, Vector3.zero, menu.gameObject);

		GameObject rotor = SceneKit.SpriteObj("TransitionRotor", root.transform, new Vector3(0, 0, -1), sprites, "transition_rotor_1.png",
			SceneKit.Anim("Transition", false, 12, SceneKit.Seq("transition_rotor_", 1, 8, ".png")));
		rotor.AddComponent<MeshRenderer>().material = SceneKit.Mat();

		GameObject kirara = SceneKit.SpriteObj("HomeKirara", root.transform, new Vector3(3, 0.5f, 0), sprites, "home_kirara_1.png",
			SceneKit.Anim("HomeKiraraAnim", true, 8, SceneKit.Seq("home_kirara_", 1, 4, ".png")));
		HomeKiraraScript home = kirara.AddComponent<HomeKiraraScript>();
		home._goTransitionRotor = rotor;
		home._goScreenManager = manager.gameObject;
		return root;
	}

	// ShopScene (ShopHandlerScript, ShopMenuScript)
	//   ShopScreenManager                ScreenManager: [0] ShopGUI
	//     ShopGUI (ShopScreenScript)     BtnHome, BtnCostumes, BtnBoost, BtnUpgrades, BtnGetmore, BtnPlay, TxtTotalCoins (GUIText)
	// Prefabs the shop instantiates (roots of their own, outside the shop):
	//   ShopSubScreenManager             ScreenManager: [0] ShopCostumes, [1] ShopBoost, [2] ShopUpgrades, [3] ShopGetmore
	//     ShopCostumes (ShopCostumesScript)  CostumesBg (scroll content, 2 pages): BtnSelect*, BtnBuy*, *Coin, CoinImageItem1..4
	//     ShopBoost (ShopBoostScript)        BtnBuyEnergy, BtnBuyMagnet, BtnBuySP, BtnBuyMultiplier, TxtNoofPowerUp1..4
	//     ShopUpgrades (ShopUpgradesScript)  BtnUpgrade{EnemyResistance,MagnetLength,Multiplier,SP}, Pro{EnemyResistance,MagnetLength,ScoreMultiplier,SPLength}
	//     ShopGetmore (GetmoreScript)        GetmoreContent (scroll content, 2 pages): BtnBuy1..5
	//   NotEnoughManager                 ScreenManager: [0] NotEnoughPopUp (NotEnoughScript) with BtnClose
	public static GameObject Shop()
	{
		GameObject root = SceneKit.Make("ShopScene", null, Vector3.zero);
		root.AddComponent<ShopHandlerScript>();
		ShopMenuScript shopMenu = root.AddComponent<ShopMenuScript>();

		ShopScreenScript screen = SceneKit.Page<ShopScreenScript>("ShopGUI", root.transform, Vector3.zero);
		screen._audBtnClick = SceneKit.Clip();
		Transform t = screen.transform;
		SceneKit.Button("BtnHome", t, new Vector3(-6, 4, 0));
		SceneKit.Button("BtnCostumes", t, new Vector3(-3, 4, 0));
		SceneKit.Button("BtnBoost", t, new Vector3(-1.5f, 4, 0));
		SceneKit.Button("BtnUpgrades", t, new Vector3(0, 4, 0));
		SceneKit.Button("BtnGetmore", t, new Vector3(1.5f, 4, 0));
		SceneKit.Button("BtnPlay", t, new Vector3(6, -4, 0));
		screen.mlblTotalCoins = SceneKit.Label("TxtTotalCoins", t, new Vector3(4.5f, 4, 0), "0");
		screen.subScreenManagerObjPref = ShopSubScreens();
		Engine.MakePrefab(screen.subScreenManagerObjPref);

		shopMenu._goShopScreenManager = SceneKit.Manager("ShopScreenManager", root.transform, Vector3.zero, screen.gameObject).gameObject;
		shopMenu._goNotenoughManagerPrefab = NotEnough();
		Engine.MakePrefab(shopMenu._goNotenoughManagerPrefab);
		return root;
	}

	static GameObject ShopSubScreens()
	{
		// Costumes: two pages (12 apart) scrolled under CostumesBg (the scroll content): each costume's select button
		// (y 1), buy button (y -1) and coin price images (y -1.6, -2.2). Page 0: SuperKirara, Elf, Ninja; page 1: Mermaid, Genie.
		ShopCostumesScript costumes = SceneKit.Page<ShopCostumesScript>("ShopCostumes", null, Vector3.zero);
		costumes._audBtnClick = SceneKit.Clip();
		GameObject bg = SceneKit.Quad("CostumesBg", costumes.transform, new Vector3(0, 0, 1));
		costumes._ScrollContent = bg.transform;
		costumes._PageWidth = 12;
		costumes._PageCount = 2;
		string[] names = { "SuperKirara", "Elf", "Ninja", "Mermaid", "Genie" };
		float[] x = { -4, 0, 4, 10, 14 };
		// Price images as the coin flags use them: [0] elf, [1] ninja, [2] genie, [3] mermaid.
		string[] coins = { null, "ElfCoin", "NinjaCoin", "MermaidCoin", "GenieCoin" };
		string[] coinImages = { null, "CoinImageItem1", "CoinImageItem2", "CoinImageItem4", "CoinImageItem3" };
		for (int i = 0; i < names.Length; i++)
		{
			SceneKit.Button("BtnSelect" + names[i], bg.transform, new Vector3(x[i], 1, 0));
			if (i == 0)
				continue;
			SceneKit.Button("BtnBuy" + names[i], bg.transform, new Vector3(x[i], -1, 0));
			SceneKit.Quad(coins[i], bg.transform, new Vector3(x[i], -1.6f, 0));
			SceneKit.Quad(coinImages[i], bg.transform, new Vector3(x[i], -2.2f, 0));
		}

		// Boost: four buy buttons and the owned counts.
		ShopBoostScript boost = SceneKit.Page<ShopBoostScript>("ShopBoost", null, Vector3.zero);
		boost._audBtnClick = SceneKit.Clip();
		Transform t = boost.transform;
		string[] boosts = { "BtnBuyEnergy", "BtnBuyMagnet", "BtnBuySP", "BtnBuyMultiplier" };
		for (int i = 0; i < boosts.Length; i++)
		{
			SceneKit.Button(boosts[i], t, new Vector3(-4.5f + 3 * i, 0, 0));
			SceneKit.Label("TxtNoofPowerUp" + (i + 1), t, new Vector3(-4.5f + 3 * i, 1, 0), "0");
		}

		// Upgrades: four buttons with their progress bars.
		ShopUpgradesScript upgrades = SceneKit.Page<ShopUpgradesScript>("ShopUpgrades", null, Vector3.zero);
		upgrades._audBtnClick = SceneKit.Clip();
		t = upgrades.transform;
		string[] ups = { "BtnUpgradeEnemyResistance", "BtnUpgradeMagnetLength", "BtnUpgradeMultiplier", "BtnUpgradeSP" };
		string[] bars = { "ProEnemyResistance", "ProMagnetLength", "ProScoreMultiplier", "ProSPLength" };
		for (int i = 0; i < ups.Length; i++)
		{
			SceneKit.Button(ups[i], t, new Vector3(4, 2 - 1.3f * i, 0));
			GameObject bar = SceneKit.Quad(bars[i], t, new Vector3(-1, 2 - 1.3f * i, 0));
			bar.AddComponent<ProgrssbarScript>()._Type = ProgrssbarScript.ProgressBarType.Horizontal;
		}

		// Get more: five coin packs on two pages (12 apart) under GetmoreContent. Page 0: BtnBuy1..3; page 1: BtnBuy4, 5.
		GetmoreScript getmore = SceneKit.Page<GetmoreScript>("ShopGetmore", null, Vector3.zero);
		getmore._audBtnClick = SceneKit.Clip();
		GameObject content = SceneKit.Make("GetmoreContent", getmore.transform, Vector3.zero);
		getmore._ScrollContent = content.transform;
		getmore._PageWidth = 12;
		getmore._PageCount = 2;
		for (int i = 1; i <= 5; i++)
			SceneKit.Button("BtnBuy" + i, content.transform, new Vector3(x[i - 1], 0, 0));

		return SceneKit.Manager("ShopSubScreenManager", null, Vector3.zero,
			costumes.gameObject, boost.gameObject, upgrades.gameObject, getmore.gameObject).gameObject;
	}

	static GameObject NotEnough()
	{
		NotEnoughScript popup = SceneKit.Page<NotEnoughScript>("NotEnoughPopUp", null, Vector3.zero);
		popup._audBtnClick = SceneKit.Clip();
		SceneKit.Quad("NotEnoughBg", popup.transform, new Vector3(0, 0, -2));
		SceneKit.Button("BtnClose", popup.transform, new Vector3(6, 2.5f, -3));
		return SceneKit.Manager("NotEnoughManager", null, Vector3.zero, popup.gameObject).gameObject;
	}

	// OptionScene (OptionSceneHandlerScript)
	//   OptionMenu (MeshRenderer, OptionMenuScript: two panel texts)
	//   OptionScreenManager              ScreenManager: [0] OptionGUI, [1] StoryGUI
	//     OptionGUI (OptionGUIScript)    BtnMusicOn, BtnMusicOff, BtnSoundOn, BtnSoundOff, BtnStory, BtnControls, BtnCredits, BackBtn
	//     StoryGUI (StoryScript)         BackBtn
	//   StoryPage (MeshRenderer, StoryChangeScript: four pages), inactive
	public static GameObject Options()
	{
		GameObject root = SceneKit.Make("OptionScene", null, Vector3.zero);
		root.AddComponent<OptionSceneHandlerScript>();

		OptionGUIScript gui = SceneKit.Page<OptionGUIScript>("OptionGUI", root.transform, Vector3.zero);
		gui._audBtnClick = SceneKit.Clip();
		Transform t = gui.transform;
		SceneKit.Button("BtnMusicOn", t, new Vector3(-4.5f, 2, 0));
		SceneKit.Button("BtnMusicOff", t, new Vector3(-3, 2, 0));
		SceneKit.Button("BtnSoundOn", t, new Vector3(-4.5f, 0.5f, 0));
		SceneKit.Button("BtnSoundOff", t, new Vector3(-3, 0.5f, 0));
		SceneKit.Button("BtnStory", t, new Vector3(-4.5f, -1, 0));
		SceneKit.Button("BtnControls", t, new Vector3(-4.5f, -2.5f, 0));
		SceneKit.Button("BtnCredits", t, new Vector3(-3, -2.5f, 0));
		SceneKit.Button("BackBtn", t, new Vector3(-6, 4, 0));

		StoryScript story = SceneKit.Page<StoryScript>("StoryGUI", root.transform, Vector3.zero);
		story._audBtnClick = SceneKit.Clip();
		SceneKit.Button("BackBtn", story.transform, new Vector3(-6, 4, 0));

		ScreenManager manager = SceneKit.Manager("OptionScreenManager", root.transform, Vector3.zero, gui.gameObject, story.gameObject);

		GameObject page = SceneKit.Quad("StoryPage", root.transform, new Vector3(0, 0, -1));
		page.AddComponent<StoryChangeScript>()._texStory = SceneKit.Textures(SceneKit.Seq("StoryPage", 1, 4, ""));
		page.SetActive(false);

		GameObject panel = SceneKit.Quad("OptionMenu", root.transform, new Vector3(2, 0, 0));
		OptionMenuScript menu = panel.AddComponent<OptionMenuScript>();
		menu._texOptionText = SceneKit.Textures("ControlsText", "CreditsText");
		menu._goStoryScreen = page;
		menu._goOptionScreenManager = manager.gameObject;
		return root;
	}
}
