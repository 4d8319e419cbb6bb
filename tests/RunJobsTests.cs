using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The jobs of a run: launch, flying, score, patterns, orbs, enemies, egg, pickups, HUD power-ups.
	public class RunJobsTests
	{
		// A fresh start with these saved values set on the main menu, then into a run.
		static PlayerScript Run(params (string key, int value)[] data)
		{
			Play.Start();
			foreach (var d in data)
				DataHandlerScript.SetData(d.key, d.value);
			return Play.StartRun();
		}

		static GameObject Player { get { return GameObject.Find("Player"); } }

		// Moves the flyer ahead past the last segment built, so that the next one is built, until an object of
		// that name is there; returns it.
		static GameObject Ahead(string name)
		{
			for (int i = 0; i < 8 && GameObject.Find(name) == null; i++)
			{
				Player.transform.position = new Vector3(Player.transform.position.x + 37, -0.94f, -0.2f);
				Host.Step();
			}
			return GameObject.Find(name);
		}

		// The objects of that name in the segment of the given one, in their order there.
		static List<GameObject> InSegment(GameObject go, string name)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (Transform t in go.transform.parent)
				if (t.name == name)
					list.Add(t.gameObject);
			return list;
		}

		// Puts the object where the flyer is about to be (plus an offset) and runs a frame.
		static void Hit(GameObject go, float dx = 0)
		{
			go.transform.position = Player.transform.position + Player.rigidbody.velocity * Host.StepTime + new Vector3(dx, 0, 0);
			Host.Step();
		}

		// A press held long enough to carry the flyer well up, so that it stays aloft for some seconds.
		static void Lift()
		{
			Host.Down("Player");
			Host.Wait(1.5f);
			Host.Up();
		}

		static string Label(string name) { return Host.Text(Host.Find("Label_" + name)); }
		static string Frame(string name) { return Host.Find(name).GetComponent<SpriteData>()._Sprite.frame; }
		static int Count(string name) { return Engine.SceneObjects().FindAll(g => g.name == name && g.activeInHierarchy).Count; }

		[Fact]
		public void RunLaunchPlaysTheIntroThenShowsTheHudAndThePauseButton()
		{
			Play.Start();
			Assert.True(Host.Tap("BtnAdventure"));
			Assert.True(Play.Until(() => Player != null && Player.GetComponent<PlayerScript>()._bPause, 10));
			PlayerScript p = Player.GetComponent<PlayerScript>();
			Host.Wait(1.5f);
			Assert.NotNull(GameObject.Find("EntranceEffect"));
			Assert.Null(GameObject.Find("BtnPause"));
			Assert.True(p._bPause && p.rigidbody.isKinematic);

			Assert.True(Play.Until(() => !p._bPause, 5));
			Assert.Null(GameObject.Find("WhiteBg"));
			Assert.Null(GameObject.Find("EntranceEffect"));
			Assert.Null(GameObject.Find("BlueLight"));
			Assert.False(p.rigidbody.isKinematic);
			Assert.NotEqual(Vector2.zero, p.GetComponent<SpriteData>()._Sprite.size);
			Host.Step();
			Assert.NotNull(GameObject.Find("BtnPause"));
			Assert.Equal("0", Label("score_number_strip.png_0"));
			Assert.Equal("1", Label("multiplier_number_strip.png_"));
			for (int i = 1; i <= 4; i++)
				Assert.Equal("1", Label("PowerUpNoStrip.png_" + i));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void FlyingRisesOnHoldFallsOnReleaseDrainsEnergyAndFallsOutOfEnergy()
		{
			PlayerScript p = Run();
			float y = Player.transform.position.y, e = p.GetPlayerEnergy();
			Host.Down("Player");
			Host.Steps(29);
			Assert.Equal(e - 30 * 0.0004f, p.GetPlayerEnergy(), 4);
			Assert.True(Player.transform.position.y > y + 1);
			Assert.StartsWith("Player_Tap_", Frame("Player"));
			Host.Up();
			float top = Player.transform.position.y;
			Assert.True(Play.Until(() => Player.transform.position.y > top + 1, 2));
			Assert.True(Play.Until(() => Player.transform.position.y < top, 10));
			Assert.StartsWith("Player_Release_", Frame("Player"));

			// An enemy that takes all the energy: a press no longer lifts, and the flyer falls out of the run.
			DataHandlerScript.SetData("PlayerEnergyReducerOnEnemy", 1f);
			Hit(Ahead("EnemyNormal"));
			Assert.Equal(0, p.GetPlayerEnergy());
			Host.Down("Player");
			Assert.Equal(-6, Physics.gravity.y);
			// An orb gives an almost empty flyer three times as much.
			Hit(GameObject.Find("EnemyNormal"), 5);
			Hit(GameObject.Find("EnergyOrbSmall"));
			Assert.Equal(0.03f, p.GetPlayerEnergy(), 4);
			Assert.True(Play.Until(() => p._bPause, 10));
			Assert.True(Player.transform.position.y < -9);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ScoreGrowsWithDistanceAndOrbsAndAFullBarRaisesTheMultiplier()
		{
			PlayerScript p = Run();
			Player.transform.position += new Vector3(20, 0, 0);
			Host.Step();
			int score = p.GetCurrentScoreValue();
			Assert.InRange(score, 100, 120);
			Assert.Equal(score.ToString(), Label("score_number_strip.png_0"));
			Hit(GameObject.Find("EnergyOrbSmall"));
			Assert.InRange(p.GetCurrentScoreValue() - score, 49, 52);

			Player.transform.position += new Vector3(2000, 0, 0);
			Host.Step();
			Assert.Equal(2, p.GetMultiplierValue());
			Assert.Equal("2", Label("multiplier_number_strip.png_"));
			score = p.GetCurrentScoreValue();
			Host.Steps(3);
			Assert.True(p.GetCurrentScoreValue() >= score);

			Player.transform.position += new Vector3(4000, 0, 0);
			Host.Steps(2);
			Assert.True(p.GetCurrentScoreValue() > 30000);
			Assert.Contains("Send_Achievement explorer1", NativePlatform.requests);
			Assert.Equal(1, DataHandlerScript.GetDataInt("Achievement18"));

			// A multiplier that takes the bar's divisor to zero (200 with the first upgrader, 0.01): the score still rises.
			p.SetStarMultiplierValue(200 - p.GetMultiplierValue());
			score = p.GetCurrentScoreValue();
			Player.transform.position += new Vector3(20, 0, 0);
			Host.Steps(2);
			Assert.True(p.GetCurrentScoreValue() > score);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PatternsAreBuiltAheadOfTheFlyerAndTheOldOnesRetire()
		{
			Run();
			Transform manager = GameObject.Find("PatternManager").transform;
			List<string> Segments()
			{
				List<string> names = new List<string>();
				foreach (Transform t in manager)
					if (t.name.StartsWith("Pattern")) names.Add(t.name);
				return names;
			}
			Assert.Equal(new[] { "Pattern1(Clone)" }, Segments());
			float x = Player.transform.position.x;
			Assert.Equal(x + 10, GameObject.Find("Pattern1(Clone)").transform.position.x, 0);
			Ahead("EnemyNormal");
			Assert.Equal(new[] { "Pattern1(Clone)", "Pattern2(Clone)" }, Segments());
			Assert.Equal(Player.transform.position.x + 20, GameObject.Find("Pattern2(Clone)").transform.position.x, 0);
			Ahead("EnemyPowerful");
			Assert.Equal(new[] { "Pattern2(Clone)", "Pattern3(Clone)" }, Segments());
			Ahead("MysteryEgg");
			Assert.Equal(new[] { "Pattern3(Clone)", "Pattern4(Clone)" }, Segments());
			// The retired segments' sprites are out of the batchers.
			foreach (GameObject g in Engine.SceneObjects())
				if (g.GetComponent<LinkedSpriteManager>() != null)
					Assert.DoesNotContain(g.GetComponent<LinkedSpriteManager>().sprites, s => s.client == null);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void OrbsGiveEnergyAndMagnetModeDrawsInOnlyTheNearOnes()
		{
			PlayerScript p = Run();
			float e = p.GetPlayerEnergy();
			GameObject orb = GameObject.Find("EnergyOrbBig");
			Hit(orb);
			Assert.Equal(e + 0.02f - 0.0004f, p.GetPlayerEnergy(), 4);
			Assert.True(orb == null);
			// Orbs refill only up to 0.25.
			e = p.GetPlayerEnergy();
			Hit(GameObject.Find("EnergyOrbSmall"));
			Assert.Equal(e - 0.0004f, p.GetPlayerEnergy(), 4);

			// In magnet mode an orb within 6 units moves to the flyer, one further away stays.
			Lift();
			GameObject near = GameObject.Find("EnergyOrbSmall"), far = GameObject.Find("EnergyOrbBig");
			Vector3 nearAt = near.transform.position = Player.transform.position + new Vector3(0, 4, 0);
			Host.Steps(3);
			Assert.Equal(nearAt, near.transform.position);
			Assert.True(Host.Tap("PowerUpIndictorBase2"));
			Assert.Equal(PlayerMode.MAGNET_MODE, p.GetPlayerMode());
			Assert.True(near == null);
			near = GameObject.Find("EnergyOrbSmall");
			near.transform.position = Player.transform.position + new Vector3(0, 4, 0);
			Vector3 farAt = far.transform.position = Player.transform.position + new Vector3(0, 7, 0);
			Host.Step();
			Assert.True(Vector3.Distance(near.transform.position, Player.transform.position) < 3.5f);
			Assert.Equal(farAt, far.transform.position);
			Assert.True(Play.Until(() => near == null, 1));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void EnemiesDrainEnergyShieldsDestroyThemAndTouchesEarnTheAchievement()
		{
			PlayerScript p = Run();
			GameObject powerful = Ahead("EnemyPowerful"), enemy = GameObject.Find("EnemyNormal");
			Lift();
			float e = p.GetPlayerEnergy();
			Hit(powerful);
			Assert.Equal(e - 4 * 0.0009f - 0.0004f, p.GetPlayerEnergy(), 4);
			Hit(powerful, 5);
			e = p.GetPlayerEnergy();
			Hit(enemy);
			Host.Step();
			// Entry and a frame of overlap, each 0.0009, besides the flight's drain.
			Assert.Equal(e - 2 * 0.0009f - 2 * 0.0004f, p.GetPlayerEnergy(), 4);
			Assert.StartsWith("Enemy_Touch_", Frame("EnemyNormal"));
			Assert.StartsWith("Player_Hit_", Frame("Player"));
			for (int i = 2; i < 13; i++)
			{
				Assert.DoesNotContain("Send_Achievement evasionnewbie1", NativePlatform.requests);
				Hit(enemy, 5);
				Hit(enemy);
			}
			Assert.Contains("Send_Achievement evasionnewbie1", NativePlatform.requests);
			Assert.Equal(1, DataHandlerScript.GetDataInt("Achievement6"));

			// A shield (the special of the first costume) destroys the enemy it meets and loses no energy.
			Hit(enemy, 5);
			Assert.True(Host.Tap("PowerUpIndictorBase3"));
			Assert.Equal(PlayerMode.SHIELD_MODE_SUPER_KIRARA, p.GetPlayerMode());
			Assert.StartsWith("Enemy_Alert_", Frame("EnemyNormal"));
			e = p.GetPlayerEnergy();
			Hit(enemy);
			Assert.Equal(e - 0.0004f, p.GetPlayerEnergy(), 4);
			Assert.False(enemy.collider.enabled);
			Assert.True(Play.Until(() => enemy == null, 1));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void MysteryEggGivesOneRandomPowerUp()
		{
			Run(("NoofPowerUp1", 0), ("NoofPowerUp2", 0), ("NoofPowerUp3", 0), ("NoofPowerUp4", 0));
			GameObject egg = Ahead("MysteryEgg");
			Hit(egg);
			Hit(egg);
			int n = 0;
			for (int i = 1; i <= 4; i++)
				if (DataHandlerScript.GetDataInt("NoofPowerUp" + i) == 1)
				{
					n++;
					Assert.Equal("1", Label("PowerUpNoStrip.png_" + i));
					Assert.Equal("PowerUp" + i + "_Available.png", Frame("PowerUpIndictorBase" + i));
					Assert.Equal("PowerUp" + i + ".png", Frame("PowerUp(Clone)"));
				}
			Assert.Equal(1, n);
			// Once it has broken the flyer flies on at speed, so its segment goes before the egg and ring fade out.
			Host.Wait(0.5f);
			for (int i = 0; i < 2; i++)
			{
				Player.transform.position += new Vector3(21, 0, 0);
				Host.Step();
			}
			Assert.True(Play.Until(() => egg == null && GameObject.Find("PowerUp(Clone)") == null, 5));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PickupsSuperBombRainbowBlastOrbConvertorAndTheFourSpecials()
		{
			PlayerScript p = Run();
			// The orb convertor taken in the run's first segment, with no segment before it.
			GameObject.Find("PowerUpManager").GetComponent<PowerUpScript>().OrbConvertor();
			Host.Step();
			Assert.Empty(Engine.Errors);
			GameObject bomb = Ahead("SuperBomb");
			List<GameObject> enemies = InSegment(bomb, "EnemyNormal");
			Lift();
			// The orb convertor shoots the enemies on the screen over the flyer: the segment's last one, ahead, turns
			// into an orb that the magnet draws in, for energy and score.
			Assert.True(Host.Tap("PowerUpIndictorBase2"));
			GameObject convertor = GameObject.Find("OrbConvertor"), enemy = enemies[1];
			Player.transform.position = new Vector3(convertor.transform.position.x - 0.5f, convertor.transform.position.y, -0.2f);
			Assert.True(Play.Until(() => enemy.GetComponent<ObstacleScript>()._eEnemyType == EnemyType.COLLECTABLE_ENEMY, 1));
			Assert.StartsWith("Enemy_Orb_", enemy.GetComponent<SpriteData>()._Sprite.frame);
			float e = p.GetPlayerEnergy();
			int score = p.GetCurrentScoreValue();
			Assert.True(Play.Until(() => enemy == null, 1));
			Host.Step();
			Assert.True(p.GetPlayerEnergy() > e + 0.02f);
			Assert.True(p.GetCurrentScoreValue() >= score + 49);

			// The specials of the next segment: genie (it passes enemies), mermaid's pearl bombs, ninja's shurikens, elf.
			GameObject rainbow = GameObject.Find("RainbowBlast"), genie = GameObject.Find("SPGenie");
			enemy = InSegment(genie, "EnemyNormal")[0];
			Lift();
			Hit(genie);
			Assert.Equal(PlayerMode.SHIELD_MODE_GENIE_KIRARA, p.GetPlayerMode());
			e = p.GetPlayerEnergy();
			Hit(enemy);
			Host.Step();
			Hit(enemy, 5);
			Assert.Equal(e - 3 * 0.0004f, p.GetPlayerEnergy(), 4);
			Assert.True(enemy.collider.enabled);
			enemy.transform.position = Player.transform.position - new Vector3(10, 0, 0);
			Hit(GameObject.Find("SPMermaid"));
			Assert.Equal(PlayerMode.SHIELD_MODE_MERMAID_KIRARA, p.GetPlayerMode());
			Assert.Equal(5, Count("PearlBomb(Clone)"));
			Host.Wait(0.6f);
			Hit(GameObject.Find("SPNinja"));
			Assert.Equal(PlayerMode.SHIELD_MODE_NINJA_KIRARA, p.GetPlayerMode());
			Host.Step();
			Assert.Equal("Ninja_Shuriken.png", Frame("PearlBomb(Clone)"));
			Hit(GameObject.Find("SPElf"));
			Assert.Equal(PlayerMode.SHIELD_MODE_ELF_KIRARA, p.GetPlayerMode());

			// The rainbow blast: a ring around the flyer that destroys the enemies it touches; it ends the elf's timed
			// shield and keeps its own.
			Hit(rainbow);
			Assert.Equal(PlayerMode.SHIELD_MODE_SUPER_KIRARA, p.GetPlayerMode());
			Host.Wait(1);
			Assert.Equal(PlayerMode.SHIELD_MODE_SUPER_KIRARA, p.GetPlayerMode());
			Hit(enemy, 1.3f);
			Assert.False(enemy.collider.enabled);

			// The super bomb clears the enemies of this segment and the one before: the first segment's first.
			Assert.True(enemies[0].collider.enabled);
			GameObject ring = bomb.GetComponent<SuperBombScript>().mgoCircleObject;
			Hit(bomb);
			Assert.True(bomb == null && ring == null);
			Host.Step();
			Assert.Equal("SuperBombEffect.png", Frame("InGamePowerUpIndicator(Clone)"));
			Assert.True(Play.Until(() => !enemies[0].collider.enabled, 1));
			Assert.True(Play.Until(() => Count("InGamePowerUpIndicator(Clone)") == 0, 2));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void HudPowerUpButtonsSpendTheirStockAndTimedModesRunOut()
		{
			PlayerScript p = Run();
			Lift();
			float e = p.GetPlayerEnergy();
			Assert.True(Host.Tap("PowerUpIndictorBase1"));
			Assert.True(p.GetPlayerEnergy() > e + 0.01f);
			Assert.Equal(0, DataHandlerScript.GetDataInt("NoofPowerUp1"));
			Assert.Equal("0", Label("PowerUpNoStrip.png_1"));
			Assert.Equal("PowerUp1_NotAvailable.png", Frame("PowerUpIndictorBase1"));
			// No stock left: a tap does nothing.
			e = p.GetPlayerEnergy();
			Assert.True(Host.Tap("PowerUpIndictorBase1"));
			Assert.True(p.GetPlayerEnergy() < e);

			Assert.True(Host.Tap("PowerUpIndictorBase4"));
			Assert.Equal(2, p.GetMultiplierValue());
			Assert.Equal("2", Label("multiplier_number_strip.png_"));

			// The special of the first costume: the super shield and its indicator; then the magnet, timed, runs out.
			Assert.True(Host.Tap("PowerUpIndictorBase3"));
			Assert.Equal(PlayerMode.SHIELD_MODE_SUPER_KIRARA, p.GetPlayerMode());
			Assert.Equal("Indicator_Super.png", Frame("PlayerIndicator"));
			Assert.True(Host.Find("PlayerIndicator").GetComponent<SpriteData>()._Sprite.visible);
			Lift();
			Assert.True(Host.Tap("PowerUpIndictorBase2"));
			Assert.Equal(PlayerMode.MAGNET_MODE, p.GetPlayerMode());
			Assert.Equal("TimerMagnet.png", Frame("PowerUpTimerIndicator"));
			Assert.True(Play.Until(() => p.GetPlayerMode() == PlayerMode.NORMAL_MODE, 6));
			Assert.False(Host.Find("PlayerIndicator").GetComponent<SpriteData>()._Sprite.visible);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TheSavedCostumeChoosesTheArtAndTheSpecialAndTheElfShootsTheEnemiesOnScreen()
		{
			PlayerScript p = Run(("CurrentPlayerNo", 1));
			Assert.Contains("material=Costume1", Host.Show("PlayerSpriteManager"));
			GameObject enemy = Ahead("EnemyNormal");
			Lift();
			// The flyer comes up to the enemy: once the camera over it shows the enemy, poison shots destroy it.
			Player.transform.position = new Vector3(enemy.transform.position.x - 8, -0.94f, -0.2f);
			Assert.True(Host.Tap("PowerUpIndictorBase3"));
			Assert.Equal(PlayerMode.SHIELD_MODE_ELF_KIRARA, p.GetPlayerMode());
			Assert.True(Play.Until(() => Count("PoisonBullet(Clone)") > 0, 2));
			Assert.True(Play.Until(() => !enemy.collider.enabled, 1));
			Assert.True(Player.transform.position.x < enemy.transform.position.x - 1);
			Assert.Equal("Enemy_Puff_1.png", enemy.GetComponent<SpriteData>()._Sprite.frame);
			Assert.Empty(Engine.Errors);
		}
	}
}
