/*
 * Runs the player during one play session. Start loads the stage, multiplier, score and
 * achievement flags through DataHandlerScript, chooses the sprite material and atlas by player
 * number, and may start the stage music. On the first frame with a shield assigned, Update pauses
 * the player and starts a chain of timed steps: the white background fades, the entrance effect
 * plays, the player appears, the light and the effect fade, and SetAfterLaunch turns physics back
 * on and unpauses. On each unpaused frame, Update tracks the distance moved along x, drains
 * energy, fills the star-multiplier bar from distance and orbs, and raises the score. When the bar
 * is full, it raises the multiplier and banks the score. Orb triggers and calls from other scripts
 * feed energy, counters and one-time achievements, which are saved and sent through
 * ExternalInterfaceHandler.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	//sound
	public AudioClip _audEnemyDestroy;
	public AudioClip _audOrbCollectionBig;
	public AudioClip _audRainbowHoleEntering;
	public AudioClip _audEggCrack;
	public AudioClip[] _audBGM;
	public AudioClip[] _audEnemyHit;
	public AudioClip[] _audOrbCollection;

	public GameObject _goWhiteBg;
	public GameObject _goEntranceEffect;
	public GameObject _goBlueLight;

	public GameObject _goHead;
	//POP UP
	public GameObject _goGameMenu;
	public GameObject _goFireworkPrefab;
	public GameObject _goParticle;
	public GameObject _goSpriteManager;
	public Material[] _goSpriteManagerMaterial;
	public TextAsset[] _goSpriteManagerText;

	public GameObject _goStarMultiplier;

	public GameObject _goPlayerShield;

	/// <summary>
	/// Holds the shield rotation on its own object, so the launch steps that destroy
	/// mactionObjOnLaunch do not stop it.
	/// </summary>
	private GameObject mgoActionRot;

	/// <summary>
	/// Holds the current launch step; EntranceEffect, PlayerDisplay, FadeAction and BeforeLaunch
	/// each destroy it and build the next step.
	/// </summary>
	private GameObject mactionObjOnLaunch;

	public GameObject _goSpriteManagerEntrance;

	private PlayerMode _ePlayerMode;
	private int miStarMultiplierValue;
	private int miCurrentScore;
	/// <summary>
	/// Score banked at the last multiplier rise; the shown score is this value plus the current
	/// bar's worth.
	/// </summary>
	private int miTempScore;

	int miCurrentPlayerNo;

	float mfStarMultiplierUpgraderValue;

	/// <summary>
	/// Orbs collected since the bar last filled; cleared when it fills.
	/// </summary>
	float mfNoofEnergyOrbs;
	float mfDistanceTravelled;
	/// <summary>
	/// Starts at 0.25, drains each frame and sets the particle size.
	/// </summary>
	float mfPlayerEnergy;

	float mfPrevPosx;

	/// <summary>
	/// Set once the launch chain has started, so that branch in Update runs at most once.
	/// </summary>
	bool mbInitialze;

	//achievements //
	int miNoofBigOrbs;
	int miCurrentStage;
	int miAchievement20;
	int miAchievement18;
	int miNoofEnemiesTouched;
	
	int miAchievement6;
	int miAchievement7;
	int miAchievement8;
	int miAchievement9;

	int miAchievement11;
	int miAchievement12;
	int miAchievement13;
	int miAchievement14;
	int miNoofEnemiesDestroyed;
	/// <summary>
	/// Destroys in this session, counted only while any of achievements 12 to 14 is still unearned.
	/// </summary>
	int miNoofEnemiesDestroyedinCurrentstage;
	// Use this for initialization

	public bool _bPause;

	void Start () {

		miAchievement6 = DataHandlerScript.GetDataInt("Achievement6");
		miAchievement7 = DataHandlerScript.GetDataInt("Achievement7");
		miAchievement8 = DataHandlerScript.GetDataInt("Achievement8");
		miAchievement9 = DataHandlerScript.GetDataInt("Achievement9");
		
		miAchievement11 = DataHandlerScript.GetDataInt("Achievement11");
		miAchievement12 = DataHandlerScript.GetDataInt("Achievement12");
		miAchievement13 = DataHandlerScript.GetDataInt("Achievement13");
		miAchievement14 = DataHandlerScript.GetDataInt("Achievement14");
		miNoofEnemiesDestroyed = 0;
		miNoofEnemiesDestroyedinCurrentstage = 0;
		miNoofEnemiesTouched = 0;

		miAchievement18 = DataHandlerScript.GetDataInt("Achievement18");
		miAchievement20 = DataHandlerScript.GetDataInt("Achievement20");
		miCurrentStage = DataHandlerScript.GetDataInt("CurrentStage"); 

		if(DataHandlerScript.GetDataInt("Music") == 1)
		{
			// The music clip is chosen by CurrentStage, so _audBGM needs an entry for each stage
			// value.
			Camera.mainCamera.GetComponent<AudioSource>().audio.clip = _audBGM[DataHandlerScript.GetDataInt("CurrentStage")];
			Camera.mainCamera.GetComponent<AudioSource>().Play();
		}
		miCurrentPlayerNo = DataHandlerScript.GetDataInt("CurrentPlayerNo");

		// The stored value is zero-based and indexes the arrays after the -1; for example, stored
		// 0 becomes 1 and selects material 0. getCurrentPlayer returns the incremented value.
		miCurrentPlayerNo ++;
		_goSpriteManager.GetComponent<MeshRenderer>().material = _goSpriteManagerMaterial[miCurrentPlayerNo-1];
		_goSpriteManager.GetComponent<LinkedSpriteManager>().material = _goSpriteManagerMaterial[miCurrentPlayerNo-1];
		_goSpriteManager.GetComponent<SpriteAtlasDataHandler>()._spriteAtlastextAsset = _goSpriteManagerText[miCurrentPlayerNo-1];
		SpriteData _objSpriteData = gameObject.GetComponent<SpriteData>();
		// Points this sprite at the chosen manager and atlas before any animation is run on it.
		_objSpriteData._SpriteManager = _goSpriteManager.GetComponent<LinkedSpriteManager>();
		_objSpriteData._SpriteAtlasDataHandler = _goSpriteManager.GetComponent<SpriteAtlasDataHandler>();


		mfStarMultiplierUpgraderValue = DataHandlerScript.GetDataFloat("StarMultiplierUpgraderValue");
		miStarMultiplierValue = DataHandlerScript.GetDataInt("StarMultiplierValue");
		miCurrentScore = DataHandlerScript.GetDataInt("CurrentScore");
		// Banks the loaded score so progress on the bar in this run adds on top of it.
		miTempScore = miCurrentScore;
		mbInitialze = false;
		_bPause = false;
		mfNoofEnergyOrbs = 0.0f;
		mfPrevPosx = gameObject.transform.position.x;
		mfDistanceTravelled = 0.0f;
		mfPlayerEnergy = 0.25f;
		gameObject.GetComponent<SpriteData>().setScale(new Vector2(transform.localScale.y,transform.localScale.x));
		gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerFlyingAnimation");
	
	
	}

	public int getCurrentPlayer()
	{
		return miCurrentPlayerNo;

	}

	// Update is called once per frame
	void Update () {

		// While paused, none of the tracking below runs, including distance, energy and score.
		if(_bPause)
			return;

		// Runs only once, and only when a shield is assigned. It freezes the body and hides the
		// player and particles until SetAfterLaunch.
		if(!mbInitialze && _goPlayerShield != null)
		{
			gameObject.rigidbody.isKinematic = true;
			_bPause = true;
			_goParticle.SetActive(false);
			gameObject.GetComponent<SpriteData>().setScale(new Vector2(0.0f,0.0f));

			mactionObjOnLaunch = new GameObject();
			CChangeColorMat _objChangeColorMat = mactionObjOnLaunch.AddComponent<CChangeColorMat>();
			// Fades the white background to transparent over one second, then calls
			// EntranceEffect.
			_objChangeColorMat.actionWith(_goWhiteBg.renderer.material,new Color(1.0f,1.0f,1.0f,0.0f),1.0f);

			CCallFunc _objCallFunc = mactionObjOnLaunch.AddComponent<CCallFunc>();
			_objCallFunc.actionWithCallBack(EntranceEffect);

			CSequence _objSequence = mactionObjOnLaunch.AddComponent<CSequence>();
			_objSequence.actionWithActions(_objChangeColorMat,_objCallFunc);
			_objSequence.runAction();

			mgoActionRot = new GameObject();
			if(mgoActionRot)
			{
				CRotateTo _objRotateTo = mgoActionRot.AddComponent<CRotateTo>();
				// Turns the shield to 360 degrees on z over one second, wrapped in CRepeat with a
				// count of -1.
				_objRotateTo.actionWith(_goPlayerShield,new Vector3(0.0f,0.0f,360.0f),1.0f);
				CRepeat _objRepeat = mgoActionRot.AddComponent<CRepeat>();
				_objRepeat.actionWithAction(_objRotateTo,-1);
				_objRepeat.runAction();
			}

			



			mbInitialze = true;
		}

		if(_goPlayerShield != null && gameObject != null)
		{
			// Keeps the shield on the player's position every frame.
			_goPlayerShield.transform.position = gameObject.transform.position;

		}
		// Adds the x change since the last frame, so moving left lowers the distance.
		mfDistanceTravelled += gameObject.transform.position.x - mfPrevPosx;

		mfPrevPosx =  gameObject.transform.position.x;

		if(mfPlayerEnergy > 0.0f)
		{
			// At 0.0004 per unpaused frame, a full 0.25 runs out after about 625 frames.
			mfPlayerEnergy -= 0.0004f;
		}
	

		// Falling below y = -9 pauses the player and freezes the body and head. Update then stops
		// here, and the head's BimboAnimation is started.
		if(gameObject.transform.position.y < -9.0f)
		{
			_bPause = true;
			gameObject.rigidbody.isKinematic = true;
			_goHead.rigidbody.isKinematic = true;
			_goHead.GetComponent<MovePlayer>().BimboAnimation(new Vector3(0.0f,0.0f,0.0f));
		}


		if(_goParticle)
		{
			// Particle size follows energy; at 0.25 it ranges from 0.2 to 0.4.
			_goParticle.GetComponent<ParticleEmitter>().minSize = mfPlayerEnergy * 0.8f;
			_goParticle.GetComponent<ParticleEmitter>().maxSize = mfPlayerEnergy * 1.6f;
		}
	
		float fPlayerOrbs = mfNoofEnergyOrbs/100.0f;
		
		
		float fDistance = GetDistanceTravelled();
		fDistance = fDistance/1000.0f;
			
		// The bar fills from distance in thousands of units plus orbs in hundreds, over a divisor
		// that shrinks as the multiplier grows. With multiplier 1 and upgrader 0.5, 500 units and
		// 50 orbs give (0.5+0.5)/1.5 ≈ 0.67. The divisor stops at the upgrader value, so a
		// multiplier times upgrader of 2 or more does not divide by zero or a negative.
		float fValue = (fDistance+fPlayerOrbs)/Mathf.Max(2.0f - miStarMultiplierValue * mfStarMultiplierUpgraderValue, mfStarMultiplierUpgraderValue);
		
		_goStarMultiplier.GetComponent<ProgrssbarScript>()._Completion = fValue;

		// The bar value times 10000 gives this bar's score; for example, 0.5 gives 5000, with
		// fractions truncated.
		int iScoreValue = (int)(fValue * 10000.0f);

	
		// The score only rises, so a bar that shrinks as distance drops leaves the shown score at
		// its highest.
		if(miCurrentScore < miTempScore + iScoreValue)
		{
			miCurrentScore = miTempScore + iScoreValue;
		}

		// Stage 0 only; the saved flag and the local copy are both set, so this is sent once.
		if(miCurrentStage == 0 && miAchievement18 == 0 && miCurrentScore > 30000)
		{
			DataHandlerScript.SetData("Achievement18",1);
			miAchievement18 = 1;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"explorer1",null);
		}


		_goGameMenu.GetComponent<GameMenuScript>().SetCurrentScore(miCurrentScore);

		// When the bar is full, the multiplier rises by one and this bar's score is banked. For
		// example, with a bank of 0 and a value of 1.02, the bank becomes 10200. Clearing orbs and
		// distance restarts the bar from zero on the next frame.
		if(_goStarMultiplier.GetComponent<ProgrssbarScript>()._Completion >= 1.0f)
		{
			miStarMultiplierValue++;
			_goGameMenu.GetComponent<GameMenuScript>().SetMultiplierValue(miStarMultiplierValue);
			miTempScore += iScoreValue;
			_goStarMultiplier.GetComponent<ProgrssbarScript>()._Completion = 1.0f;
			mfNoofEnergyOrbs = 0.0f;
			SetDistanceTravelled(0.0f);

			
		}
	}

	public void SetScorePopUp()
	{
		// More than 800 coins shows the save-me popup; otherwise the score popup is shown.
		if(DataHandlerScript.GetDataInt("TotalCoinsAvailable") > 800)
		{
			_goGameMenu.GetComponent<GameMenuScript>().SaveMePopUp();
		}
		else
		{
			_goGameMenu.GetComponent<GameMenuScript>().ScorePopUp();
		}
	}

	void EntranceEffect()
	{

		Destroy(_goWhiteBg);
		// Places the entrance effect at a fixed point and plays it, then calls PlayerDisplay after
		// 0.2 seconds.
		_goEntranceEffect.transform.position = new Vector3(-1.8f,-0.6f,0.0f);
		_goEntranceEffect.GetComponent<SpriteData>().runAnimationWithAnimationName("EntranceAnim");

		Destroy(mactionObjOnLaunch);
		mactionObjOnLaunch = new GameObject();


		CDelayTime _objCDelayTime = mactionObjOnLaunch.AddComponent<CDelayTime>();
		_objCDelayTime.actionWithDuration(0.2f);

		CCallFunc _objCallFunc = mactionObjOnLaunch.AddComponent<CCallFunc>();
		_objCallFunc.actionWithCallBack(PlayerDisplay);

		CSequence _objCSequence = mactionObjOnLaunch.AddComponent<CSequence>();
		_objCSequence.actionWithActions(_objCDelayTime,_objCallFunc);
		_objCSequence.runAction();


	}
	void PlayerDisplay()
	{


		// Restores the scale hidden at launch so the player appears, then calls FadeAction 0.8
		// seconds later.
		gameObject.GetComponent<SpriteData>().setScale(new Vector2(transform.localScale.y,transform.localScale.x));

		Destroy(mactionObjOnLaunch);
		mactionObjOnLaunch = new GameObject();



		CDelayTime _objCDelayTime = mactionObjOnLaunch.AddComponent<CDelayTime>();
		_objCDelayTime.actionWithDuration(0.8f);
		
		CCallFunc _objCallFunc = mactionObjOnLaunch.AddComponent<CCallFunc>();
		_objCallFunc.actionWithCallBack(FadeAction);
		
		CSequence _objCSequence = mactionObjOnLaunch.AddComponent<CSequence>();
		_objCSequence.actionWithActions(_objCDelayTime,_objCallFunc);
		_objCSequence.runAction();
		


	}
	
	void FadeAction()
	{
		Destroy(mactionObjOnLaunch);
		mactionObjOnLaunch = new GameObject();


		// These three actions run on the holder alongside the sequence: the light fades over 2
		// seconds, the effect scales to 0.65 over 0.4 seconds, and the effect's sprite fades over
		// 1.5 seconds. The sequence calls BeforeLaunch after 0.8 seconds.
		CChangeColorMat _objChangeColorMat = mactionObjOnLaunch.AddComponent<CChangeColorMat>();
		_objChangeColorMat.actionWith(_goBlueLight.renderer.material,new Color(1.0f,1.0f,1.0f,0.0f),2.0f);
		_objChangeColorMat.runAction();

		CScaleTo _objScaleTo = mactionObjOnLaunch.AddComponent<CScaleTo>();
		_objScaleTo.actionWith(_goEntranceEffect,new Vector2(0.65f,0.65f),0.4f);
		_objScaleTo.runAction();

		CChangeColor _objChangeColor = mactionObjOnLaunch.AddComponent<CChangeColor>();
		_objChangeColor.actionWith(_goEntranceEffect.GetComponent<SpriteData>()._Sprite,new Color(1.0f,1.0f,1.0f,0.0f),1.5f);
		_objChangeColor.runAction();


		CDelayTime _objCDelayTime = mactionObjOnLaunch.AddComponent<CDelayTime>();
		_objCDelayTime.actionWithDuration(0.8f);
		
		CCallFunc _objCallFunc = mactionObjOnLaunch.AddComponent<CCallFunc>();
		_objCallFunc.actionWithCallBack(BeforeLaunch);
		
		CSequence _objCSequence = mactionObjOnLaunch.AddComponent<CSequence>();
		_objCSequence.actionWithActions(_objCDelayTime,_objCallFunc);
		_objCSequence.runAction();
		

	}
	
	void BeforeLaunch()
	{

		// The effect's completion callback is cleared before its sprite is removed and the object
		// destroyed.
		_goEntranceEffect.GetComponent<SpriteData>().animationCompleteCallBack = null;
		_goEntranceEffect.GetComponent<SpriteData>().removeSprite();
		Destroy(_goEntranceEffect);
		Destroy(_goSpriteManagerEntrance);
		Destroy(mactionObjOnLaunch);
		mactionObjOnLaunch = new GameObject();
		
		CDelayTime _objCDelayTime = mactionObjOnLaunch.AddComponent<CDelayTime>();
		_objCDelayTime.actionWithDuration(0.2f);
		
		CCallFunc _objCallFunc = mactionObjOnLaunch.AddComponent<CCallFunc>();
		_objCallFunc.actionWithCallBack(SetAfterLaunch);
		
		CSequence _objCSequence = mactionObjOnLaunch.AddComponent<CSequence>();
		_objCSequence.actionWithActions(_objCDelayTime,_objCallFunc);
		_objCSequence.runAction();

		Destroy(_goBlueLight);

	}

	public GameObject getHead()
	{
		return _goHead;
	}

	void SetAfterLaunch()
	{

		// Shows the loaded multiplier and score, then turns on particles and physics and unpauses,
		// so Update takes its normal path.
		_goGameMenu.GetComponent<GameMenuScript>().SetMultiplierValue(miStarMultiplierValue);
		_goGameMenu.GetComponent<GameMenuScript>().SetCurrentScore(miCurrentScore);
		
		Destroy(mactionObjOnLaunch);
		
		_goParticle.SetActive(true);
		gameObject.rigidbody.isKinematic = false;
		_bPause = false;
		_goGameMenu.GetComponent<GameMenuScript>().CreateScreenManager();
	}


	public void SetSoundinPlayer(int val)
	{
		// Codes 1 to 4 each pick a clip; any other code plays nothing. Each clip plays only when
		// the Sfx setting is 1.
		switch(val)
		{
		case 1: //enemy hit
		{
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
				// With int arguments, Random.Range returns 0 or 1 here.
				AudioSource.PlayClipAtPoint(_audEnemyHit[Random.Range(0,2)],Camera.mainCamera.transform.position);
			}
			break;
		}
		case 2: //enemy destroy
		{
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
				AudioSource.PlayClipAtPoint(_audEnemyDestroy,Camera.mainCamera.transform.position);
			}
			break;
		}
		case 3: //rainbow hole entering
		{
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
				AudioSource.PlayClipAtPoint(_audRainbowHoleEntering,Camera.mainCamera.transform.position);
			}
			break;
		}
		case 4: // entering shell
		{
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
				AudioSource.PlayClipAtPoint(_audEggCrack,Camera.mainCamera.transform.position);
			}
			break;
		}
		default:break;
		}
	}

	public void SetPlayerEnergy(float val)
	{
		// Values above 0.2 replace the energy. Smaller values are added only while energy is below
		// 0.25 and are tripled when energy is under 0.01, with the result floored at 0. For
		// example, 0.005 plus a small orb of 0.01 becomes 0.035. Because the cap is checked before
		// adding, 0.24 plus 0.02 gives 0.26.
		if(val > 0.2)
		{
			mfPlayerEnergy = val;
		}

		else
		{
			if(val > 0)
			{
			    if(mfPlayerEnergy < 0.01)
			    {
					val *= 3;
				}
			}
			if(mfPlayerEnergy < 0.25f)
			{
				mfPlayerEnergy += val;
				if(mfPlayerEnergy < 0.0f)
				{
					mfPlayerEnergy = 0.0f;
				}
			}
		}
		
	
	}
	
	public float GetPlayerEnergy()
	{
		return mfPlayerEnergy;

	}

	public Vector3 GetPlayerPosition()
	{
		return gameObject.transform.position;
	}

	public float GetDistanceTravelled()
	{
		return mfDistanceTravelled;

	}

	public void SetDistanceTravelled(float fDistanceTravelled)
	{
		mfDistanceTravelled = fDistanceTravelled;

	}

	void OnTriggerEnter(Collider col)
	{
		
		// Orbs are matched by object name. The small orb plays one of three sounds (index 0 to 2),
		// counts toward the bar, removes its sprite before being destroyed, and adds 0.01 energy.
		if(col.gameObject.name == "EnergyOrbSmall")
		{
			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
				AudioSource.PlayClipAtPoint(_audOrbCollection[Random.Range(0,3)],Camera.mainCamera.transform.position);
			}
		
			SetOrbEffect(col.gameObject.transform.position);

			col.gameObject.GetComponent<SpriteData>().removeSprite();
			Destroy(col.gameObject);
			SetPlayerEnergy(0.01f);
						
		}

		if(col.gameObject.name == "EnergyOrbBig")
		{
			//check for achievements//
			if(miCurrentStage == 0 && miAchievement20 == 0)
			{
				miNoofBigOrbs ++;
				// Counts big orbs only in stage 0 while the achievement is unearned; it is sent
				// when the count reaches exactly 35.
				if(miNoofBigOrbs == 35)
				{
					miAchievement20 = 1;
					DataHandlerScript.SetData("Achievement20",1);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"thecollector1",null);
				}
			}

			if(DataHandlerScript.GetDataInt("Sfx") == 1)
			{
				AudioSource.PlayClipAtPoint(_audOrbCollectionBig,Camera.mainCamera.transform.position);
			}
	
			SetOrbEffect(col.gameObject.transform.position);
			
			col.gameObject.GetComponent<SpriteData>().removeSprite();
			Destroy(col.gameObject);
			SetPlayerEnergy(0.02f);
			
		}
	}



	public void SetOrbEffect(Vector3 pos)
	{
		
		// Fireworks are spawned unless the screen is 960 pixels wide; the orb count that feeds the
		// bar rises either way.
		if(Screen.width != 960)
			Instantiate(_goFireworkPrefab,pos,Quaternion.identity);
		
		mfNoofEnergyOrbs ++;
	}

	public PlayerMode GetPlayerMode()
	{
		return _ePlayerMode;
	}

	public void SetPlayerMode(PlayerMode ePlayerMode)
	{
		_ePlayerMode = ePlayerMode;
	}

	public int GetCurrentScoreValue()
	{
		return miCurrentScore;
	}

	public int GetMultiplierValue()
	{
		return miStarMultiplierValue;
	}

	public void SetStarMultiplierValue(int val)
	{
		// Adds to the multiplier rather than setting it, and updates the menu.
		miStarMultiplierValue += val;
		_goGameMenu.GetComponent<GameMenuScript>().SetMultiplierValue(miStarMultiplierValue);
	}

	public void DestroyActionObj()
	{
		// Stops both the launch chain and the shield rotation; nulling the fields makes a second
		// call do nothing.
		if(mactionObjOnLaunch != null)
		{
			Destroy(mactionObjOnLaunch);
			mactionObjOnLaunch = null;
		}

		   
		if(mgoActionRot != null)
		{
			Destroy(mgoActionRot);
			mgoActionRot = null;
		}

	}

	public void EnemyDestroy()
	{
		if(miAchievement11 == 0)
		{
			miNoofEnemiesDestroyed++;
			// Counts destroys while achievement 11 is unearned; it needs 20 or more while the
			// score is still under 20000.
			if(miNoofEnemiesDestroyed >= 20 && miCurrentScore < 20000)
			{
				DataHandlerScript.SetData("Achievement11",1);
				miAchievement11 = 1;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"invincible1",null);
			}
		}

		// One counter serves achievements 12, 13 and 14, which differ only by stage 1, 2 or 3.
		if(miAchievement12 == 0 || miAchievement13 == 0 || miAchievement14 == 0)
		{
			miNoofEnemiesDestroyedinCurrentstage ++;
		}

		if(miAchievement12 == 0)
		{
			if(miNoofEnemiesDestroyedinCurrentstage >= 20 && miCurrentStage == 1)
			{
				DataHandlerScript.SetData("Achievement12",1);
				miAchievement12 = 1;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"thekiller1",null);

			}
		}
		
		if(miAchievement13 == 0)
		{
			if(miNoofEnemiesDestroyedinCurrentstage >= 20 && miCurrentStage == 2)
			{
				DataHandlerScript.SetData("Achievement13",1);
				miAchievement13 = 1;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"candymarksmen1",null);
				
			}
		}
		
		if(miAchievement14 == 0)
		{
			if(miNoofEnemiesDestroyedinCurrentstage >= 20 && miCurrentStage == 3)
			{
				DataHandlerScript.SetData("Achievement14",1);
				miAchievement14 = 1;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"spacemarksmen1",null);		
			}
		}

	}




	public void TouchEnemy()
	{
		//check for achievements//
		miNoofEnemiesTouched ++;
		
		// Touches are counted for the whole session. Stages 0 and 1 need 13, and stages 2 and 3
		// need 20.
		if(miAchievement6 == 0 && miNoofEnemiesTouched >= 13 && miCurrentStage == 0)
		{
			DataHandlerScript.SetData("Achievement6",1);
			miAchievement6 = 1;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"evasionnewbie1",null);
		}
		
		if(miAchievement7 == 0 && miNoofEnemiesTouched >= 13 && miCurrentStage == 1)
		{
			DataHandlerScript.SetData("Achievement7",1);
			miAchievement7 = 1;	
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"evasionpro1",null);
		}
		
		if(miAchievement8 == 0 && miNoofEnemiesTouched >= 20 && miCurrentStage == 2)
		{
			DataHandlerScript.SetData("Achievement8",1);
			miAchievement8 = 1;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"evasionmaster1",null);		
		}
		
		if(miAchievement9 == 0 && miNoofEnemiesTouched >= 20 && miCurrentStage == 3)
		{
			DataHandlerScript.SetData("Achievement9",1);
			miAchievement9 = 1;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"spaceevasion1",null);
	
		}
	}
}
