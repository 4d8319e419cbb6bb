/*
 * Builds the gameplay prefab as a tree of plain objects and then connects them. Build makes the
 * root, cameras, sprite managers, HUD pieces, game menu, flyer, effects and the two managers. It
 * then fills the fields of PlayerScript, GameMenuScript, PatternScript and PowerUpScript with
 * those objects. The helper methods build separate, parentless roots such as the screen pages, the
 * seven segments, shots and the pickup effect, and Prefab marks each one. Sprite managers are made
 * first because every SpriteObj call takes one. Swaps runs last because it copies each atlas text
 * as it stands at that moment.
 */
using UnityEngine;

// The gameplay prefab: every object and component the gameplay scripts look up by name, by field or
// through transform.parent. Blank placeholder art (atlas texts list the frames in use). The scene's
// Main Camera is the main camera during play and follows the flyer in x (FollowFlyer); the HUD has its own camera.
//
// GamePlay (GamePlayHandlerScript)                        the root; Scene marks it a prefab
//   Bg2Camera                                             camera, switched off by GamePlayHandlerScript
//   HUDCamera (Camera at (0,0,-10), PowerUpScript.HUDCam)  the HUD, its children at z -8:
//     PowerUpIndictorBase1..4                             HUD power-up buttons (SpriteData, BoxCollider), bottom left
//     PlayerHealthIndicator / EnergyBar (ProgressBarScript)   energy bar
//     StarMultiplierBar (ProgrssbarScript)                star multiplier bar
//     PowerUpTimerIndicator, PowerUpTimerIndicatorBar (ProgrssbarScript), PlayerIndicator, StarMultiplierEffect
//     ScreenEffect (ScreenEffectScript)                   full-screen flash quad
//   *SpriteManager                                        sprite managers (Player and Obstacles swap material and atlas by costume / stage)
//   GameMenu (GameMenuScript)                             before Player: its first Update makes the labels PlayerScript sets
//   Player (SpriteData, Rigidbody, BoxCollider, PlayerScript, FixedJoint -> PlayerHead), child PlayerParticle
//   PlayerHead (Rigidbody, MovePlayer)                    0.938164 ahead of the body in x
//   PlayerShield, WhiteBg, BlueLight, EntranceEffect      launch effects
//   Sidekick (SpriteData) with SidekickEye                at (-10.5, 0), off screen
//   PatternManager (PatternScript)                        segments are built under it
//   PowerUpManager (PowerUpScript)
// Prefabs of their own (roots outside the gameplay prefab, marked here):
//   GamePlayScreenManager (ScreenManager at (0,0,-5)): PauseBtn, PausePopUpAdv, ScorePopUpAdv, LevelUpPopUp, MissionPopup, SaveMeScreen
//   Pattern1..7 (segments), Circle, PowerUp, InGamePowerUpIndicator, OrbBullet, PoisonBullet, PearlBomb,
//   Cloud, BgBlack, Firework, SparkleParticle, GUItxt
public static class GamePlayScene
{
	// Height and depth of the flyer's body at the start (GameMenuScript.OnSaveMeBtnClick puts it back there).
	const float FLIGHT_Y = -0.9379654f;
	const float PLAYER_Z = -0.2f;
	// The head sits this far ahead of the body in x.
	const float HEAD_OFFSET_X = 0.938164f;
	/// <summary>
	/// Sizes both the flyer's background-music array and the stage atlas and material copies, so
	/// the two arrays have the same length.
	/// </summary>
	const int STAGES = 4;
	/// <summary>
	/// Number of costume atlas and material copies handed to PlayerScript through Swaps.
	/// </summary>
	const int COSTUMES = 5;

