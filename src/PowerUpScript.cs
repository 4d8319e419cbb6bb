/*
 * Runs the game's four collectable power-ups and their on-screen effects. CreatePowerUp places a
 * fading egg wherever it is called, adds one of four random power-ups to a stored count and
 * records egg achievements. Each frame, Update auto-fires poison or orb bullets at on-screen
 * enemies, counts down the timed power-up bar, and fires pearl bursts while a mermaid or ninja
 * shield is on. It also turns a tap on one of the four HUD buttons into an effect. The timed
 * effects share one timer, one flag and one indicator. The one-shot effects (super bomb, rainbow
 * blast, orb convertor) share the type field and an in-game indicator that follows the player
 * until its animation chain deletes it.
 */
using UnityEngine;

public class PowerUpScript : MonoBehaviour {
	
	
	
	/// <summary>
	/// Fraction of the timed power-up still left, from 1 down to 0. Each frame it is also sent to
	/// the progress bar as its completion.
	/// </summary>
	float mfPowerUpTimer;
	
	/// <summary>
	/// Amount taken off the timer on every unpaused frame, so a power-up lasts 1/reducer frames
	/// whatever the frame rate. A stored reducer of 0.002, for example, would give 500 frames,
	/// about 8.3 seconds at 60 fps.
	/// </summary>
	float mfPowerUpReducer;
	
	/// <summary>
	/// Set whenever a timed power-up starts and cleared by the expiry branch in Update, so that
	/// branch runs only once per activation after the timer reaches 0.
	/// </summary>
	bool mbPowerUpOn;
	
	//powerups
	GameObject mgoPoisonBullet;
	
	GameObject mgoOrbConvertorBullet;
	
	/// <summary>
	/// Holds the five projectiles of the latest pearl or shuriken burst. Each new burst overwrites
	/// all five slots.
	/// </summary>
	GameObject[] mgoPearlBomb = new GameObject[5];

	
	public AudioClip _audPowerUp;
	public AudioClip _audShuriken;
	public AudioClip _audShoot;
	public GameObject _goPatternManager;
	
	public Camera HUDCam;

	public GameObject _goPoisonBulletPrefab;

	public GameObject _goOrbConvertorBulletPrefab;
	
	/// <summary>
	/// The pattern array from PatternScript, refetched each frame an auto-fire scan runs. The scan
	/// indexes it from 0 to 2.
	/// </summary>
	GameObject []mgoPattern;

	public GameObject _goPlayerInGamePowerIndicatorPrefab;
	

	
	/// <summary>
	/// Effect sprite made by the super bomb, rainbow blast and orb convertor. Update keeps it on
	/// the player, and DeleteInGameIndicator removes its sprite and destroys it.
	/// </summary>
	GameObject mgoPlayerInGamePowerIndicator;
	

	
	/// <summary>
	/// Shield or magnet icon that shows while the timer runs. It is the same object as
	/// _goPlayerIndicator, assigned in Start.
	/// </summary>
	GameObject mgoPowerUpIndicator;

	
	public GameObject _goPearlBombPrefab;
	public GameObject _goSpriteManagerPowerUpIngame;

	public GameObject _goPowerUpSpriteManager;
	
	public GameObject _goSpriteManagerPlayerShield;
	
	public GameObject _goPlayer;
	
	/// <summary>
	/// Holder of the egg's fade-out action. It stays null until Update builds the action, and
	/// DestroyPowerUp resets it to null.
	/// </summary>
	GameObject mActionSet1;
	
	public GameObject _goStarMultiplierEffect;
	
	/// <summary>
	/// Holder of the star-multiplier burst actions. It is destroyed when a new burst starts and
	/// again by RemoveStarEffect at the end of the sequence.
	/// </summary>
	GameObject mActionStarMultiplier;
	
	public GameObject _goScreenEffect;
	
	public GameObject _goPowerUpPrefab;
	
	public GameObject[] _goArrPowerUp;
	
	public GameObject _goPowerUpTimerIndicator;

	public GameObject _goPowerUpTimerIndicatorBar;
	
	/// <summary>
	/// Holder of the scale, rotate and fade chain for the in-game indicator.
	/// OnInGameIndicatorActionComplete adds its fade to this same object, so destroying it stops
	/// the whole chain.
	/// </summary>
	GameObject mActionPowerUpInGame;
	
	public GameObject _goPlayerIndicator;

	public GameObject _goSparkleParticle;
	public GameObject _goPlayerHealthIndiactor;

	
	/// <summary>
	/// Holder of the player-tint action. Every new tint destroys the previous holder first, so only
	/// one tint action runs at a time.
	/// </summary>
	GameObject mActionObjSP;

	/// <summary>
	/// The egg currently on screen. Only one is kept; CreatePowerUp removes the old one before
	/// making a new one.
	/// </summary>
	GameObject mgoPowerUp;
	
	public GameObject _goGameMenu;
	
	/// <summary>
	/// The active one-shot effect: 0 is none, 1 is super bomb, 2 is rainbow blast and 3 is orb
	/// convertor. Auto-firing orbs depends on 3, and the expiry branch checks for 2.
	/// </summary>
	int miPowerUpType;
	
	/// <summary>
	/// Frame counter for shield bursts, shared by the mermaid and ninja modes. Update and
	/// CreatePearlBomb both reset it to 0.
	/// </summary>
	int miBurstFrameCount;
	
	/// <summary>
	/// Rainbow blasts counted in this session toward achievement 19. It is only counted while that
	/// achievement is still 0.
	/// </summary>
	int miNoofRainbowBlast;

	int miAchievement19;
	
	int miCurrentStage ;
	
	int miAchievement15;
	int miAchievement16;
	int miAchievement17;
	
	/// <summary>
	/// Egg counters toward achievements 15, 16 and 17. They start at 0 for each session and are not
	/// stored.
	/// </summary>
	int miNoofEggsinStage1;
	int miNoofEggsinStage2;
	int miNoofEggs;
	
