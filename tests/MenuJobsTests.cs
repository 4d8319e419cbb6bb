/*
 * Plays the host's menu scene from end to end. Each test starts with Play.Start, which clears the
 * platform's request log, the store's paid flag and Engine.Errors. It then taps named buttons
 * through Host and waits with Play.Until for a screen to reach STATE_READY_FOR_INPUT. Results are
 * read from the saved data in DataHandlerScript, the requests sent to NativePlatform, the main
 * camera's AudioSource and what Host.Show prints. Every test ends by asserting that Engine.Errors
 * stayed empty.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuJobsTests
	{
		static bool Ready(string screen)
		{
			GameObject go = GameObject.Find(screen);
			// Returns false while the screen does not exist as well as while it is still
			// animating, so Until can wait across the screen's creation.
			return go != null && go.GetComponent<GUIItemsManager>().meState == eGUI_ITEMS_MANAGER_STATE.STATE_READY_FOR_INPUT;
		}

		static bool Locked(string name)
		{
			// Reads GUIItem._bActive, which marks the button of the current choice. With music on,
			// BtnMusicOn reads true and BtnMusicOff reads false.
			return Host.Find(name).GetComponent<GUIItem>()._bActive;
		}

		// What `show` prints of the object, with the name of the art it shows.
		static string Shown(string name)
		{
			return Host.Show(name);
		}

		static void OpenOptions()
		{
			Assert.True(Host.Tap("BtnSettings"));
			// Asserts that Host.Tap returned true, then waits up to 3 s for the options screen to
			// take input.
			Assert.True(Play.Until(() => Ready("OptionGUI"), 3));
		}

		[Fact]
		public void StartShowsTheMainMenuWithFirstLaunchDefaults()
		{
			Play.Start();
			Assert.True(Ready("MainMenuGUI"));
			foreach (string button in new[] { "BtnAdventure", "BtnShop", "BtnSettings", "BtnGamecenter", "BtnAchievement", "BtnRemoveAds" })
				Assert.True(Host.Find(button).activeInHierarchy, button);
			// At start the platform is asked to hide the banner and then to show it at the bottom,
			// and these two are the first entries in the request log.
			Assert.Equal(new[] { "Hide_Banner_Ads", "Show_Banner_Bottom_Ads" }, NativePlatform.requests);
			Assert.True(Camera.mainCamera.GetComponent<AudioSource>().isPlaying);
			Host.Wait(0.2f);
			// The menu figure's x scale is 0.8 after 0.2 s, checked to three decimal places.
			Assert.Equal(0.8f, Host.Find("HomeKirara").transform.localScale.x, 3);

			// Defaults written on the first launch: sound and music on, multiplier 1, no coins,
			// one of each of the four power-ups, and the two float rates below.
			Assert.Equal(1, DataHandlerScript.GetDataInt("FirstLaunch"));
			Assert.Equal(1, DataHandlerScript.GetDataInt("Sfx"));
			Assert.Equal(1, DataHandlerScript.GetDataInt("Music"));
			Assert.Equal(1, DataHandlerScript.GetDataInt("StarMultiplierValue"));
			Assert.Equal(0, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
			for (int i = 1; i <= 4; i++)
				Assert.Equal(1, DataHandlerScript.GetDataInt("NoofPowerUp" + i));
			Assert.Equal(0.006f, DataHandlerScript.GetDataFloat("ShieldPowerUpReducer"));
			Assert.Equal(0.0009f, DataHandlerScript.GetDataFloat("PlayerEnergyReducerOnEnemy"));

			// Escape on the main menu asks the platform for its pop-up.
			Host.Key(KeyCode.Escape);
			Assert.Equal("ShowPopup", NativePlatform.requests[NativePlatform.requests.Count - 1]);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PlayFliesOffThroughTheRotorIntoARunWithStageScoreAndMultiplierReset()
		{
			Play.Start();
			// These values are set before the tap so that the end of the test can check they are
			// reset.
			DataHandlerScript.SetData("CurrentStage", 2);
			DataHandlerScript.SetData("StarMultiplierValue", 5);
			DataHandlerScript.SetData("CurrentScore", 700);
			GameObject kirara = Host.Find("HomeKirara");
			GameObject rotor = Host.Find("TransitionRotor");
			Assert.False(rotor.GetComponent<MeshRenderer>().enabled);

			Assert.True(Host.Tap("BtnAdventure"));
			// The figure flies left past x -14.9 within 2 s. Within 1 s more the rotor's animation
			// reaches its frame 8, while no Player exists yet.
			Assert.True(Play.Until(() => kirara.transform.position.x < -14.9f, 2));
			Sprite blades = rotor.GetComponent<SpriteData>()._Sprite;
			Assert.True(Play.Until(() => blades.frame == "transition_rotor_8.png", 1));
			Assert.Null(GameObject.Find("Player"));

			// The run starts within one more second. One further step later the menu is gone, and
			// stage, score and multiplier are back to 0, 0 and 1.
			Assert.True(Play.Until(() => GameObject.Find("Player") != null, 1));
			Host.Step();
			PlayerScript player = GameObject.Find("Player").GetComponent<PlayerScript>();
			Assert.Null(GameObject.Find("MainMenuGUI"));
			Assert.Equal(0, DataHandlerScript.GetDataInt("CurrentStage"));
			Assert.Equal(0, player.GetCurrentScoreValue());
			Assert.Equal(1, player.GetMultiplierValue());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void RemoveAdsStaysUnpaidUntilTheStoreIsPaid()
		{
			Play.Start();
			Assert.True(Host.Tap("BtnRemoveAds"));
			// With the store unpaid, the purchase request is still sent, marked unpaid, and
			// nothing else changes.
			Assert.Contains("InAppNonConsumable 0 unpaid", NativePlatform.requests);
			Assert.True(Host.Find("BtnRemoveAds").activeInHierarchy);
			Assert.Equal(0, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
			Assert.Equal(0, DataHandlerScript.GetDataInt("DreamChaserRemoveAds"));

			// Once the store is paid, the same tap hides the button, grants 600 coins and sets the
			// saved flag to 1.
			NativePlatform.storePaid = true;
			Assert.True(Host.Tap("BtnRemoveAds"));
			Assert.Contains("InAppNonConsumable 0 paid", NativePlatform.requests);
			Assert.False(Host.Find("BtnRemoveAds").activeInHierarchy);
			Assert.Equal(600, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
			Assert.Equal(1, DataHandlerScript.GetDataInt("DreamChaserRemoveAds"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void LeaderboardAndAchievementButtonsOpenTheirBoards()
		{
			Play.Start();
			Assert.True(Host.Tap("BtnGamecenter"));
			Assert.True(Host.Tap("BtnAchievement"));
			// GetRange(2, 2) skips the two banner requests made at start, so the two board
			// requests are entries 2 and 3. The main menu stays ready, so neither board opens a
			// screen.
			Assert.Equal(new[] { "Show_Score Test_Displayed", "Show_Achievement Test_Displayed" }, NativePlatform.requests.GetRange(2, 2));
			Assert.True(Ready("MainMenuGUI"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void OptionsSwitchMusicAndSoundShowStoryAndTextsAndGoBack()
		{
			Play.Start();
			OpenOptions();
			// Music and sound start on, so their On buttons read as the current choice.
			Assert.True(Locked("BtnMusicOn"));
			Assert.True(Locked("BtnSoundOn"));

			Assert.True(Host.Tap("BtnMusicOff"));
			Assert.Equal(0, DataHandlerScript.GetDataInt("Music"));
			Assert.False(Camera.mainCamera.GetComponent<AudioSource>().isPlaying);
			Assert.True(Locked("BtnMusicOff"));
			Assert.False(Locked("BtnMusicOn"));
			Assert.True(Host.Tap("BtnSoundOff"));
			Assert.Equal(0, DataHandlerScript.GetDataInt("Sfx"));

			// Credits and Controls each swap the texture shown on OptionMenu without leaving the
			// screen.
			Assert.True(Host.Tap("BtnCredits"));
			Assert.Contains("texture=CreditsText", Shown("OptionMenu"));
			Assert.True(Host.Tap("BtnControls"));
			Assert.Contains("texture=ControlsText", Shown("OptionMenu"));

			Assert.True(Host.Tap("BtnStory"));
			Assert.True(Play.Until(() => Ready("StoryGUI"), 3));
			Assert.True(Host.Find("StoryPage").activeInHierarchy);
			Assert.Contains("texture=StoryPage1", Shown("StoryPage"));
			// One press and release on the story page turns it from page 1 to page 2.
			Host.Down();
			Host.Up();
			Assert.Contains("texture=StoryPage2", Shown("StoryPage"));

			// BackBtn goes back one screen at a time. From the story it returns to options and
			// hides the story page, then from options to the main menu, after which OptionGUI is
			// no longer found.
			Assert.True(Host.Tap("BackBtn"));
			Assert.True(Play.Until(() => Ready("OptionGUI"), 3));
			Assert.False(Host.Find("StoryPage").activeInHierarchy);

			Assert.True(Host.Tap("BackBtn"));
			Assert.True(Play.Until(() => Ready("MainMenuGUI"), 3));
			Assert.Null(GameObject.Find("OptionGUI"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void OptionsReopenOnTheSavedSettingsAndTheStoryKeepsToItsPages()
		{
			Play.Start();
			OpenOptions();
			Assert.True(Host.Tap("BtnMusicOff"));
			Assert.True(Host.Tap("BackBtn"));
			Assert.True(Play.Until(() => Ready("MainMenuGUI"), 3));
			OpenOptions();
			// The music choice made before leaving is still shown on reopening. Switching it back
			// on restarts the audio and saves 1.
			Assert.True(Locked("BtnMusicOff"));
			Assert.False(Locked("BtnMusicOn"));
			Assert.True(Host.Tap("BtnMusicOn"));
			Assert.True(Camera.mainCamera.GetComponent<AudioSource>().isPlaying);
			Assert.Equal(1, DataHandlerScript.GetDataInt("Music"));

			// Taps past the last page keep it; Escape leaves; the story opens again on page one.
			Assert.True(Host.Tap("BtnStory"));
			Assert.True(Play.Until(() => Ready("StoryGUI"), 3));
			// Five press-and-release pairs from page 1 end on page 4, the last page.
			for (int i = 0; i < 5; i++)
			{
				Host.Down();
				Host.Up();
			}
			Assert.Contains("texture=StoryPage4", Shown("StoryPage"));
			Host.Key(KeyCode.Escape);
			Assert.True(Play.Until(() => Ready("OptionGUI"), 3));
			Assert.False(Host.Find("StoryPage").activeInHierarchy);
			Assert.True(Host.Tap("BtnStory"));
			// This is checked right after the tap, with no wait, so the story is on page 1 from
			// the moment it opens.
			Assert.Contains("texture=StoryPage1", Shown("StoryPage"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SavedDataCarriesOverToTheNextRun()
		{
			// A fresh temporary folder gives this test its own save file.
			string dir = Directory.CreateTempSubdirectory().FullName;
			string save = Path.Combine(dir, "save.txt");
			try
			{
				Play.Start();
				// Play.Start began with data kept in memory, and Host.Start(save) starts over with
				// the saved data tied to the file.
				Host.Start(save);
				NativePlatform.storePaid = true;
				Assert.True(Host.Tap("BtnRemoveAds"));
				// The store goes back to unpaid, so the remove-ads state seen after the restart
				// comes from the saved data alone.
				NativePlatform.storePaid = false;
				PlayerPrefs.Save(); // as the host does on quit

				// A new start from the same file restores the coins and keeps the button hidden.
				Host.Start(save);
				Assert.Equal(600, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
				Assert.False(Host.Find("BtnRemoveAds").activeInHierarchy);
				Assert.True(Ready("MainMenuGUI"));
				// The main camera's music starts with the scene, unless the saved setting has it off.
				Assert.True(Camera.mainCamera.GetComponent<AudioSource>().isPlaying);
				// Music off is saved, and the next start from the file stays silent.
				DataHandlerScript.SetData("Music", 0);
				PlayerPrefs.Save();
				Host.Start(save);
				Assert.False(Camera.mainCamera.GetComponent<AudioSource>().isPlaying);
				Assert.Empty(Engine.Errors);
			}
			finally
			{
				// Clearing filePath returns PlayerPrefs to memory, so later tests don't save into
				// the folder that is deleted next.
				PlayerPrefs.filePath = null;
				Directory.Delete(dir, true);
			}
		}
	}
}