	/// <summary>
	/// Returns the root that lives under the scene. Every other root made here is created with a
	/// null parent and marked by Prefab, so it is not part of the returned tree.
	/// </summary>
	public static GameObject Build()
	{
		GameObject root = SceneKit.Make("GamePlay", null, Vector3.zero);
		root.AddComponent<GamePlayHandlerScript>();
		Transform r = root.transform;

		SceneKit.Camera("Bg2Camera", r, false);
		// The HUD camera's transform is the parent of the HUD pieces. Host.ScreenPoint walks up
		// the parents to the nearest camera, so taps on these pieces are projected through this
		// camera rather than the main one.
		GameObject hudCam = SceneKit.Camera("HUDCamera", r, false);
		Transform hud = hudCam.transform;

		// Sprite managers.
		GameObject smNumbers = SceneKit.SpriteManager("NumberStripSpriteManager", r);
		// The three digit strips are registered on the number-strip manager, which the game menu
		// receives as _goSpriteManagerNumberStrip.
		SceneKit.Frame(smNumbers, "score_number_strip.png", 320, 32);
		SceneKit.Frame(smNumbers, "multiplier_number_strip.png", 320, 32);
		SceneKit.Frame(smNumbers, "PowerUpNoStrip.png", 320, 32);
		GameObject smPlayer = SceneKit.SpriteManager("PlayerSpriteManager", r);
		// Swaps later sets the material of this renderer. Only the player and obstacle managers
		// get one here, and they are the only two managers passed to Swaps.
		smPlayer.AddComponent<MeshRenderer>();
		GameObject smEntrance = SceneKit.SpriteManager("EntranceSpriteManager", r);
		GameObject smSidekick = SceneKit.SpriteManager("SidekickSpriteManager", r);
		GameObject smHud = SceneKit.SpriteManager("HUDSpriteManager", r);
		GameObject smCollectables = SceneKit.SpriteManager("CollectablesSpriteManager", r);
		GameObject smPowerUps = SceneKit.SpriteManager("PowerUpsSpriteManager", r);
		GameObject smObstacles = SceneKit.SpriteManager("ObstaclesSpriteManager", r);
		smObstacles.AddComponent<MeshRenderer>();
		GameObject smPowerUpIngame = SceneKit.SpriteManager("PowerUpIngameSpriteManager", r);
		GameObject smPowerUpReward = SceneKit.SpriteManager("PowerUpSpriteManager", r);
		GameObject smPlayerShield = SceneKit.SpriteManager("PlayerShieldSpriteManager", r);

		// HUD (children of the HUD camera, 2 units in front of it).
		GameObject[] powerUpButtons = new GameObject[4];
		// Four buttons share one naming pattern. For i = 0 the name is PowerUpIndictorBase1, the
		// frames are PowerUp1_*.png and x is -4.1; each later button sits one unit further right,
		// up to -1.1.
		for (int i = 0; i < 4; i++)
		{
			string n = (i + 1).ToString();
			GameObject button = SceneKit.SpriteObj("PowerUpIndictorBase" + n, hud, new Vector3(-4.1f + i, -3.4f, 2), smHud, "PowerUp" + n + "_NotAvailable.png",
				SceneKit.Anim("AvailableAnim", true, 4, "PowerUp" + n + "_Available.png"),
				SceneKit.Anim("NotAvailableAnim", true, 4, "PowerUp" + n + "_NotAvailable.png"));
			// The 0.9-unit box at 1-unit spacing leaves a 0.1 gap, so neighbouring buttons'
			// colliders never overlap.
			button.AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 1);
			// The buttons are stored in name order, so PowerUpScript._goArrPowerUp[0] is
			// PowerUpIndictorBase1.
			powerUpButtons[i] = button;
		}
		GameObject health = SceneKit.Quad("PlayerHealthIndicator", hud, new Vector3(-4, 4.2f, 2));
		// The energy bar sits at the indicator's local origin and moves with it. Its
		// ProgressBarScript is added further down, once the flyer exists to reference.
		GameObject energyBar = SceneKit.Quad("EnergyBar", health.transform, Vector3.zero);
		GameObject starBar = SceneKit.Quad("StarMultiplierBar", hud, new Vector3(3.5f, 4.2f, 2));
		// ProgrssbarScript, spelled as it stands, is a different component from the
		// ProgressBarScript the energy bar gets.
		starBar.AddComponent<ProgrssbarScript>()._Type = ProgrssbarScript.ProgressBarType.Horizontal;
		GameObject timer = SceneKit.SpriteObj("PowerUpTimerIndicator", hud, new Vector3(-0.5f, 4.2f, 2), smHud, "TimerIndicator.png",
			SceneKit.Anim("MagnetAnim", true, 4, "TimerMagnet.png"),
			SceneKit.Anim("SpAnim", true, 4, "TimerSP.png"));
		GameObject timerBar = SceneKit.SpriteObj("PowerUpTimerIndicatorBar", hud, new Vector3(0.8f, 4.2f, 2), smHud, "TimerBar.png");
		// The blank material is named TimerBar, so Host.Show reports material=TimerBar for this
		// bar.
		timerBar.AddComponent<MeshRenderer>().material = BlankMat("TimerBar");
		timerBar.AddComponent<ProgrssbarScript>()._Type = ProgrssbarScript.ProgressBarType.Horizontal;
		GameObject indicator = SceneKit.SpriteObj("PlayerIndicator", hud, new Vector3(-1.5f, 4.2f, 2), smHud, "Indicator_Magnet.png",
			SceneKit.Anim("MagnetAnim", true, 4, "Indicator_Magnet.png"),
			SceneKit.Anim("ShieldAnimSuper", true, 4, "Indicator_Super.png"),
			SceneKit.Anim("ShieldAnimGenie", true, 4, "Indicator_Genie.png"),
			SceneKit.Anim("ShieldAnimMermaid", true, 4, "Indicator_Mermaid.png"),
			SceneKit.Anim("ShieldAnimNinja", true, 4, "Indicator_Ninja.png"),
			SceneKit.Anim("ShieldAnimElf", true, 4, "Indicator_Elf.png"));
		GameObject starEffect = SceneKit.SpriteObj("StarMultiplierEffect", hud, new Vector3(3, -2.45f, 2), smHud, "StarMultiplierEffect.png");
		// At local z 1.5 the flash quad sits half a unit nearer the HUD camera than the other HUD
		// pieces at local z 2.
		GameObject screenEffect = SceneKit.Quad("ScreenEffect", hud, new Vector3(0, 0, 1.5f));
		// The quad starts fully transparent. Both PatternScript and PowerUpScript receive this
		// object as _goScreenEffect.
		screenEffect.GetComponent<MeshRenderer>().material.color = Color.clear;
		screenEffect.AddComponent<ScreenEffectScript>();

