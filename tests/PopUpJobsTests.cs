/*
 * Plays full runs in the host's gameplay scene. Each test starts with Play.Start and
 * Play.StartRun, lets the run end or makes it end, and then drives the pop-ups with taps and
 * Escape, waiting for each screen with Play.Until. A run left alone ends by itself, with the flyer
 * falling, within the 6 s the tests allow for the run-end screens. The coins set just before the
 * end decide whether the SaveMe offer appears, and distance added with Ahead raises the score.
 * Results are read from saved data, label texts and what Host.Show prints.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	// Pause, run end, save me, level up, score pop-up and the rainbow hole, through the host's gameplay scene.
	public class PopUpJobsTests
	{
		/// <summary>
		/// Also used for PauseBtn, which counts as ready once a run is under the player's control.
		/// </summary>
		static bool Ready(string screen)
		{
			GameObject go = GameObject.Find(screen);
			return go != null && go.GetComponent<GUIItemsManager>().meState == eGUI_ITEMS_MANAGER_STATE.STATE_READY_FOR_INPUT;
		}

		static int Data(string key) { return DataHandlerScript.GetDataInt(key); }

		static string Text(string name) { return Host.Text(Host.Find(name)); }

		/// <summary>
		/// Taps the button, then waits up to 3 s for the named screen to take input.
		/// </summary>
		static void TapUntil(string button, string screen)
		{
			Assert.True(Host.Tap(button));
			Assert.True(Play.Until(() => Ready(screen), 3));
		}

		// Moves the flyer (body and head) forward: distance flown counts for the score (300 units are about 1500 points).
		static void Ahead(PlayerScript p, float dx)
		{
			// Body and head move by the same amount, and the Host.Step that follows lets the run
			// count the distance.
			p.transform.position += new Vector3(dx, 0, 0);
			p.getHead().transform.position += new Vector3(dx, 0, 0);
			Host.Step();
		}

		// After a restart: the new run's flyer, once its launch is over.
		static PlayerScript Launched(PlayerScript old)
		{
			PlayerScript p = null;
			Assert.True(Play.Until(() =>
			{
				GameObject go = GameObject.Find("Player");
				p = go == null ? null : go.GetComponent<PlayerScript>();
				// p != old skips the previous run's flyer, and a ready PauseBtn marks the launch
				// as over. Up to 15 s are allowed, and p is set inside the condition so that it
				// can be returned.
				return p != null && p != old && !p._bPause && Ready("PauseBtn");
			}, 15));
			return p;
		}

		// Flies on to the seventh segment, shows its rainbow hole (hidden in early segments) and puts it on the flyer.
		static void EnterHole(PlayerScript p)
		{
			for (int i = 0; i < 6; i++)
				Ahead(p, 20.5f);
			GameObject hole = Host.Find("RainbowHole");
			hole.SetActive(true);
			// The hole is placed on the flyer, and the change of stage happens in later frames,
			// which the callers wait for with Launched.
			hole.transform.position = p.transform.position;
		}

		static int BlackBackgrounds()
		{
			// Counts active clones of the black background. The tests expect one while a pause or
			// run-end pop-up is up and none during play.
			return Engine.SceneObjects().FindAll(g => g.name == "BgBlack(Clone)" && g.activeInHierarchy).Count;
		}

		[Fact]
		public void PauseResumesRestartsAndGoesHome()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			Assert.True(Play.Until(() => Ready("PauseBtn"), 1));
			TapUntil("BtnPause", "PausePopUpAdv");
			// Pausing makes the body and head rigidbodies kinematic, so the flyer holds its height
			// through a 1 s wait.
			Assert.True(p._bPause && p.rigidbody.isKinematic && p.getHead().rigidbody.isKinematic);
			Assert.Equal(1, BlackBackgrounds());
			float y = p.transform.position.y;
			Host.Wait(1);
			Assert.Equal(y, p.transform.position.y);

			TapUntil("BtnResume", "PauseBtn");
			// Resuming undoes all three, removes the black background and leaves no Cloud(Clone)
			// in the scene.
			Assert.False(p._bPause || p.rigidbody.isKinematic || p.getHead().rigidbody.isKinematic);
			Assert.Equal(0, BlackBackgrounds());
			Assert.Null(GameObject.Find("Cloud(Clone)"));

			// Escape toggles: the first press opens the pause pop-up, the second returns to play.
			Host.Key(KeyCode.Escape);
			Assert.True(Play.Until(() => Ready("PausePopUpAdv"), 2));
			Assert.True(p._bPause);
			Host.Key(KeyCode.Escape);
			Assert.True(Play.Until(() => Ready("PauseBtn"), 2));
			Assert.False(p._bPause);

			TapUntil("BtnPause", "PausePopUpAdv");
			// Restart launches a new run and counts once in RateitCount.
			Assert.True(Host.Tap("BtnRestart"));
			Launched(p);
			Assert.Equal(1, Data("RateitCount"));

			TapUntil("BtnPause", "PausePopUpAdv");
			// Home ends the run and resets the multiplier and the current score.
			TapUntil("BtnHome", "MainMenuGUI");
			Assert.Null(GameObject.Find("Player"));
			Assert.Equal(1, Data("StarMultiplierValue"));
			Assert.Equal(0, Data("CurrentScore"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void RunEndOffersSaveMeOnlyAboveEightHundredCoins()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			// Exactly 800 coins is not enough, so the run ends straight on the score pop-up and
			// SaveMeScreen stays inactive.
			DataHandlerScript.SetData("TotalCoinsAvailable", 800);
			Assert.True(Play.Until(() => Ready("ScorePopUpAdv"), 6));
			Assert.False(Host.Find("SaveMeScreen").activeSelf);

			Assert.True(Host.Tap("BtnReplay"));
			Launched(p);
			// 801 coins is enough, and the offer shows the coin count on lblCoins.
			DataHandlerScript.SetData("TotalCoinsAvailable", 801);
			Assert.True(Play.Until(() => Ready("SaveMeScreen"), 6));
			Assert.Equal("801", Text("lblCoins"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SaveMeSpendsEightHundredCoinsAndRevivesTheFlyer()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			DataHandlerScript.SetData("TotalCoinsAvailable", 1000);
			Assert.True(Play.Until(() => Ready("SaveMeScreen"), 6));
			// When the offer appears, the fallen flyer is paused below y -9.
			Assert.True(p._bPause && p.transform.position.y < -9);

			TapUntil("BtnSaveMe", "PauseBtn");
			// Saving costs 800, so 1000 coins leave 200. The flyer comes back above y -9 with
			// between 0.2 and 0.25 energy.
			Assert.Equal(200, Data("TotalCoinsAvailable"));
			Assert.False(p._bPause || p.rigidbody.isKinematic);
			Assert.InRange(p.GetPlayerEnergy(), 0.2f, 0.25f);
			Assert.True(p.transform.position.y > -9);
			Assert.Equal(0, BlackBackgrounds());

			// The revived run ends again, now with too few coins for another offer.
			Assert.True(Play.Until(() => Ready("ScorePopUpAdv"), 6));
			// With 200 coins, which is not above 800, there is no second offer, and the total
			// still reads 200 when the score pop-up is ready.
			Assert.Equal(200, Data("TotalCoinsAvailable"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ClosingSaveMeAfterARunWorthALevelShowsTheLevelUpThenTheScore()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			Ahead(p, 300);
			DataHandlerScript.SetData("TotalCoinsAvailable", 1000);
			Assert.True(Play.Until(() => Ready("SaveMeScreen"), 6));
			int score = p.GetCurrentScoreValue();
			// 300 units ahead give a score from 1000 to 1999, which is one level.
			Assert.InRange(score, 1000, 1999);

			// Closing the offer charges nothing and leads to the level-up pop-up: level 1,
			// progress (score - 1000) / 20 (a score of 1500 gives 25), and the elf costume
			// unlocked.
			TapUntil("BtnClose", "LevelUpPopUp");
			Assert.Equal(1, Data("LevelUp"));
			Assert.Equal((score - 1000) / 20, Data("LevelUpPercentage"));
			Assert.Equal(1, Data("BuyBtnCostumes1"));
			Assert.Equal("You have Unlocked the Elf Costume", Text("RewardTxt"));
			Assert.Equal("1", Text("LevelUpTxt"));

			TapUntil("SkipBtn", "ScorePopUpAdv");
			// The run's coins are score / 100 on top of the 1000, so a score of 1500 gives 1015.
			Assert.Equal(1000 + score / 100, Data("TotalCoinsAvailable"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ScorePopUpSavesHighScoreAndCoinsAndLeadsOn()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			Ahead(p, 300);
			Assert.True(Play.Until(() => Ready("ScorePopUpAdv"), 6));
			int score = p.GetCurrentScoreValue();
			// A first run's score becomes the high score. The coins earned are score / 100, shown
			// on the label and added to the total, and the score is sent to the platform.
			Assert.Equal(score.ToString(), Text("LblTotalScore"));
			Assert.Equal((score / 100).ToString(), Text("LblCoinsTaken"));
			Assert.Equal(score, Data("HighScore"));
			Assert.Equal(score / 100, Data("TotalCoinsAvailable"));
			Assert.Contains("Send_Score " + score, NativePlatform.requests);
			// The tip shown is one of Tip1 to Tip9.
			Assert.Matches("texture=Tip[1-9]$", Host.Show("ImgTips"));

			// The mission pop-up is a round trip back to the score pop-up.
			TapUntil("BtnMission", "MissionPopup");
			TapUntil("BtnPlay", "ScorePopUpAdv");

			// A replay with a lower score keeps the high score and adds its own coins.
			Assert.True(Host.Tap("BtnReplay"));
			PlayerScript next = Launched(p);
			Assert.True(Play.Until(() => Ready("ScorePopUpAdv"), 6));
			Assert.Equal(score, Data("HighScore"));
			Assert.Equal(score / 100 + next.GetCurrentScoreValue() / 100, Data("TotalCoinsAvailable"));

			// A new run is started from the main menu, and its score pop-up leads to the shop,
			// which ends the run.
			TapUntil("BtnHome", "MainMenuGUI");
			Play.StartRun();
			Assert.True(Play.Until(() => Ready("ScorePopUpAdv"), 6));
			TapUntil("BtnShop", "ShopGUI");
			Assert.Null(GameObject.Find("Player"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void RainbowHoleTakesTheRunToTheNextStage()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			// Entering the hole in stage 0 launches a run in stage 1 with that stage's obstacle
			// material. The score so far is kept, and the new flyer's score starts at least from
			// it.
			EnterHole(p);
			PlayerScript next = Launched(p);
			Assert.Equal(1, Data("CurrentStage"));
			Assert.Contains("material=Stage1", Host.Show("ObstaclesSpriteManager"));
			Assert.True(Data("CurrentScore") > 0);
			Assert.True(next.GetCurrentScoreValue() >= Data("CurrentScore"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PauseIsRefusedWhileOpeningAndOnceTheFlyerHasFallen()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			// Escape again while the pause button leaves doesn't pause twice; while the pop-up comes in, doesn't resume.
			Host.Key(KeyCode.Escape);
			Host.Key(KeyCode.Escape);
			// The pop-up is already active before the third Escape, which is ignored while the
			// pop-up enters.
			Assert.True(Play.Until(() => Host.Find("PausePopUpAdv").activeSelf, 1));
			Host.Key(KeyCode.Escape);
			Assert.True(Play.Until(() => Ready("PausePopUpAdv"), 2));
			Host.Wait(0.5f);
			// After 0.5 s more it is still paused, with a single black background.
			Assert.True(Ready("PausePopUpAdv") && p._bPause);
			Assert.Equal(1, BlackBackgrounds());

			TapUntil("BtnResume", "PauseBtn");
			// Resumed and left alone, the flyer falls and the run pauses itself within 6 s. Escape
			// then opens no pause pop-up, and the score pop-up comes up with its one background.
			Assert.True(Play.Until(() => p._bPause, 6));
			Host.Key(KeyCode.Escape);
			Assert.True(Play.Until(() => Ready("ScorePopUpAdv"), 3));
			Assert.False(Host.Find("PausePopUpAdv").activeSelf);
			Assert.Equal(1, BlackBackgrounds());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SaveMeCountdownRunningOutBanksTheRunWithoutCharging()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			DataHandlerScript.SetData("TotalCoinsAvailable", 1000);
			Assert.True(Play.Until(() => Ready("SaveMeScreen"), 6));
			int score = p.GetCurrentScoreValue();
			// Until returns false only if SaveMeScreen stayed ready through 11 s of frames, and
			// the countdown then gives way within 3 s more.
			Assert.False(Play.Until(() => !Ready("SaveMeScreen"), 11));
			Assert.True(Play.Until(() => Ready("ScorePopUpAdv"), 3));
			// No level is gained, and progress is score / 10, so a score of 500 gives 50. The
			// coins are 1000 + score / 100, with nothing charged.
			Assert.Equal(0, Data("LevelUp"));
			Assert.Equal(score / 10, Data("LevelUpPercentage"));
			Assert.Equal(1000 + score / 100, Data("TotalCoinsAvailable"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SeveralLevelsInOneRunGiveEachRewardAndShowTheLast()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			Ahead(p, 1300);
			DataHandlerScript.SetData("TotalCoinsAvailable", 1000);
			Assert.True(Play.Until(() => Ready("SaveMeScreen"), 6));
			int score = p.GetCurrentScoreValue();
			// 1300 units ahead give a score from 6000 to 9999, which is three levels in one run.
			Assert.InRange(score, 6000, 9999);

			TapUntil("BtnClose", "LevelUpPopUp");
			// Only the last level is shown: 3, with progress (score - 6000) / 40 (a score of 7000
			// gives 25), and the genie reward with its image.
			Assert.Equal(3, Data("LevelUp"));
			Assert.Equal((score - 6000) / 40, Data("LevelUpPercentage"));
			Assert.Equal(1, Data("NoofPowerUp1"));
			Assert.Equal("You have Unlocked the Genie Costume", Text("RewardTxt"));
			Assert.Contains("texture=RewardGenie", Host.Show("RewardImage"));
			Assert.Equal("3", Text("LevelUpTxt"));

			// The costumes won are the shop's: the elf, the ninja and the genie can be chosen, the mermaid is still for sale.
			TapUntil("SkipBtn", "ScorePopUpAdv");
			TapUntil("BtnShop", "ShopCostumes");
			Assert.True(Host.Find("BtnSelectElf").activeInHierarchy && Host.Find("BtnSelectNinja").activeInHierarchy && Host.Find("BtnSelectGenie").activeInHierarchy);
			Assert.True(Host.Find("BtnBuyMermaid").activeInHierarchy);
			Assert.False(Host.Find("BtnSelectMermaid").activeInHierarchy);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void RainbowHoleAfterTheLastStageWrapsToTheFirst()
		{
			Play.Start();
			PlayerScript p = Play.StartRun();
			// Stage 3 is set as the current stage, and its hole wraps the run round to stage 0 and
			// stage 0's obstacle material.
			DataHandlerScript.SetData("CurrentStage", 3);
			EnterHole(p);
			Launched(p);
			Assert.Equal(0, Data("CurrentStage"));
			Assert.Contains("material=Stage0", Host.Show("ObstaclesSpriteManager"));
			Assert.Empty(Engine.Errors);
		}
	}
}