	// Use this for initialization
	void Start () {
		
		// Cached flags for each achievement. A value of 0 means it is not yet earned, and the
		// counting code below checks these instead of reading storage each time.
		miAchievement15 = DataHandlerScript.GetDataInt("Achievement15");
		miAchievement16 = DataHandlerScript.GetDataInt("Achievement16");
		miAchievement17 = DataHandlerScript.GetDataInt("Achievement17");
		miAchievement19 = DataHandlerScript.GetDataInt("Achievement19");
		
		miNoofEggsinStage1 = 0;
		miNoofEggsinStage2 = 0;
		miNoofRainbowBlast = 0;
		
		// Stage index used to choose between achievement 15 (stage 0) and achievement 17 (stage
		// 1).
		miCurrentStage = DataHandlerScript.GetDataInt("CurrentStage");
		
		miBurstFrameCount = 0;
		
		miPowerUpType = 0;
		
		// The flag is on and the timer equals the reducer, so the first Update subtracts 0.01 to
		// reach 0 and the second runs the expiry branch once. That branch hides the bar and icon
		// and sets the player to normal mode. The zero scales below keep them unseen while the
		// first frame still marks them visible.
		mbPowerUpOn = true;
		
		mfPowerUpTimer = 0.01f;

		mfPowerUpReducer = 0.01f;
		
		mgoPowerUpIndicator = _goPlayerIndicator;
		
		// Lights each HUD button whose stored count is above zero. Empty buttons are switched to
		// their not-available look only after a later tap.
		if(DataHandlerScript.GetDataInt("NoofPowerUp1") > 0)
		{
			_goArrPowerUp[0].GetComponent<SpriteData>().runAnimationWithAnimationName("AvailableAnim");
		}
		if(DataHandlerScript.GetDataInt("NoofPowerUp2") > 0)
		{
			_goArrPowerUp[1].GetComponent<SpriteData>().runAnimationWithAnimationName("AvailableAnim");
		}
		if(DataHandlerScript.GetDataInt("NoofPowerUp3") > 0)
		{
			_goArrPowerUp[2].GetComponent<SpriteData>().runAnimationWithAnimationName("AvailableAnim");
		}
		if(DataHandlerScript.GetDataInt("NoofPowerUp4") > 0)
		{
			_goArrPowerUp[3].GetComponent<SpriteData>().runAnimationWithAnimationName("AvailableAnim");
		}
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().setScale(new Vector2(0f,0f));

		_goPowerUpTimerIndicatorBar.GetComponent<SpriteData>().setScale(new Vector2(0f,0f));

		mgoPowerUpIndicator.GetComponent<SpriteData>().setScale(new Vector2(0f,0f));
		
		_goStarMultiplierEffect.transform.localScale = new Vector3(0f,0f,0f);
	}
	
	public void SetAfterLaunch()
	{
		
	}
	
	/// <summary>
	/// Handles an egg at Position: updates the egg achievements, places a new egg sprite, and
	/// grants one random power-up by raising its stored count.
	/// </summary>
	public void CreatePowerUp(Vector3 Position)
	{
		// Achievement 15 goes to the fifth egg in stage 0. The counter stops being used once the
		// flag is set.
		if(miAchievement15 == 0 && miCurrentStage == 0)
		{
			miNoofEggsinStage1 = miNoofEggsinStage1 + 1;
			if(miNoofEggsinStage1 == 5)
			{
				miAchievement15 = 1;
				DataHandlerScript.SetData("Achievement15",1);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "theeggbreaker1" , null);
			}
		}