		// The game menu comes before the flyer: its first Update makes the HUD labels that PlayerScript.Update sets.
		GameObject gameMenuObj = SceneKit.Make("GameMenu", r);
		GameMenuScript gameMenu = gameMenuObj.AddComponent<GameMenuScript>();

		// The flyer: body and head, joined.
		GameObject player = SceneKit.SpriteObj("Player", r, new Vector3(-2, FLIGHT_Y, PLAYER_Z), smPlayer, "Player_Fly_1.png",
			SceneKit.Anim("PlayerFlyingAnimation", true, 8, SceneKit.Seq("Player_Fly_", 1, 3, ".png")),
			SceneKit.Anim("PlayerTapAnimation", true, 8, SceneKit.Seq("Player_Tap_", 1, 2, ".png")),
			SceneKit.Anim("PlayerTapReleaseAnim", true, 8, SceneKit.Seq("Player_Release_", 1, 2, ".png")),
			SceneKit.Anim("PlayerLoopAnimation", true, 8, SceneKit.Seq("Player_Loop_", 1, 2, ".png")),
			SceneKit.Anim("PlayerTapLoosingAnim", true, 8, SceneKit.Seq("Player_TapLoosing_", 1, 2, ".png")),
			SceneKit.Anim("PlayerTapReleaseLoosingAnim", true, 8, SceneKit.Seq("Player_ReleaseLoosing_", 1, 2, ".png")),
			SceneKit.Anim("PlayerLoopLoosingAnim", true, 8, SceneKit.Seq("Player_LoopLoosing_", 1, 2, ".png")),
			SceneKit.Anim("PlayerFlyingLoosingAnim", true, 8, SceneKit.Seq("Player_FlyLoosing_", 1, 2, ".png")),
			SceneKit.Anim("PlayerEnemyHitAnim", true, 8, SceneKit.Seq("Player_Hit_", 1, 2, ".png")));
		Rigidbody body = player.AddComponent<Rigidbody>();
		// The flyer gets a solid box, while every segment piece, shot and pickup effect gets a
		// trigger box from Trigger.
		player.AddComponent<BoxCollider>().size = new Vector3(1.2f, 0.8f, 1);
		PlayerScript ps = player.AddComponent<PlayerScript>();
		// The particle object is a child placed 0.6 units behind the body, so it follows the flyer
		// without any code.
		GameObject particle = SceneKit.Make("PlayerParticle", player.transform, new Vector3(-0.6f, 0, 0));
		particle.AddComponent<ParticleEmitter>();

		// The head starts at x -2 + 0.938164 = -1.061836, on the same height and depth as the
		// body. It is parented to the root, not the body, so only the joint keeps them together.
		GameObject head = SceneKit.Make("PlayerHead", r, new Vector3(-2 + HEAD_OFFSET_X, FLIGHT_Y, PLAYER_Z));
		Rigidbody headBody = head.AddComponent<Rigidbody>();
		MovePlayer move = head.AddComponent<MovePlayer>();
		move._fForceFactor = 2;
		// The joint sits on the body, so moving the body takes the head along.
		player.AddComponent<FixedJoint>().connectedBody = headBody;

		// The shield is parented to the root, and it is only placed at the flyer's position at
		// build time; it does not follow the flyer through the hierarchy.
		GameObject shield = SceneKit.Quad("PlayerShield", r, player.transform.position);
		GameObject whiteBg = SceneKit.Quad("WhiteBg", r, new Vector3(0, 0, -1));
		GameObject blueLight = SceneKit.Quad("BlueLight", r, new Vector3(-1.8f, -0.6f, -0.5f));
		// The entrance effect starts 20 units left of centre. Its single animation does not loop.
		GameObject entrance = SceneKit.SpriteObj("EntranceEffect", r, new Vector3(-20, 0, 0), smEntrance, "Entrance_1.png",
			SceneKit.Anim("EntranceAnim", false, 8, SceneKit.Seq("Entrance_", 1, 4, ".png")));

		// The sidekick slides in from the left when energy runs low.
		GameObject sidekick = SceneKit.SpriteObj("Sidekick", r, new Vector3(-10.5f, 0, 0), smSidekick, "Bimbo_1.png",
			SceneKit.Anim("BimboAnimation", true, 6, SceneKit.Seq("Bimbo_", 1, 3, ".png")));
		// The eye is a child of the sidekick, so it moves with it, slightly up, right and in
		// front.
		SceneKit.SpriteObj("SidekickEye", sidekick.transform, new Vector3(0.3f, 0.2f, -0.1f), smSidekick, "BimboEye_1.png",
			SceneKit.Anim("EyeAnimation", true, 4, SceneKit.Seq("BimboEye_", 1, 2, ".png")));
		// MovePlayer sits on the head but is given both the body and the sidekick objects to
		// drive.
		move._goPlayer = player;
		move._goBimbo = sidekick;

		GameObject patternObj = SceneKit.Make("PatternManager", r);
		PatternScript pattern = patternObj.AddComponent<PatternScript>();
		GameObject powerUpObj = SceneKit.Make("PowerUpManager", r);
		PowerUpScript powerUp = powerUpObj.AddComponent<PowerUpScript>();

		// This is added only now because the bar needs the flyer object, which is created after
		// the HUD.
		energyBar.AddComponent<ProgressBarScript>()._goPlayer = player;

		// Player.
		ps._audEnemyDestroy = SceneKit.Clip();
		ps._audOrbCollectionBig = SceneKit.Clip();
		ps._audRainbowHoleEntering = SceneKit.Clip();
		ps._audEggCrack = SceneKit.Clip();
		// There is one music clip per stage, so this array has STAGES entries, the same count as
		// the stage materials built by Swaps.
		ps._audBGM = Clips(STAGES);
		ps._audEnemyHit = Clips(3);
		ps._audOrbCollection = Clips(3);
		ps._goWhiteBg = whiteBg;
		ps._goEntranceEffect = entrance;
		ps._goBlueLight = blueLight;
		ps._goHead = head;
		ps._goGameMenu = gameMenuObj;
		// Each Prefab(...) argument creates a parentless object and marks it before the field is
		// set. The field holds that marked root, not a copy.
		ps._goFireworkPrefab = Prefab(SceneKit.Make("Firework", null));
		ps._goParticle = particle;
		ps._goSpriteManager = smPlayer;
		ps._goStarMultiplier = starBar;
		ps._goPlayerShield = shield;
		ps._goSpriteManagerEntrance = smEntrance;

		// Game menu.
		gameMenu._goSpriteManagerNumberStrip = smNumbers;
		gameMenu._goPatternManager = patternObj;
		gameMenu._goPowerUpManager = powerUpObj;
		// The cloud prefab carries its start position (-8, 2.5, -4) in its own transform.
		gameMenu._goCloudPrefab = Prefab(SceneKit.Quad("Cloud", null, new Vector3(-8, 2.5f, -4)));
		// The screen manager is built by ScreenManagerPrefab and marked here; the game menu only
		// holds the prefab.
		gameMenu._goScreenManagerPrefab = Prefab(ScreenManagerPrefab());
		gameMenu._goPlayer = player;
		gameMenu._camHUDCamera = hudCam.GetComponent<Camera>();
		gameMenu._goBgBlackPrefab = Prefab(SceneKit.Quad("BgBlack", null, new Vector3(0, 0, -4.5f)));
		gameMenu._goGUItxtprefab = Prefab(SceneKit.Label("GUItxt", null, Vector3.zero));

		// Patterns: the segments, their ring and the sequences (numbers are 1-based prefab indices).
		GameObject circle = Prefab(SceneKit.SpriteObj("Circle", null, Vector3.zero, smCollectables, "Circle.png"));
		// The same Circle.png name is also registered on the power-up manager.
		SceneKit.Frames(smPowerUps, "Circle.png");
		// Index i of this array holds Pattern(i+1), which matches the 1-based numbers in the
		// orders below.
		pattern._goarrPatternPrefab = Patterns(smCollectables, smPowerUps, smObstacles);
		// Each order lists segment numbers. For example, Order(4, 1, 5) selects
		// _goarrPatternPrefab[3], [0] and [4], which are Pattern4, Pattern1 and Pattern5.
		pattern._iPatternSequence = new PatternOrder[] {
			Order(1, 2, 3, 4, 5, 6, 7),
			Order(1, 2, 3),
			Order(4, 1, 5),
			Order(6, 2, 7),
			Order(3, 1, 4)
		};
		pattern._SpriteManagerCollectables = smCollectables;
		pattern._SpriteManagerPowerUps = smPowerUps;
		pattern._SpriteManagerObstacles = smObstacles;
		pattern._goPlayer = player;
		pattern._goCirclePrefab = circle;
		pattern._fDistance = 20;
		pattern._goScreenEffect = screenEffect;