		if(miAchievement16 == 0)
		{
			miNoofEggs = miNoofEggs + 1;
			// The score check runs only when the count is exactly 5. If the score is 15000 or more
			// at that moment, the count moves past 5 and never equals 5 again, so achievement 16
			// cannot be earned in the rest of the session.
			if(miNoofEggs == 5 && _goPlayer.GetComponent<PlayerScript>().GetCurrentScoreValue() < 15000)
			{
				miAchievement16 = 1;
				DataHandlerScript.SetData("Achievement16",1);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "ontheup1" , null);
			}
		}
		
		if(miAchievement17 == 0 && miCurrentStage == 1)
		{
			miNoofEggsinStage2 = miNoofEggsinStage2 + 1;
			if(miNoofEggsinStage2 == 5)
			{
				miAchievement17 = 1;
				DataHandlerScript.SetData("Achievement17",1);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "thekiller1" , null);
			}
		}
		
		// Only the most recent egg is tracked, so one still fading is removed first. Update fades
		// it out over 3 seconds and then destroys it.
		if(mgoPowerUp != null)
		{
			DestroyPowerUp();
		}
		// The new egg draws from the power-up sprite manager and atlas, and its frame name is
		// chosen below.
		mgoPowerUp = Instantiate(_goPowerUpPrefab,Position,Quaternion.identity) as GameObject;
		SpriteData sdSpriteData = mgoPowerUp.GetComponent<SpriteData>();
		sdSpriteData._SpriteManager = _goPowerUpSpriteManager.GetComponent<LinkedSpriteManager>();
		sdSpriteData._SpriteAtlasDataHandler = _goPowerUpSpriteManager.GetComponent<SpriteAtlasDataHandler>();
		
		// Unity's integer Random.Range excludes the upper bound, so ch is 1, 2, 3 or 4 and exactly
		// one branch below runs.
		int ch = Random.Range(1,5);
		
		// Each branch picks the egg frame, stores the count plus one, lights the matching HUD
		// button and passes the slot number to the game menu.
		if(ch == 1)
		{
			sdSpriteData._SpriteFrameName = "PowerUp1.png";
			
			DataHandlerScript.SetData("NoofPowerUp1",DataHandlerScript.GetDataInt("NoofPowerUp1")+1);
			_goArrPowerUp[0].GetComponent<SpriteData>().runAnimationWithAnimationName("AvailableAnim");
			
			_goGameMenu.GetComponent<GameMenuScript>().SetPowerupCount(1);
		}
		if(ch == 2)
		{
			sdSpriteData._SpriteFrameName = "PowerUp2.png";
			
			DataHandlerScript.SetData("NoofPowerUp2",DataHandlerScript.GetDataInt("NoofPowerUp2")+1);
			_goArrPowerUp[1].GetComponent<SpriteData>().runAnimationWithAnimationName("AvailableAnim");
			
			_goGameMenu.GetComponent<GameMenuScript>().SetPowerupCount(2);
		}
		
		if(ch == 3)
		{
			sdSpriteData._SpriteFrameName = "PowerUp3.png";
			
			DataHandlerScript.SetData("NoofPowerUp3",DataHandlerScript.GetDataInt("NoofPowerUp3")+1);
			_goArrPowerUp[2].GetComponent<SpriteData>().runAnimationWithAnimationName("AvailableAnim");
			
			_goGameMenu.GetComponent<GameMenuScript>().SetPowerupCount(3);
		}
		if(ch == 4)
		{
			sdSpriteData._SpriteFrameName = "PowerUp4.png";
			
			DataHandlerScript.SetData("NoofPowerUp4",DataHandlerScript.GetDataInt("NoofPowerUp4")+1);
			_goArrPowerUp[3].GetComponent<SpriteData>().runAnimationWithAnimationName("AvailableAnim");
			
			_goGameMenu.GetComponent<GameMenuScript>().SetPowerupCount(4);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// While paused, nothing here advances: not the timer, the burst count, the button taps or
		// the egg fade.
		if(_goPlayer.GetComponent<PlayerScript>()._bPause){return;}
		
		#region auto shoot check enimies
		
		// The elf shield fires poison at every unmarked enemy of the listed kinds inside the view
		// box. It scans the current pattern, then the one before it.
		if(_goPlayer.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_ELF_KIRARA)
		{
			mgoPattern = _goPatternManager.GetComponent<PatternScript>().GetPattern();
			
			int patternNo = _goPatternManager.GetComponent<PatternScript>().GetCurrentPatternNo();
			
			//elf kirara
			
			for(int j = 0;j < 2;j++)
			{
				// On the first pass patternNo is not checked for null; only the wrapped index is
				// checked before the second pass.
				foreach(Transform enemy in mgoPattern[patternNo].transform)
				{
					// Only enemies with these exact object names are targets. Anything else in the
					// pattern is ignored.
					if(enemy.gameObject.name == "EnemyNormal" 
						|| enemy.gameObject.name == "EnemyMovingX"
						|| enemy.gameObject.name == "EnemyMovingY"
						|| enemy.gameObject.name == "EnemyMovingX_RL"
						|| enemy.gameObject.name == "EnemyMovingY_TD"
						|| enemy.gameObject.name == "EnemyPowerful")
					{
						// Marking an enemy COLLECTABLE_CHECKECD after the shot stops the next
						// frame from firing at it again.
						if(enemy.gameObject.GetComponent<ObstacleScript>()._eEnemyType != EnemyType.COLLECTABLE_CHECKECD)
						{
							Vector3 pos = enemy.position;
							
							// The box is narrower in x (orthographicSize/1.1 each side) than in y
							// (orthographicSize*1.1). With a size of 11 and the camera at 0,0,
							// that gives x between -10 and 10 and y between -12.1 and 12.1.
							if(pos.x > (Camera.mainCamera.transform.position.x - Camera.mainCamera.orthographicSize/1.1f))
							{
								if(pos.x < (Camera.mainCamera.transform.position.x + Camera.mainCamera.orthographicSize/1.1f))
								{
									if(pos.y > (Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize*1.1f))
									{
										if(pos.y < (Camera.mainCamera.transform.position.y + Camera.mainCamera.orthographicSize*1.1f))
										{
											
											ShootPoison(enemy.gameObject);

											enemy.gameObject.GetComponent<ObstacleScript>()._eEnemyType = EnemyType.COLLECTABLE_CHECKECD;
										}
									}
								}
							}
						}
					}
				}
				
				
				
				// Steps back one pattern and wraps from 0 to 2. A current pattern of 1 scans 1
				// then 0, and a current pattern of 0 scans 0 then 2.
				patternNo = patternNo - 1;
				if(patternNo < 0)
				{
					patternNo = 2;
				}
				// Stops before the second pass when the earlier pattern slot is empty.
				if(mgoPattern[patternNo] == null)
				{
					break;
				}
			}
		}
		
		#endregion
		
		if(mgoPlayerInGamePowerIndicator)
		{
			// Vector3.Lerp clamps t to 1, and at 60 fps deltaTime*1000 is about 16.7, so the
			// indicator lands on the player's position each frame.
			mgoPlayerInGamePowerIndicator.transform.position = Vector3.Lerp(mgoPlayerInGamePowerIndicator.transform.position,_goPlayer.transform.position,Time.deltaTime*1000);			
		}
		
		// While an orb convertor is active, each unmarked enemy in view receives one orb bullet,
		// using the same two-pattern scan as the elf shield.
		if(miPowerUpType == 3)
		{
			#region auto shoot check enimies
			
			mgoPattern = _goPatternManager.GetComponent<PatternScript>().GetPattern();
			
			int patternNo = _goPatternManager.GetComponent<PatternScript>().GetCurrentPatternNo();
			
			//orb convertor
			
			for(int j = 0;j < 2;j++)
			{
				foreach(Transform enemy in mgoPattern[patternNo].transform)
				{
					if(enemy.gameObject.name == "EnemyNormal" 
						|| enemy.gameObject.name == "EnemyMovingX"
						|| enemy.gameObject.name == "EnemyMovingY"
						|| enemy.gameObject.name == "EnemyMovingX_RL"
						|| enemy.gameObject.name == "EnemyMovingY_TD"
						|| enemy.gameObject.name == "EnemyPowerful")
					{
						// Enemies already marked COLLECTABLE_ENEMY are skipped as well as those
						// already marked as targeted.
						if(enemy.gameObject.GetComponent<ObstacleScript>()._eEnemyType != EnemyType.COLLECTABLE_ENEMY
							&& enemy.gameObject.GetComponent<ObstacleScript>()._eEnemyType != EnemyType.COLLECTABLE_CHECKECD)
						{
							Vector3 pos = enemy.position;
							
							if(pos.x > (Camera.mainCamera.transform.position.x - Camera.mainCamera.orthographicSize/1.1f))
							{							
								if(pos.x < (Camera.mainCamera.transform.position.x + Camera.mainCamera.orthographicSize/1.1f))
								{
									if(pos.y > (Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize*1.1f))
									{
										if(pos.y < (Camera.mainCamera.transform.position.y + Camera.mainCamera.orthographicSize*1.1f))
										{
											// Here the enemy is marked before the shot, unlike the
											// elf scan. Either order keeps it from being targeted
											// twice.
											enemy.gameObject.GetComponent<ObstacleScript>()._eEnemyType = EnemyType.COLLECTABLE_CHECKECD;
											
											ShootOrbConvertor(enemy.gameObject);
										}
									}
								}
							}
						}
					}
				}
				
				patternNo = patternNo - 1;

				if(patternNo < 0)
				{
					patternNo = 2;
				}
				if(mgoPattern[patternNo] == null)
				{
					break;
				}
			}
			
			#endregion
		}
		
		// A running timed power-up keeps the bar and its frame visible and feeds the remaining
		// fraction to the bar.
		if(mfPowerUpTimer > 0)
		{
			mfPowerUpTimer = mfPowerUpTimer - mfPowerUpReducer;
			
			_goPowerUpTimerIndicatorBar.GetComponent<ProgrssbarScript>()._Completion = mfPowerUpTimer;
			
			_goPowerUpTimerIndicator.GetComponent<SpriteData>().setVisible(true);
			
			_goPowerUpTimerIndicatorBar.GetComponent<SpriteData>().setVisible(true);
			
		}
		else if(mbPowerUpOn)
		{
			// The expiry runs once: the player tint fades back to opaque white over 0.5 s, which
			// undoes the genie's half-alpha tint.
			if(mActionObjSP)
			{
				Destroy(mActionObjSP);
			}
			mActionObjSP = new GameObject();
			
			CChangeColor goCC = mActionObjSP.AddComponent<CChangeColor>();
			// Integer division makes each 255/255 equal to 1, so the target colour is opaque
			// white.
			goCC.actionWith(_goPlayer.GetComponent<SpriteData>()._Sprite,new Color(255/255,255/255,255/255,255/255),0.5f);
			goCC.runAction();
			
			_goPowerUpTimerIndicator.GetComponent<SpriteData>().setVisible(false);
			
			_goPowerUpTimerIndicatorBar.GetComponent<SpriteData>().setVisible(false);
			
			mbPowerUpOn = false;

			mfPowerUpTimer = 0;
			
			// Leaves any timed mode, whether a shield or the magnet, and returns the player to
			// normal mode, unless a rainbow blast (type 2) ended it: its shield lasts until its
			// indicator is deleted.
			if(miPowerUpType != 2)
			{
				_goPlayer.GetComponent<PlayerScript>().SetPlayerMode(PlayerMode.NORMAL_MODE);
			}
			
			mgoPowerUpIndicator.GetComponent<SpriteData>().setVisible(false);
			
		}
		
		//player pattern shooting
		
		if(_goPlayer.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_MERMAID_KIRARA)
		{
			// In mermaid shield mode a burst fires every 50 frames, on top of the burst fired when
			// the shield starts.
			miBurstFrameCount = miBurstFrameCount + 1;
			
			if(miBurstFrameCount == 50)
			{
				CreatePearlBomb(1);
				
				miBurstFrameCount = 0;
			}
			
		}
		// The ninja mode shares the same counter and the same 50-frame period.
		if(_goPlayer.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_NINJA_KIRARA)
		{
			miBurstFrameCount = miBurstFrameCount + 1;
			
			if(miBurstFrameCount == 50)
			{
				CreatePearlBomb(2);
				
				miBurstFrameCount = 0;				
			}

		}
		
		//powerups on gui
		
		Ray ray;
		RaycastHit hit;
		// HUD buttons are hit-tested by a ray from the HUD camera through the mouse position. Only
		// colliders within 1000 units count.
		ray = HUDCam.camera.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(ray,out hit,1000))
		{
			// Buttons act on the frame the left button goes down, and only when the ray hit
			// something.
			if(Input.GetMouseButtonDown(0))
			{
				// Button 1 spends one stored power-up to add energy, with three sparkles at the
				// health bar and a screen flash. An empty count does nothing.
				if (hit.collider.name == "PowerUpIndictorBase1")
				{
					if(DataHandlerScript.GetDataInt("NoofPowerUp1") > 0)
					{
						DataHandlerScript.SetData("NoofPowerUp1",DataHandlerScript.GetDataInt("NoofPowerUp1")-1);
												
						Instantiate(_goSparkleParticle,_goPlayerHealthIndiactor.transform.position+new Vector3(-0.4f,-0.2f,-3f),Quaternion.identity);
						Instantiate(_goSparkleParticle,_goPlayerHealthIndiactor.transform.position+new Vector3(0f,-0.2f,-3f),Quaternion.identity);
						Instantiate(_goSparkleParticle,_goPlayerHealthIndiactor.transform.position+new Vector3(0.4f,-0.2f,-3f),Quaternion.identity);
						
						// 25f/100 passes 0.25 to SetPlayerEnergy.
						_goPlayer.GetComponent<PlayerScript>().SetPlayerEnergy(25f/100);
						
						_goGameMenu.GetComponent<GameMenuScript>().SetPowerupCount(1);
						
						//screen effect
	
						_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(255,180,0);

						if(DataHandlerScript.GetDataInt("Sfx") == 1)
						{
							AudioSource.PlayClipAtPoint(_audPowerUp,Camera.mainCamera.transform.position);
						}
						
					}
				}
				if (hit.collider.name == "PowerUpIndictorBase2")
				{
					// Button 2 spends one stored power-up to start the magnet, a timed mode. It
					// replaces any running shield or magnet, because the timer, reducer and mode
					// are overwritten.
					if(DataHandlerScript.GetDataInt("NoofPowerUp2") > 0)
					{
						//start action
						if(mActionObjSP)
						{
							Destroy(mActionObjSP);
						}
						mActionObjSP = new GameObject();
						
						CChangeColor goCC = mActionObjSP.AddComponent<CChangeColor>();
						goCC.actionWith(_goPlayer.GetComponent<SpriteData>()._Sprite,new Color(255/255,255/255,255/255,255/255),0.5f);
						goCC.runAction();
						
						DataHandlerScript.SetData("NoofPowerUp2",DataHandlerScript.GetDataInt("NoofPowerUp2")-1);
						
						mgoPowerUpIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("MagnetAnim");
						
						_goPowerUpTimerIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));

						_goPowerUpTimerIndicatorBar.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));

						mgoPowerUpIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
						
						mgoPowerUpIndicator.GetComponent<SpriteData>().setVisible(true);
						
						mbPowerUpOn = true;
						
						_goPlayer.GetComponent<PlayerScript>().SetPlayerMode(PlayerMode.MAGNET_MODE);
						
						// The magnet starts full and drains by the stored MagnetPowerUpReducer on
						// each frame.
						mfPowerUpTimer = 1;
						
						mfPowerUpReducer = DataHandlerScript.GetDataFloat("MagnetPowerUpReducer");
						
						_goPowerUpTimerIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("MagnetAnim");
						
						_goGameMenu.GetComponent<GameMenuScript>().SetPowerupCount(2);
						
						//screen effect
						
						_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(255,180,0);

						if(DataHandlerScript.GetDataInt("Sfx") == 1)
						{
							AudioSource.PlayClipAtPoint(_audPowerUp,Camera.mainCamera.transform.position);
						}
						
						
					}
				}
				
				if (hit.collider.name == "PowerUpIndictorBase3")
				{
					// Button 3 spends one stored power-up on the special move of the current
					// character, chosen by its number from 1 to 5.
					if(DataHandlerScript.GetDataInt("NoofPowerUp3") > 0)
					{
						//sp
						DataHandlerScript.SetData("NoofPowerUp3",DataHandlerScript.GetDataInt("NoofPowerUp3")-1);
						
						_goGameMenu.GetComponent<GameMenuScript>().SetPowerupCount(3);
						
						int ch = _goPlayer.GetComponent<PlayerScript>().getCurrentPlayer();
						
						// Any other character number still uses up the power-up but starts no
						// special.
						switch(ch)
						{
						case 1:
							SuperKiraraSP();
							break;
						case 2:
							ElfKiraraSP();
							break;
						case 3:
							NinjaKiraraSP();
							break;
						case 4:
							GenieKiraraSP();
							break;
						case 5:
							MermaidKiraraSP();
							break;
						}
					}
				}
				
				// Button 4 spends one stored power-up to set the star multiplier to 1 and play a
				// burst over the star effect.
				if (hit.collider.name == "PowerUpIndictorBase4")
				{
					if(DataHandlerScript.GetDataInt("NoofPowerUp4") > 0)
					{
						DataHandlerScript.SetData("NoofPowerUp4",DataHandlerScript.GetDataInt("NoofPowerUp4")-1);
						
						_goGameMenu.GetComponent<GameMenuScript>().SetPowerupCount(4);
						
						
						//screen effect
						
						_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(255,180,0);
						
						_goPlayer.GetComponent<PlayerScript>().SetStarMultiplierValue(1);
						
						// The effect is reset to zero scale and its old action holder is
						// destroyed, so a tap during a running burst starts the burst over.
						_goStarMultiplierEffect.transform.localScale = new Vector3(0f,0f,0f);
						
						if(mActionStarMultiplier!=null)
						{
							Destroy(mActionStarMultiplier);
							mActionStarMultiplier = null;
						}
						
						mActionStarMultiplier = new GameObject();
						
						CChangeColor goCC = mActionStarMultiplier.AddComponent<CChangeColor>();
						// This near-instant tint makes the star sprite opaque before the sequence
						// below grows it and fades it.
						goCC.actionWith(_goStarMultiplierEffect.GetComponent<SpriteData>()._Sprite,new Color(255/255,255/255,255/255,255/255),0.0001f);
						goCC.runAction();
						
						CScaleTo goSC = mActionStarMultiplier.AddComponent<CScaleTo>();
						goSC.actionWith(_goStarMultiplierEffect,new Vector2(0.5f,0.5f),1f);
						
						CChangeColor goCC2 = mActionStarMultiplier.AddComponent<CChangeColor>();
						goCC2.actionWith(_goStarMultiplierEffect.GetComponent<SpriteData>()._Sprite,new Color(255/255,255/255,255/255,0/255),1f);
						
						CCallFunc goCF = mActionStarMultiplier.AddComponent<CCallFunc>();
						goCF.actionWithCallBack(RemoveStarEffect);
						
						// The sequence scales to 0.5 over 1 s, then fades to alpha 0 over 1 s,
						// then calls RemoveStarEffect to destroy the holder and hide the effect
						// again.
						CSequence goCS = mActionStarMultiplier.AddComponent<CSequence>();
						goCS.actionWithActions(goSC,goCC2,goCF);
						goCS.runAction();
						
					}
					
				}
				
				// After any tap that hits a collider, each button whose stored count is now 0
				// switches to its not-available look.
				if(DataHandlerScript.GetDataInt("NoofPowerUp1") == 0)
				{
					_goArrPowerUp[0].GetComponent<SpriteData>().runAnimationWithAnimationName("NotAvailableAnim");
				}
				if(DataHandlerScript.GetDataInt("NoofPowerUp2") == 0)
				{
					_goArrPowerUp[1].GetComponent<SpriteData>().runAnimationWithAnimationName("NotAvailableAnim");
				}
				if(DataHandlerScript.GetDataInt("NoofPowerUp3") == 0)
				{
					_goArrPowerUp[2].GetComponent<SpriteData>().runAnimationWithAnimationName("NotAvailableAnim");
				}
				if(DataHandlerScript.GetDataInt("NoofPowerUp4") == 0)
				{
					_goArrPowerUp[3].GetComponent<SpriteData>().runAnimationWithAnimationName("NotAvailableAnim");
				}
			}
		}

		if(mgoPowerUp != null)
		{
			// The fade is built only once the egg's SpriteData has a sprite to tint, and only if
			// no fade exists yet, so it starts a single time per egg.
			if(mActionSet1 == null && mgoPowerUp.GetComponent<SpriteData>()._Sprite!=null)
			{
				mActionSet1 = new GameObject();
				if(mActionSet1 != null)
				{
					CChangeColor goCC = mActionSet1.AddComponent<CChangeColor>();
					// The egg fades to alpha 0 over 3 s, and the sequence then calls
					// DestroyPowerUp.
					goCC.actionWith(mgoPowerUp.GetComponent<SpriteData>()._Sprite,new Color(255f,255f,255f,0f),3f);
					
					CCallFunc goCF = mActionSet1.AddComponent<CCallFunc>();
					goCF.actionWithCallBack(DestroyPowerUp);
					
					CSequence goCS = mActionSet1.AddComponent<CSequence>();
					goCS.actionWithActions(goCC,goCF);
					goCS.runAction();
				}
			}
		}
		
	}
	

	/// <summary>
	/// Fires one orb bullet from the player's position toward the enemy's position at this moment.
	/// The shoot sound plays only when the Sfx setting is 1.
	/// </summary>
	void ShootOrbConvertor(GameObject EnemyObj)
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		{
			AudioSource.PlayClipAtPoint(_audShoot,Camera.mainCamera.transform.position);
		}
		
		// Each call creates a new bullet, and the field keeps only the latest one.
		mgoOrbConvertorBullet = (GameObject)Instantiate(_goOrbConvertorBulletPrefab,_goPlayer.transform.position,Quaternion.identity);
		SpriteData sdSpriteData = mgoOrbConvertorBullet.GetComponent<SpriteData>();
		sdSpriteData._SpriteManager = _goSpriteManagerPowerUpIngame.GetComponent<LinkedSpriteManager>();
		sdSpriteData._SpriteAtlasDataHandler = _goSpriteManagerPowerUpIngame.GetComponent<SpriteAtlasDataHandler>();
		
		mgoOrbConvertorBullet.GetComponent<OrbBulletScript>().ShootBullet(EnemyObj.transform.position);			
	}	
	
	/// <summary>
	/// Fires one poison bullet from the player toward the enemy's position at this moment, using
	/// the in-game power-up sprite manager.
	/// </summary>
	void ShootPoison(GameObject EnemyObj)
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		{
			AudioSource.PlayClipAtPoint(_audShoot,Camera.mainCamera.transform.position);
		}
		
		mgoPoisonBullet = (GameObject)Instantiate(_goPoisonBulletPrefab,_goPlayer.transform.position,Quaternion.identity);
		SpriteData sdSpriteData = mgoPoisonBullet.GetComponent<SpriteData>();
		sdSpriteData._SpriteManager = _goSpriteManagerPowerUpIngame.GetComponent<LinkedSpriteManager>();
		sdSpriteData._SpriteAtlasDataHandler = _goSpriteManagerPowerUpIngame.GetComponent<SpriteAtlasDataHandler>();
		
		mgoPoisonBullet.GetComponent<PoisonBulletScript>().ShootBullet(EnemyObj.transform.position);			
	}
	/// <summary>
	/// Last step of the star-burst sequence: destroys its own holder and puts the effect back to
	/// zero scale.
	/// </summary>
	void RemoveStarEffect()
	{
		Destroy(mActionStarMultiplier);
		_goStarMultiplierEffect.transform.localScale = new Vector3(0f,0f,0f);
	}
	
	/// <summary>
	/// Removes the egg's sprite from its manager before destroying it, and also destroys its fade
	/// holder. Both fields are nulled so the next egg starts clean.
	/// </summary>
	void DestroyPowerUp()
	{
		mgoPowerUp.GetComponent<SpriteData>().removeSprite();
		Destroy(mgoPowerUp);
		Destroy(mActionSet1);
		mActionSet1 = null;
		mgoPowerUp = null;
	}
	
	/// <summary>
	/// Super bomb: flashes the screen and shows a growing effect on the player, then fades it away.
	/// It sets no player mode of its own.
	/// </summary>
	public void SuperBombOnPlayer()
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		{
			AudioSource.PlayClipAtPoint(_audPowerUp,Camera.mainCamera.transform.position);
		}
		
		_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(240,90,170);
		
		// Clearing first removes any earlier one-shot effect and returns the player to normal mode
		// before the type is set.
		DeleteInGameIndicator();
		
		miPowerUpType = 1;
		
		mgoPlayerInGamePowerIndicator = (GameObject)Instantiate(_goPlayerInGamePowerIndicatorPrefab,_goPlayer.transform.position,Quaternion.identity);
		SpriteData sdSpriteData = mgoPlayerInGamePowerIndicator.GetComponent<SpriteData>();
		sdSpriteData._SpriteManager = _goSpriteManagerPowerUpIngame.GetComponent<LinkedSpriteManager>();
		sdSpriteData._SpriteAtlasDataHandler = _goSpriteManagerPowerUpIngame.GetComponent<SpriteAtlasDataHandler>();
		
		sdSpriteData._SpriteFrameName = "SuperBombEffect.png";

		// The old chain holder is destroyed so only one indicator chain runs.
		if(mActionPowerUpInGame)
		{
			Destroy(mActionPowerUpInGame);
		}
		mActionPowerUpInGame = new GameObject();
		
		CScaleTo goSC = mActionPowerUpInGame.AddComponent<CScaleTo>();
		// The effect grows to full scale over 1 s, then OnInGameIndicatorActionComplete fades it
		// and deletes it.
		goSC.actionWith(mgoPlayerInGamePowerIndicator,new Vector2(1f,1f),1f);
		
		CCallFunc goCF = mActionPowerUpInGame.AddComponent<CCallFunc>();
		goCF.actionWithCallBack(OnInGameIndicatorActionComplete);
		
		CSequence goCS = mActionPowerUpInGame.AddComponent<CSequence>();
		goCS.actionWithActions(goSC,goCF);
		goCS.runAction();
		
	}
	
	/// <summary>
	/// Rainbow blast: gives a super-kirara shield that lasts as long as its rotating indicator, not
	/// as long as the timer.
	/// </summary>
	public void RainbowBlastOnPlayer()
	{
		// Achievement 19 is sent on the fifth rainbow blast of the session, and only if it was not
		// earned before.
		if(miAchievement19 == 0)
		{
			miNoofRainbowBlast = miNoofRainbowBlast + 1;
			if(miNoofRainbowBlast == 5)
			{
				DataHandlerScript.SetData("Achievement19",1);
				miAchievement19 = 1;
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "flyingcolors1" , null);
			}
		}
		
		// Zeroing the timer sends the next frame through the expiry branch if a timed power-up is
		// still flagged on; that branch leaves the rainbow shield set below.
		mfPowerUpTimer = 0;
		_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(240,90,160);
		
		// The order matters: DeleteInGameIndicator sets normal mode and type 0, so the type and
		// shield mode must be set after it. When the indicator is finally deleted, the shield
		// ends.
		DeleteInGameIndicator();
		
		miPowerUpType = 2;
		
		_goPlayer.GetComponent<PlayerScript>().SetPlayerMode(PlayerMode.SHIELD_MODE_SUPER_KIRARA);
		
		mgoPlayerInGamePowerIndicator = (GameObject)Instantiate(_goPlayerInGamePowerIndicatorPrefab,_goPlayer.transform.position,Quaternion.identity);
		SpriteData sdSpriteData = mgoPlayerInGamePowerIndicator.GetComponent<SpriteData>();
		sdSpriteData._SpriteManager = _goSpriteManagerPowerUpIngame.GetComponent<LinkedSpriteManager>();
		sdSpriteData._SpriteAtlasDataHandler = _goSpriteManagerPowerUpIngame.GetComponent<SpriteAtlasDataHandler>();
		
		sdSpriteData._SpriteFrameName = "RainbowShieldEffect.png";
		
		if(mActionPowerUpInGame)
		{
			Destroy(mActionPowerUpInGame);
		}
		mActionPowerUpInGame = new GameObject();
		
		CScaleTo goSC = mActionPowerUpInGame.AddComponent<CScaleTo>();
		goSC.actionWith(mgoPlayerInGamePowerIndicator,new Vector2(1f,1f),1f);
		
		CRotateTo goRT = mActionPowerUpInGame.AddComponent<CRotateTo>();
		// Scaling to full size over 1 s and two full turns over 4 s run side by side. The
		// fade-and-delete step follows once the spawned pair finishes.
		goRT.actionWith(mgoPlayerInGamePowerIndicator,new Vector3(0f,0f,720f),4f);
		
		CSpawnAction goSA = mActionPowerUpInGame.AddComponent<CSpawnAction>();
		goSA.actionWithActions(goSC,goRT);
		
		CCallFunc goCF = mActionPowerUpInGame.AddComponent<CCallFunc>();
		goCF.actionWithCallBack(OnInGameIndicatorActionComplete);
		
		CSequence goCS = mActionPowerUpInGame.AddComponent<CSequence>();
		goCS.actionWithActions(goSA,goCF);
		goCS.runAction();
	}
	
	/// <summary>
	/// Orb convertor: while type 3 holds, Update auto-fires orb bullets. The effect ends when the
	/// indicator chain deletes itself and resets the type to 0.
	/// </summary>
	public void OrbConvertor()
	{
		// Zeroing the timer ends any running timed power-up on the next frame. Since the type is 3
		// at that point, the expiry branch also sets normal mode.
		mfPowerUpTimer = 0;
		
		_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(255,180,50);
		
		DeleteInGameIndicator();
		
		miPowerUpType = 3;
		
		mgoPlayerInGamePowerIndicator = (GameObject)Instantiate(_goPlayerInGamePowerIndicatorPrefab,_goPlayer.transform.position,Quaternion.identity);
		SpriteData sdSpriteData = mgoPlayerInGamePowerIndicator.GetComponent<SpriteData>();
		sdSpriteData._SpriteManager = _goSpriteManagerPowerUpIngame.GetComponent<LinkedSpriteManager>();
		sdSpriteData._SpriteAtlasDataHandler = _goSpriteManagerPowerUpIngame.GetComponent<SpriteAtlasDataHandler>();
		
		sdSpriteData._SpriteFrameName = "OrbConvertorEffect.png";

		if(mActionPowerUpInGame)
		{
			Destroy(mActionPowerUpInGame);
		}
		mActionPowerUpInGame = new GameObject();
		
		CScaleTo goSC = mActionPowerUpInGame.AddComponent<CScaleTo>();
		goSC.actionWith(mgoPlayerInGamePowerIndicator,new Vector2(0.8f,0.8f),1f);
		
		CRotateTo goRT = mActionPowerUpInGame.AddComponent<CRotateTo>();
		// 1500 degrees over 6 s, running side by side with scaling to 0.8 over 1 s, gives this
		// effect the longest life of the three.
		goRT.actionWith(mgoPlayerInGamePowerIndicator,new Vector3(0f,0f,1500f),6f);
		
		CSpawnAction goSA = mActionPowerUpInGame.AddComponent<CSpawnAction>();
		goSA.actionWithActions(goSC,goRT);
		
		CCallFunc goCF = mActionPowerUpInGame.AddComponent<CCallFunc>();
		goCF.actionWithCallBack(OnInGameIndicatorActionComplete);
		
		CSequence goCS = mActionPowerUpInGame.AddComponent<CSequence>();
		goCS.actionWithActions(goSA,goCF);
		goCS.runAction();
	}
	
	/// <summary>
	/// Second stage of every indicator chain: fades the indicator to alpha 0 over 0.5 s, then calls
	/// DeleteInGameIndicator.
	/// </summary>
	void OnInGameIndicatorActionComplete()
	{
		// The new actions go on the same holder as the first stage, so destroying that holder
		// stops this stage too.
		CChangeColor goCC = mActionPowerUpInGame.AddComponent<CChangeColor>();
		goCC.actionWith(mgoPlayerInGamePowerIndicator.GetComponent<SpriteData>()._Sprite,new Color(255f,255f,255f,0f),0.5f);
		
		CCallFunc goCF = mActionPowerUpInGame.AddComponent<CCallFunc>();
		goCF.actionWithCallBack(DeleteInGameIndicator);
		
		CSequence goCS = mActionPowerUpInGame.AddComponent<CSequence>();
		goCS.actionWithActions(goCC,goCF);
		goCS.runAction();
	}
	
	/// <summary>
	/// Ends any one-shot effect: the type becomes 0, the player returns to normal mode, and the
	/// chain holder and indicator are destroyed. It runs at the end of each chain and at the start
	/// of every new effect or special.
	/// </summary>
	void DeleteInGameIndicator()
	{
		miPowerUpType = 0;
		
		// This reset to normal is also what ends a rainbow shield.
		_goPlayer.GetComponent<PlayerScript>().SetPlayerMode(PlayerMode.NORMAL_MODE);
		
		if(mActionPowerUpInGame)
		{
			Destroy(mActionPowerUpInGame);
		}
		if(mgoPlayerInGamePowerIndicator)
		{
			// The sprite is removed from its manager before the object is destroyed.
			mgoPlayerInGamePowerIndicator.GetComponent<SpriteData>().removeSprite();
			Destroy(mgoPlayerInGamePowerIndicator);
		}
	}
	
	/// <summary>
	/// The super character's special: a timed super-kirara shield with the shield icon, the bar and
	/// a blue screen flash.
	/// </summary>
	public void SuperKiraraSP()
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		{
			AudioSource.PlayClipAtPoint(_audPowerUp,Camera.mainCamera.transform.position);
		}
		
		// Clearing first cancels any one-shot effect. Its reset to normal mode is then replaced by
		// the shield mode set below.
		DeleteInGameIndicator();
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("ShieldAnimSuper");
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));

		_goPowerUpTimerIndicatorBar.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));

		mgoPowerUpIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().setVisible(true);
		
		mbPowerUpOn = true;
		
		_goPlayer.GetComponent<PlayerScript>().SetPlayerMode(PlayerMode.SHIELD_MODE_SUPER_KIRARA);
		
		// Each shield starts full and drains by the stored ShieldPowerUpReducer on each frame.
		// When it runs out, the expiry branch sets normal mode.
		mfPowerUpTimer = 1;
		
		mfPowerUpReducer = DataHandlerScript.GetDataFloat("ShieldPowerUpReducer");

		_goPowerUpTimerIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("SpAnim");
		
		_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(0,130,240);
	}
	
	/// <summary>
	/// The genie's special: a timed genie shield that also tints the player to half alpha.
	/// </summary>
	public void GenieKiraraSP()
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		{
			AudioSource.PlayClipAtPoint(_audPowerUp,Camera.mainCamera.transform.position);
		}
		
		DeleteInGameIndicator();
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("ShieldAnimGenie");
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		_goPowerUpTimerIndicatorBar.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().setVisible(true);
		
		mbPowerUpOn = true;
		
		_goPlayer.GetComponent<PlayerScript>().SetPlayerMode(PlayerMode.SHIELD_MODE_GENIE_KIRARA);
		
		mfPowerUpTimer = 1;
		
		mfPowerUpReducer = DataHandlerScript.GetDataFloat("ShieldPowerUpReducer");
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("SpAnim");
		
		_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(150,130,210);
		
		if(mActionObjSP)
		{
			Destroy(mActionObjSP);
		}
		mActionObjSP = new GameObject();
		
		CChangeColor goCC = mActionObjSP.AddComponent<CChangeColor>();
		// This gives (1, 1, 1, 0.5) over 0.5 s. The expiry branch or a magnet tap later tints the
		// player back to opaque.
		goCC.actionWith(_goPlayer.GetComponent<SpriteData>()._Sprite,new Color(255/255,255/255,255/255,0.5f),0.5f);
		goCC.runAction();
	}
	
	/// <summary>
	/// The mermaid's special: a timed mermaid shield. A pearl burst fires at once, and Update fires
	/// another every 50 frames until the shield ends.
	/// </summary>
	public void MermaidKiraraSP()
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		{
			AudioSource.PlayClipAtPoint(_audPowerUp,Camera.mainCamera.transform.position);
		}
		
		DeleteInGameIndicator();
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("ShieldAnimMermaid");
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		_goPowerUpTimerIndicatorBar.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().setVisible(true);
		
		mbPowerUpOn = true;

		_goPlayer.GetComponent<PlayerScript>().SetPlayerMode(PlayerMode.SHIELD_MODE_MERMAID_KIRARA);
		
		mfPowerUpTimer = 1;
		
		mfPowerUpReducer = DataHandlerScript.GetDataFloat("ShieldPowerUpReducer");
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("SpAnim");
		
		_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(0,130,230);

		CreatePearlBomb(1);
	}
	
	/// <summary>
	/// The ninja's special: a timed ninja shield with shuriken bursts, one at once and one every 50
	/// frames.
	/// </summary>
	public void NinjaKiraraSP()
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		{
			AudioSource.PlayClipAtPoint(_audPowerUp,Camera.mainCamera.transform.position);
		}
		
		DeleteInGameIndicator();
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("ShieldAnimNinja");
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		_goPowerUpTimerIndicatorBar.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().setVisible(true);
		
		mbPowerUpOn = true;
		
		_goPlayer.GetComponent<PlayerScript>().SetPlayerMode(PlayerMode.SHIELD_MODE_NINJA_KIRARA);
		
		mfPowerUpTimer = 1;
		
		mfPowerUpReducer = DataHandlerScript.GetDataFloat("ShieldPowerUpReducer");
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("SpAnim");
		
		_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(40,0,250);
		
		CreatePearlBomb(2);
	}
	
	/// <summary>
	/// The elf's special: a timed elf shield. While it lasts, Update fires poison at enemies in
	/// view.
	/// </summary>
	public void ElfKiraraSP()
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		{
			AudioSource.PlayClipAtPoint(_audPowerUp,Camera.mainCamera.transform.position);
		}
		
		DeleteInGameIndicator();
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("ShieldAnimElf");
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		_goPowerUpTimerIndicatorBar.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().setScale(new Vector2(1f,1f));
		
		mgoPowerUpIndicator.GetComponent<SpriteData>().setVisible(true);
		
		mbPowerUpOn = true;
		
		_goPlayer.GetComponent<PlayerScript>().SetPlayerMode(PlayerMode.SHIELD_MODE_ELF_KIRARA);
		
		mfPowerUpTimer = 1;
		
		mfPowerUpReducer = DataHandlerScript.GetDataFloat("ShieldPowerUpReducer");
		
		_goPowerUpTimerIndicator.GetComponent<SpriteData>().runAnimationWithAnimationName("SpAnim");
		
		_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(30,100,30);
	}

	/// <summary>
	/// Fires a fan of five projectiles from the player. A ch of 1 gives mermaid pearls aimed on a
	/// radius of 15, and 2 gives ninja shurikens on a radius of 20. Any other value only plays the
	/// sound.
	/// </summary>
	void CreatePearlBomb(int ch)
	{
		if(DataHandlerScript.GetDataInt("Sfx") == 1)
		{
			AudioSource.PlayClipAtPoint(_audShuriken,Camera.mainCamera.transform.position);
		}
		
		if(ch == 1)
		{
			//mermaid
			miBurstFrameCount = 0;
			
			// The aim angles step 20 degrees from 320, giving 320, 340, 360, 380 and 400, which is
			// a 80-degree fan centred on 0 degrees (straight right).
			float angle = 320;
			
			for(int i = 0;i < 5;i++)
			{
				mgoPearlBomb[i] = (GameObject)Instantiate(_goPearlBombPrefab,_goPlayer.transform.position,Quaternion.identity);
				SpriteData sdSpriteData = mgoPearlBomb[i].GetComponent<SpriteData>();
				sdSpriteData._SpriteManager = _goSpriteManagerPlayerShield.GetComponent<LinkedSpriteManager>();
				sdSpriteData._SpriteAtlasDataHandler = _goSpriteManagerPlayerShield.GetComponent<SpriteAtlasDataHandler>();
				sdSpriteData._SpriteFrameName = "Mermaid_Bomb.png";
				
				// The aim circle is centred 3 units right of the player. At 320 degrees, cos is
				// about 0.766 and sin about -0.643, so the target is x + 14.49, y - 9.64. At 360
				// degrees it is x + 18, y.
				float Px = _goPlayer.transform.position.x + 3 + 15*Mathf.Cos(angle*Mathf.PI/180);
				float Py = _goPlayer.transform.position.y + 15*Mathf.Sin(angle*Mathf.PI/180);
				
				Vector3 Position = new Vector3(Px,Py,0f);
				
				mgoPearlBomb[i].GetComponent<PearlBombScript>().ShootBullet(Position);
				
				angle = angle + 20;
			}
		}
		else if (ch == 2)
		{
			//ninja
			miBurstFrameCount = 0;
			
			float angle = 320;
			
			for(int i = 0;i < 5;i++)
			{
				mgoPearlBomb[i] = (GameObject)Instantiate(_goPearlBombPrefab,_goPlayer.transform.position,Quaternion.identity);
				SpriteData sdSpriteData = mgoPearlBomb[i].GetComponent<SpriteData>();
				sdSpriteData._SpriteManager = _goSpriteManagerPlayerShield.GetComponent<LinkedSpriteManager>();
				sdSpriteData._SpriteAtlasDataHandler = _goSpriteManagerPlayerShield.GetComponent<SpriteAtlasDataHandler>();
				sdSpriteData._SpriteFrameName = "Ninja_Shuriken.png";
								
				// The same fan on a radius of 20: at 360 degrees the target is x + 23, y.
				float Px = _goPlayer.transform.position.x + 3 + 20*Mathf.Cos(angle*Mathf.PI/180);
				float Py = _goPlayer.transform.position.y + 20*Mathf.Sin(angle*Mathf.PI/180);
				
				Vector3 Position = new Vector3(Px,Py,0f);
				
				mgoPearlBomb[i].GetComponent<PearlBombScript>().ShootBullet(Position);
				
				angle = angle + 20;
			}
		}
	}
	
	/// <summary>
	/// Destroys every action holder this script owns and the current egg, nulls their fields, and
	/// asks the screen effect to drop its own actions.
	/// </summary>
	public void DestroyActionObj()
	{
		if(mActionSet1!=null)
		{
			Destroy(mActionSet1);
			mActionSet1 = null;
		}
		
		if(mActionStarMultiplier!=null)
		{
			Destroy(mActionStarMultiplier);
			mActionStarMultiplier = null;
		}
		
		if(mActionObjSP!=null)
		{
			Destroy(mActionObjSP);
			mActionObjSP = null;
		}
		
		if(mActionPowerUpInGame!=null)
		{
			Destroy(mActionPowerUpInGame);
			mActionPowerUpInGame = null;
		}
		
		if(mgoPowerUp!=null)
		{
			Destroy(mgoPowerUp);
			mgoPowerUp = null;
		}
		
		_goScreenEffect.GetComponent<ScreenEffectScript>().DestroyActionObj();
		
	}
	
}