		// Power-ups.
		powerUp._audPowerUp = SceneKit.Clip();
		powerUp._audShuriken = SceneKit.Clip();
		powerUp._audShoot = SceneKit.Clip();
		powerUp._goPatternManager = patternObj;
		powerUp.HUDCam = hudCam.GetComponent<Camera>();
		// Both bullets use the in-game power-up manager and a 0.8 trigger. The pearl bomb below
		// uses the shield manager and a 0.6 trigger.
		powerUp._goPoisonBulletPrefab = Prefab(Shot<PoisonBulletScript>("PoisonBullet", smPowerUpIngame, "PoisonBullet.png", 0.8f));
		powerUp._goOrbConvertorBulletPrefab = Prefab(Shot<OrbBulletScript>("OrbBullet", smPowerUpIngame, "OrbBullet.png", 0.8f));
		powerUp._goPlayerInGamePowerIndicatorPrefab = Prefab(InGameIndicator(smPowerUpIngame));
		powerUp._goPearlBombPrefab = Prefab(Shot<PearlBombScript>("PearlBomb", smPlayerShield, "Mermaid_Bomb.png", 0.6f));
		// The shuriken frame is added to the shield manager even though no object here shows it.
		SceneKit.Frames(smPlayerShield, "Ninja_Shuriken.png");
		powerUp._goSpriteManagerPowerUpIngame = smPowerUpIngame;
		powerUp._goPowerUpSpriteManager = smPowerUpReward;
		powerUp._goSpriteManagerPlayerShield = smPlayerShield;
		powerUp._goPlayer = player;
		powerUp._goStarMultiplierEffect = starEffect;
		powerUp._goScreenEffect = screenEffect;
		// The pickup prefab shows PowerUp1.png. The next line registers the other three frames on
		// the same manager, so all four are in its atlas.
		powerUp._goPowerUpPrefab = Prefab(SceneKit.SpriteObj("PowerUp", null, Vector3.zero, smPowerUpReward, "PowerUp1.png"));
		SceneKit.Frames(smPowerUpReward, "PowerUp2.png", "PowerUp3.png", "PowerUp4.png");
		powerUp._goArrPowerUp = powerUpButtons;
		powerUp._goPowerUpTimerIndicator = timer;
		powerUp._goPowerUpTimerIndicatorBar = timerBar;
		powerUp._goPlayerIndicator = indicator;
		powerUp._goSparkleParticle = Prefab(SceneKit.Make("SparkleParticle", null));
		powerUp._goPlayerHealthIndiactor = health;
		powerUp._goGameMenu = gameMenuObj;

		// One material and atlas a costume (PlayerScript) and a stage (PatternScript); the atlases list the same frames.
		Material[] costumeMats;
		// The atlas and material copies for the five costumes go to PlayerScript. The player
		// manager itself is switched to the first copy.
		ps._goSpriteManagerText = Swaps(smPlayer, "Costume", COSTUMES, out costumeMats);
		ps._goSpriteManagerMaterial = costumeMats;
		Material[] stageMats;
		// The same is done for the obstacle manager with one copy per stage, handed to
		// PatternScript.
		pattern._SpriteManagerObstaclesText = Swaps(smObstacles, "Stage", STAGES, out stageMats);
		pattern._SpriteManagerObstaclesMaterial = stageMats;

		return root;
	}

	// The gameplay screens, in eScreenManagerHandler order; buttons are GUIItems with colliders.
	static GameObject ScreenManagerPrefab()
	{
		PauseBtnScript pauseBtn = SceneKit.Page<PauseBtnScript>("PauseBtn", null, Vector3.zero);
		pauseBtn._audBtnClick = SceneKit.Clip();
		// The pause and back buttons mirror each other at x ±6.8 on the top edge.
		SceneKit.Button("BtnPause", pauseBtn.transform, new Vector3(6.8f, 4.4f, 0), 0.8f, 0.8f);
		SceneKit.Button("Backbutton", pauseBtn.transform, new Vector3(-6.8f, 4.4f, 0), 0.8f, 0.8f);

		PausePopUpScript pausePop = SceneKit.Page<PausePopUpScript>("PausePopUpAdv", null, Vector3.zero);
		pausePop._audBtnClick = SceneKit.Clip();
		pausePop._audPopUp = SceneKit.Clip();
		SceneKit.Button("BtnResume", pausePop.transform, new Vector3(0, 1, 0), 2, 0.8f);
		SceneKit.Button("BtnRestart", pausePop.transform, new Vector3(0, 0, 0), 2, 0.8f);
		SceneKit.Button("BtnHome", pausePop.transform, new Vector3(0, -1, 0), 2, 0.8f);

		ScorePopUpScript scorePop = SceneKit.Page<ScorePopUpScript>("ScorePopUpAdv", null, Vector3.zero);
		scorePop._audBtnClick = SceneKit.Clip();
		scorePop._audPopUp = SceneKit.Clip();
		// The nine tip textures come from the Tip sequence 1 to 9, with an empty suffix.
		scorePop.textureTips = SceneKit.Textures(SceneKit.Seq("Tip", 1, 9, ""));
		Transform t = scorePop.transform;
		SceneKit.Label("LblTotalScore", t, new Vector3(0, 2, 0), "0");
		SceneKit.Label("LblCoinsTaken", t, new Vector3(0, 1, 0), "0");
		SceneKit.Make("ImgTips", t, new Vector3(0, -0.5f, 0)).AddComponent<GUITexture>();
		SceneKit.Button("BtnHome", t, new Vector3(-3, -3, 0), 1.2f, 0.8f);
		SceneKit.Button("BtnShop", t, new Vector3(-1, -3, 0), 1.2f, 0.8f);
		SceneKit.Button("BtnReplay", t, new Vector3(1, -3, 0), 1.2f, 0.8f);
		SceneKit.Button("BtnMission", t, new Vector3(3, -3, 0), 1.2f, 0.8f);

		LevelUpScript levelUp = SceneKit.Page<LevelUpScript>("LevelUpPopUp", null, Vector3.zero);
		// Pictures by reward number less one: the four costumes (as CurrentPlayerNo), coins, the four power-ups.
		levelUp.textureRewards = SceneKit.Textures("RewardElf", "RewardNinja", "RewardGenie", "RewardMermaid", "RewardCoins",
			"RewardPowerUp1", "RewardPowerUp2", "RewardPowerUp3", "RewardPowerUp4");
		GameObject reward = SceneKit.Make("RewardImage", levelUp.transform, new Vector3(0, 0.5f, 0));
		reward.AddComponent<GUITexture>();
		// The reward text and the level-up label are children of RewardImage, so they move and
		// hide with it.
		SceneKit.Text3D("RewardTxt", reward.transform, new Vector3(0, -1, 0));
		SceneKit.Label("LevelUpTxt", reward.transform, new Vector3(0, 1.5f, 0));
		SceneKit.Button("SkipBtn", levelUp.transform, new Vector3(0, -3, 0), 2, 0.8f);

		MissionPopupScript mission = SceneKit.Page<MissionPopupScript>("MissionPopup", null, Vector3.zero);
		SceneKit.Button("BtnPlay", mission.transform, new Vector3(0, -3, 0), 2, 0.8f);

		SaveMeScript saveMe = SceneKit.Page<SaveMeScript>("SaveMeScreen", null, Vector3.zero);
		saveMe._audBtnClick = SceneKit.Clip();
		saveMe._audPopUp = SceneKit.Clip();
		SceneKit.Make("ProgressBar", saveMe.transform, new Vector3(0, -2, 0)).AddComponent<GUITexture>().texture = SceneKit.Tex();
		SceneKit.Label("lblCoins", saveMe.transform, new Vector3(0, 1, 0), "0");
		SceneKit.Button("BtnSaveMe", saveMe.transform, new Vector3(0, -0.5f, 0), 2, 0.8f);
		SceneKit.Button("BtnClose", saveMe.transform, new Vector3(3, 2.5f, 0), 0.8f, 0.8f);

		// The manager sits at z -5 and owns all six pages as its children.
		return SceneKit.Manager("GamePlayScreenManager", null, new Vector3(0, 0, -5),
			pauseBtn.gameObject, pausePop.gameObject, scorePop.gameObject, levelUp.gameObject, mission.gameObject, saveMe.gameObject).gameObject;
	}

	// The segments PatternScript builds ahead of the flyer (every child has a SpriteData and one of the names it wires).
	static GameObject[] Patterns(GameObject smCollectables, GameObject smPowerUps, GameObject smObstacles)
	{
		float y = FLIGHT_Y;

		GameObject p1 = SceneKit.Make("Pattern1", null);
		// Pattern1 holds 14 orbs: eight small ones at x 0 to 7 on the flight line, four small ones
		// at x 2 to 5 at height 1.5, and big ones at x 10 and 12.
		for (int i = 0; i < 8; i++)
			Orb("EnergyOrbSmall", p1, new Vector3(i, y, 0), smCollectables);
		for (int i = 2; i < 6; i++)
			Orb("EnergyOrbSmall", p1, new Vector3(i, 1.5f, 0), smCollectables);
		Orb("EnergyOrbBig", p1, new Vector3(10, y, 0), smCollectables);
		Orb("EnergyOrbBig", p1, new Vector3(12, y, 0), smCollectables);

		GameObject p2 = SceneKit.Make("Pattern2", null);
		for (int i = 0; i < 4; i++)
			Orb("EnergyOrbSmall", p2, new Vector3(i, y, 0), smCollectables);
		// Each enemy type is placed at its own height: the normal one on the line, the x mover
		// above it, and the y mover at -4.
		Enemy("EnemyNormal", EnemyType.NORMAL_ENEMY, p2, new Vector3(6, y, 0), smObstacles);
		Enemy("EnemyMovingX", EnemyType.MOVING_ENEMY_X, p2, new Vector3(8, 2.5f, 0), smObstacles);
		Enemy("EnemyMovingY", EnemyType.MOVING_ENEMY_Y, p2, new Vector3(12, -4, 0), smObstacles);
		Orb("EnergyOrbBig", p2, new Vector3(14, y, 0), smCollectables);

		GameObject p3 = SceneKit.Make("Pattern3", null);
		Enemy("EnemyMovingX_RL", EnemyType.MOVING_ENEMY_X_RL, p3, new Vector3(6, 2.5f, 0), smObstacles);
		Enemy("EnemyMovingY_TD", EnemyType.MOVING_ENEMY_Y_TD, p3, new Vector3(9, 3, 0), smObstacles);
		Enemy("EnemyPowerful", EnemyType.POWERFUL_ENEMY, p3, new Vector3(12, y, 0), smObstacles);
		for (int i = 0; i < 4; i++)
			Orb("EnergyOrbSmall", p3, new Vector3(i, y, 0), smCollectables);

		GameObject p4 = SceneKit.Make("Pattern4", null);
		for (int i = 0; i < 4; i++)
			Orb("EnergyOrbSmall", p4, new Vector3(i, y, 0), smCollectables);
		GameObject egg = SceneKit.SpriteObj("MysteryEgg", p4.transform, new Vector3(6, y, 0), smCollectables, "MysteryEgg.png",
			SceneKit.Anim("EggBreakAnimation", false, 8, SceneKit.Seq("EggBreak_", 1, 3, ".png")));
		// The egg's 0.8 trigger is added before its script, as with the orbs and enemies.
		Trigger(egg, 0.8f);
		egg.AddComponent<MysteryEggScript>();
		Enemy("EnemyNormal", EnemyType.NORMAL_ENEMY, p4, new Vector3(10, 2.5f, 0), smObstacles);

		GameObject p5 = SceneKit.Make("Pattern5", null);
		// Trigger returns its argument, so the script can be added in the same expression.
		Trigger(SceneKit.SpriteObj("SuperBomb", p5.transform, new Vector3(3, y, 0), smPowerUps, "SuperBomb.png"), 0.8f).AddComponent<SuperBombScript>();
		Trigger(SceneKit.SpriteObj("RainbowBlast", p5.transform, new Vector3(8, y, 0), smPowerUps, "RainbowBlast.png"), 0.8f).AddComponent<RainbowBlastScript>();
		Trigger(SceneKit.SpriteObj("OrbConvertor", p5.transform, new Vector3(13, y, 0), smPowerUps, "OrbConvertor.png"), 0.8f).AddComponent<OrbConvertorScript>();
		Enemy("EnemyNormal", EnemyType.NORMAL_ENEMY, p5, new Vector3(5, 2.5f, 0), smObstacles);
		Enemy("EnemyNormal", EnemyType.NORMAL_ENEMY, p5, new Vector3(15, 2.5f, 0), smObstacles);

		GameObject p6 = SceneKit.Make("Pattern6", null);
		// Each special uses its own frame and SPType. The four of them sit 4 units apart from x 2
		// to 14.
		Special("SPGenie", SPType.SP_GENIE, p6, new Vector3(2, y, 0), smPowerUps, "Invisible.png");
		Special("SPMermaid", SPType.SP_MERMAID, p6, new Vector3(6, y, 0), smPowerUps, "Pearl_Bomb.png");
		Special("SPNinja", SPType.SP_NINJA, p6, new Vector3(10, y, 0), smPowerUps, "SHURIKEN_burst.png");
		Special("SPElf", SPType.SP_ELF, p6, new Vector3(14, y, 0), smPowerUps, "Deadly_Poison.png");
		Enemy("EnemyNormal", EnemyType.NORMAL_ENEMY, p6, new Vector3(8, 2.5f, 0), smObstacles);

		GameObject p7 = SceneKit.Make("Pattern7", null);
		for (int i = 0; i < 4; i++)
			Orb("EnergyOrbSmall", p7, new Vector3(i, y, 0), smCollectables);
		GameObject hole = SceneKit.SpriteObj("RainbowHole", p7.transform, new Vector3(8, y, 0), smCollectables, "RainbowHole.png");
		// The rainbow hole has the widest pickup trigger in any segment, at 1.5 units.
		Trigger(hole, 1.5f);
		hole.AddComponent<RainbowHoleScript>();

		GameObject[] patterns = { p1, p2, p3, p4, p5, p6, p7 };
		foreach (GameObject p in patterns)
			Prefab(p);
		return patterns;
	}

	/// <summary>
	/// The frame name is taken from the object name; for example, EnergyOrbSmall shows
	/// EnergyOrbSmall.png. Only the exact name EnergyOrbBig gets the 0.8 trigger, and every other
	/// name gets 0.5.
	/// </summary>
	static void Orb(string name, GameObject pattern, Vector3 pos, GameObject sm)
	{
		GameObject orb = SceneKit.SpriteObj(name, pattern.transform, pos, sm, name + ".png");
		Trigger(orb, name == "EnergyOrbBig" ? 0.8f : 0.5f);
		orb.AddComponent<CollectableScript>();
	}

	// An enemy: index 1 of its animations is the stand-by one (ObstacleScript sets its fps).
	static void Enemy(string name, EnemyType type, GameObject pattern, Vector3 pos, GameObject sm)
	{
		GameObject enemy = SceneKit.SpriteObj(name, pattern.transform, pos, sm, "Enemy_StandBy_1.png",
			SceneKit.Anim("AlertAnim", true, 4, SceneKit.Seq("Enemy_Alert_", 1, 2, ".png")),
			SceneKit.Anim("StandBy", true, 2, SceneKit.Seq("Enemy_StandBy_", 1, 2, ".png")),
			SceneKit.Anim("OnTouch", true, 4, SceneKit.Seq("Enemy_Touch_", 1, 2, ".png")),
			SceneKit.Anim("PuffAnim", false, 10, SceneKit.Seq("Enemy_Puff_", 1, 3, ".png")),
			SceneKit.Anim("OrbAnim", true, 4, SceneKit.Seq("Enemy_Orb_", 1, 2, ".png")));
		Trigger(enemy, 1);
		enemy.AddComponent<ObstacleScript>()._eEnemyType = type;
	}

	static void Special(string name, SPType type, GameObject pattern, Vector3 pos, GameObject sm, string frame)
	{
		GameObject sp = SceneKit.SpriteObj(name, pattern.transform, pos, sm, frame);
		Trigger(sp, 0.8f);
		sp.AddComponent<SPIngameScript>().eSPType = type;
	}

	// A square trigger collider of that side.
	static GameObject Trigger(GameObject go, float side)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(side, side, 1);
		box.isTrigger = true;
		return go;
	}

	// A moving shot: a kinematic body carries its trigger into the enemies.
	static GameObject Shot<T>(string name, GameObject sm, string frame, float side) where T : Component, new()
	{
		GameObject shot = SceneKit.SpriteObj(name, null, Vector3.zero, sm, frame);
		Trigger(shot, side);
		shot.AddComponent<Rigidbody>().isKinematic = true;
		shot.AddComponent<T>();
		return shot;
	}

	// The effect around the flyer after a pickup; it grows to scale 1 (the rainbow shield destroys the enemies it touches).
	static GameObject InGameIndicator(GameObject sm)
	{
		GameObject go = SceneKit.SpriteObj("InGamePowerUpIndicator", null, Vector3.zero, sm, "SuperBombEffect.png");
		// Two more effect frames are registered on the same manager for this indicator to switch
		// to.
		SceneKit.Frames(sm, "RainbowShieldEffect.png", "OrbConvertorEffect.png");
		go.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		Trigger(go, 3);
		go.AddComponent<Rigidbody>().isKinematic = true;
		return go;
	}

	/// <summary>
	/// The numbers array is stored as given, so for a params call it is the array built for that
	/// call.
	/// </summary>
	static PatternOrder Order(params int[] numbers)
	{
		PatternOrder order = new PatternOrder();
		order._iPatternNo = numbers;
		return order;
	}

	// Copies of the manager's atlas (one a costume or stage) with a material each; the manager starts on the first.
	static TextAsset[] Swaps(GameObject sm, string label, int count, out Material[] mats)
	{
		// The copies are taken from the text at this moment. Frames registered on this manager
		// after the call would not appear in them.
		string text = sm.GetComponent<SpriteAtlasDataHandler>()._spriteAtlastextAsset.text;
		TextAsset[] texts = new TextAsset[count];
		mats = new Material[count];
		for (int i = 0; i < count; i++)
		{
			texts[i] = new TextAsset(text);
			texts[i].name = label + i;
			mats[i] = BlankMat(label + i);
		}
		sm.GetComponent<SpriteAtlasDataHandler>()._spriteAtlastextAsset = texts[0];
		sm.GetComponent<LinkedSpriteManager>().material = mats[0];
		sm.GetComponent<MeshRenderer>().material = mats[0];
		return texts;
	}

	/// <summary>
	/// The name is what Host.Show prints as material=. The texture comes from SceneKit.Tex.
	/// </summary>
	static Material BlankMat(string name)
	{
		Material m = SceneKit.Mat();
		m.name = name;
		m.mainTexture = SceneKit.Tex();
		return m;
	}

	/// <summary>
	/// A count of 0 returns an empty array.
	/// </summary>
	static AudioClip[] Clips(int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = SceneKit.Clip();
		return clips;
	}

	/// <summary>
	/// Returns the same object, so a marked root can be assigned in one expression.
	/// </summary>
	static GameObject Prefab(GameObject root)
	{
		Engine.MakePrefab(root);
		return root;
	}
}
