/*
 * Spawns the level ahead of the player as a chain of prefab patterns, and connects each pattern's
 * children to shared sprite managers and to the player. Start and Update both step through
 * _iPatternSequence to pick the next pattern number. Update calls CreatePattern whenever the
 * player has moved more than _fDistance along x since the last spawn. CreatePattern keeps
 * instances in a three-slot ring in mPattern and removes an older one through Delete, so that two
 * patterns are live once three have been made. Update also re-applies enemy animations in the live
 * patterns when the player mode changes, and DeleteEnemies and DestroyAllPattern act on those same
 * two slots.
 */
using UnityEngine;

/// <summary>
/// Needs a PlayerScript on _goPlayer. The three sprite-manager objects must carry
/// LinkedSpriteManager and SpriteAtlasDataHandler components, since CreatePattern reads them for
/// every matching child.
/// </summary>
public class PatternScript : MonoBehaviour {

	/// <summary>
	/// Indexed by pattern number minus one, so every value in a sequence must lie from 1 to the
	/// array length; for example pattern number 4 instantiates element 3.
	/// </summary>
	public GameObject[] _goarrPatternPrefab; 
	/// <summary>
	/// Each entry's _iPatternNo lists pattern numbers played in order; entry 0 is played first and
	/// also receives every random draw that falls past the end of this array.
	/// </summary>
	public PatternOrder[] _iPatternSequence = new PatternOrder[3];

	/// <summary>
	/// Collectables, power-ups and obstacles each have their own manager object; CreatePattern
	/// hands each child the LinkedSpriteManager and SpriteAtlasDataHandler of the manager that
	/// matches its kind.
	/// </summary>
	public GameObject _SpriteManagerCollectables;
	public GameObject _SpriteManagerPowerUps;
	public GameObject _SpriteManagerObstacles;
	/// <summary>
	/// Indexed by the stored CurrentStage value in Start, so both arrays need an element for every
	/// stage number that can be saved.
	/// </summary>
	public Material[] _SpriteManagerObstaclesMaterial;
	public TextAsset[] _SpriteManagerObstaclesText;
	public GameObject _goPlayer;
	public GameObject _goCirclePrefab;
	/// <summary>
	/// Spacing along x between spawns: a new pattern is placed this far ahead of the player, and
	/// the next spawn comes once the player has travelled more than this since the last one.
	/// </summary>
	public float _fDistance;
	public GameObject _goScreenEffect;

	/// <summary>
	/// Three-slot ring of pattern instances; miCurrentPattern is the newest slot, and the slot
	/// before it (wrapping from 0 to 2) holds the previous pattern.
	/// </summary>
	private GameObject[] mPattern;
	/// <summary>
	/// Index into _iPatternSequence of the sequence being played.
	/// </summary>
	private int miPatternSeqCount;
	/// <summary>
	/// Index of the next entry to read in that sequence's _iPatternNo.
	/// </summary>
	private int miPatternCount;
	/// <summary>
	/// Length of _iPatternSequence and length of the current sequence's _iPatternNo list, used to
	/// detect when each runs out.
	/// </summary>
	private int miCurrentSeqSize;
	private int miCurrentPatternNoSize;
	/// <summary>
	/// One-based pattern number last read from the sequence.
	/// </summary>
	private int miPatternNo;
	private int miCurrentPattern;//it keeps track of the current pattern.
	/// <summary>
	/// Total patterns made so far, incremented before each spawn; it gates when RainbowHole
	/// children are shown.
	/// </summary>
	private int miPatternsCreated;

	/// <summary>
	/// Player position at the last spawn; Update compares only its x.
	/// </summary>
	private Vector3 mVectPlayerPrevPos;
	/// <summary>
	/// Only x is ever written, so every pattern spawns at y 0 and z 0.
	/// </summary>
	private Vector3 mvectPatternPos = new Vector3(0f,0f,0); 
	private bool mbFirstTimeDelete;//at the begining i want to delete only the third pattern
	/// <summary>
	/// Makes the first pattern spawn half of _fDistance ahead instead of the full distance.
	/// </summary>
	private bool mbFirstTimeEnter;
	/// <summary>
	/// Player mode last acted on; Update compares it with the current mode each frame.
	/// </summary>
	private PlayerMode mePrevPlayerMode;

	/// <summary>
	/// Reads the first pattern number and spawns that pattern. It then sets mVectPlayerPrevPos half
	/// a distance behind the player, so the second spawn fires when the player reaches the first
	/// pattern. For example, with _fDistance 20 and the player at x 0, the first pattern sits at x
	/// 10 and the stored x is -10. Update spawns again once the player passes x 10.
	/// </summary>
	void Start () {

		miPatternsCreated=0;
		miCurrentSeqSize = _iPatternSequence.Length;
		// Sequence 0 must hold at least one entry, since its first element is read
		// unconditionally.
		miCurrentPatternNoSize = _iPatternSequence[0]._iPatternNo.Length;

		miPatternSeqCount = 0;
		miPatternCount = 0;
		// Reading the entry and then advancing the counter mirrors the step in Update, so both
		// paths share miPatternCount.
		miPatternNo = _iPatternSequence[miPatternSeqCount]._iPatternNo[miPatternCount];
		miPatternCount++;
		
		// When the list is used up, a new sequence is drawn. Random.Range with ints excludes the
		// upper bound, so the draw is 1 to 10. With three sequences, the draws 3 to 10 all fall
		// back to sequence 0, picking it eight times in ten.
		if(miPatternCount>=miCurrentPatternNoSize)
		{
			miPatternCount = 0;
			miPatternSeqCount = Random.Range(1,11);
			if(miPatternSeqCount>=miCurrentSeqSize)
			{
				miPatternSeqCount = 0;
			}
			miCurrentPatternNoSize = _iPatternSequence[miPatternSeqCount]._iPatternNo.Length;
		}


		mbFirstTimeDelete = true;
		mbFirstTimeEnter = true;
		mPattern = new GameObject[3];//there are three patterns gameobject that one player to check its point 
		//to add and delete accordingly and not too accupy the memory as well as runtime objects are expensive computation wise
		miCurrentPattern = -1;

		// Pattern numbers are one-based, hence the minus one; with miCurrentPattern at -1,
		// CreatePattern deletes nothing and fills slot 0.
		CreatePattern(miPatternNo-1);
		// Read after CreatePattern, which sets the field to NORMAL_MODE, so Update starts from the
		// player's real mode instead of treating it as a change.
		mePrevPlayerMode = _goPlayer.GetComponent<PlayerScript>().GetPlayerMode();
		mVectPlayerPrevPos.x = _goPlayer.transform.position.x - (_fDistance/2);

		// The stored stage picks the obstacle material and atlas text; the material goes to both
		// the MeshRenderer and the LinkedSpriteManager so they use the same one.
		int dataHandlerCurrentStage = DataHandlerScript.GetDataInt ("CurrentStage");
		_SpriteManagerObstacles.GetComponent<MeshRenderer> ().material = _SpriteManagerObstaclesMaterial
			[dataHandlerCurrentStage];
		_SpriteManagerObstacles.GetComponent<LinkedSpriteManager> ().material = _SpriteManagerObstaclesMaterial
			[dataHandlerCurrentStage];
		_SpriteManagerObstacles.GetComponent<SpriteAtlasDataHandler> ()._spriteAtlastextAsset = _SpriteManagerObstaclesText
			[dataHandlerCurrentStage];

	

	}

	
	/// <summary>
	/// Frees the older pattern and moves to the next ring slot. It then instantiates the prefab at
	/// index PatternPrefabNo ahead of the player, under this object, and links each direct child to
	/// its sprite manager and the player by name. Deletion trace: calls one and two free nothing.
	/// Call three frees slot 0 and clears mbFirstTimeDelete. Later calls free the slot just before
	/// the current one, wrapping from 0 to 2, so slot 1 is freed, then 2, then 0, and so on.
	/// </summary>
	void CreatePattern(int PatternPrefabNo)
	{
		miPatternsCreated++;
		if(miCurrentPattern==1&&mbFirstTimeDelete)
		{
			mbFirstTimeDelete = false;
			Delete(miCurrentPattern-1);
		}
		else if(!mbFirstTimeDelete)
		{
			if(miCurrentPattern==0)
			{
				Delete(2);
			}
			else
				Delete(miCurrentPattern-1);
		}
		// Advances the ring slot, wrapping from 2 to 0; the slot it lands on was freed by the same
		// call just above, or is still empty during the first three calls.
		miCurrentPattern++;
		if(miCurrentPattern==3)
		{
			miCurrentPattern =0;
		}

		Vector3 vectPlayertrans= _goPlayer.GetComponent<PlayerScript>().GetPlayerPosition(); 

		// Only the first spawn uses half a distance, matching the half-distance offset Start gives
		// mVectPlayerPrevPos.
		if(mbFirstTimeEnter)
		{
			mbFirstTimeEnter = false; 
			mvectPatternPos.x = vectPlayertrans.x + _fDistance/2;
		}
		else
			mvectPatternPos.x = vectPlayertrans.x + _fDistance;

		// Instantiated with the prefab's own rotation and parented under this object.
		mPattern[miCurrentPattern] = Instantiate(_goarrPatternPrefab[PatternPrefabNo], 
		                                         mvectPatternPos, _goarrPatternPrefab[PatternPrefabNo].transform.rotation) as GameObject;
		mPattern[miCurrentPattern].transform.parent = gameObject.transform;
		
		// Only direct children are visited, and matching is by exact GameObject name, so a renamed
		// or nested item gets no sprite manager or player assigned here.
		foreach (Transform patternItem in  mPattern[miCurrentPattern].transform)
		{
			// Collectables use the collectables manager, power-ups the power-ups manager, and
			// enemies the obstacles manager.
			if(patternItem.gameObject.name == "EnergyOrbSmall")
			{
				GameObject goEnergyOrbSmall  = patternItem.gameObject;
				SpriteData objspriteDataEnergyOrbSmall = goEnergyOrbSmall.GetComponent<SpriteData>();
				objspriteDataEnergyOrbSmall._SpriteManager = 
					_SpriteManagerCollectables.GetComponent<LinkedSpriteManager>();
				objspriteDataEnergyOrbSmall._SpriteAtlasDataHandler=
					_SpriteManagerCollectables.GetComponent<SpriteAtlasDataHandler>();
				goEnergyOrbSmall.GetComponent<CollectableScript>()._goPlayer = _goPlayer;
				
			}
			if(patternItem.gameObject.name == "EnergyOrbBig")
			{
				GameObject goEnergyOrbBig  = patternItem.gameObject;
				SpriteData objspriteDataEnergyOrbBig = goEnergyOrbBig.GetComponent<SpriteData>();
				objspriteDataEnergyOrbBig._SpriteManager = 
					_SpriteManagerCollectables.GetComponent<LinkedSpriteManager>();
				objspriteDataEnergyOrbBig._SpriteAtlasDataHandler=
					_SpriteManagerCollectables.GetComponent<SpriteAtlasDataHandler>();
				goEnergyOrbBig.GetComponent<CollectableScript>()._goPlayer = _goPlayer;
				
			}
			else if(patternItem.gameObject.name == "RainbowHole") 
			{
				GameObject goRainbowHole = patternItem.gameObject;
				SpriteData objspriteDatagoRainbowHole = goRainbowHole.GetComponent<SpriteData>();
				objspriteDatagoRainbowHole._SpriteManager = 
					_SpriteManagerCollectables.GetComponent<LinkedSpriteManager>();
				objspriteDatagoRainbowHole._SpriteAtlasDataHandler=
					_SpriteManagerCollectables.GetComponent<SpriteAtlasDataHandler>();
				goRainbowHole.GetComponent<RainbowHoleScript>()._goPlayer = _goPlayer; 

				// Random.Range(2,5) gives 2, 3 or 4, so the threshold is 22 to 24. A hole in the
				// 23rd pattern is shown one time in three, and from the 25th pattern on every hole
				// is shown; earlier holes are deactivated.
				if(miPatternsCreated>20+Random.Range(2,5))//to ensure that it doesnt appear that much at the begining because otherwise it will be the most
					//appearing power up although very rare its ok to call it a parctice.
				{
					goRainbowHole.SetActive(true);
				}
				else
					goRainbowHole.SetActive(false);

			}
			else if(patternItem.gameObject.name == "MysteryEgg")
			{
				GameObject goMysteryEgg = patternItem.gameObject;
				SpriteData objspriteDatagoMysteryEgg = goMysteryEgg.GetComponent<SpriteData>();
				objspriteDatagoMysteryEgg._SpriteManager = 
					_SpriteManagerCollectables.GetComponent<LinkedSpriteManager>();
				objspriteDatagoMysteryEgg._SpriteAtlasDataHandler=
					_SpriteManagerCollectables.GetComponent<SpriteAtlasDataHandler>();
				goMysteryEgg.GetComponent<MysteryEggScript>()._SpriteManagerCollectables = _SpriteManagerCollectables;
				goMysteryEgg.GetComponent<MysteryEggScript>()._goCirclePrefab = _goCirclePrefab;
				// The circle is created with this spawner object as argument, not the pattern
				// instance; Delete later calls DestroyCircle on it.
				goMysteryEgg.GetComponent<MysteryEggScript>().CreateCircle(this.gameObject); 

			}
			else if(patternItem.gameObject.name == "SuperBomb") 
			{
				GameObject goSuperBomb = patternItem.gameObject;
				SpriteData objspriteDatagoSuperBomb = goSuperBomb.GetComponent<SpriteData>();
				objspriteDatagoSuperBomb._SpriteManager = 
					_SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();
				objspriteDatagoSuperBomb._SpriteAtlasDataHandler=
					_SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();
				goSuperBomb.GetComponent<SuperBombScript>()._SpriteManagerPowerUps = _SpriteManagerPowerUps;
				goSuperBomb.GetComponent<SuperBombScript>()._goCirclePrefab = _goCirclePrefab;
				goSuperBomb.GetComponent<SuperBombScript>().CreateCircle(this.gameObject);
				// _goPattern is set to this spawner object, not to the pattern instance.
				goSuperBomb.GetComponent<SuperBombScript>()._goPattern = gameObject;

				
			}
			else if(patternItem.gameObject.name == "RainbowBlast") 
			{
				GameObject goRainbowBlast = patternItem.gameObject;
				SpriteData objspriteDatagoRainbowBlast = goRainbowBlast.GetComponent<SpriteData>();
				objspriteDatagoRainbowBlast._SpriteManager = 
					_SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();
				objspriteDatagoRainbowBlast._SpriteAtlasDataHandler=
					_SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();
				goRainbowBlast.GetComponent<RainbowBlastScript>()._SpriteManagerPowerUps = _SpriteManagerPowerUps;
				goRainbowBlast.GetComponent<RainbowBlastScript>()._goCirclePrefab = _goCirclePrefab;
				goRainbowBlast.GetComponent<RainbowBlastScript>().CreateCircle(this.gameObject); 
				goRainbowBlast.GetComponent<RainbowBlastScript>()._goPattern = this.gameObject; 
			}
			else if(patternItem.gameObject.name == "OrbConvertor") 
			{
				GameObject goOrbConvertor = patternItem.gameObject;
				SpriteData objspriteDatagoOrbConvertor = goOrbConvertor.GetComponent<SpriteData>();
				objspriteDatagoOrbConvertor._SpriteManager = 
					_SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();
				objspriteDatagoOrbConvertor._SpriteAtlasDataHandler=
					_SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();
				goOrbConvertor.GetComponent<OrbConvertorScript>()._SpriteManagerPowerUps = _SpriteManagerPowerUps;
				goOrbConvertor.GetComponent<OrbConvertorScript>()._goCirclePrefab = _goCirclePrefab;
				goOrbConvertor.GetComponent<OrbConvertorScript>().CreateCircle(this.gameObject); 
				goOrbConvertor.GetComponent<OrbConvertorScript>()._goPattern = this.gameObject; 
			}
			else if(patternItem.gameObject.name == "SPGenie") 
			{
				GameObject goSPGenie = patternItem.gameObject;
				SpriteData objspriteDatagoSPGenie = goSPGenie.GetComponent<SpriteData>();
				objspriteDatagoSPGenie._SpriteManager = 
					_SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();
				objspriteDatagoSPGenie._SpriteAtlasDataHandler=
					_SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();
				// The four SP variants share SPIngameScript and differ here only in the sprite
				// frame name they are given.
				objspriteDatagoSPGenie._SpriteFrameName="Invisible.png";
				goSPGenie.GetComponent<SPIngameScript>()._SpriteManagerPowerUps = _SpriteManagerPowerUps;
				goSPGenie.GetComponent<SPIngameScript>()._goCirclePrefab = _goCirclePrefab;
				goSPGenie.GetComponent<SPIngameScript>().CreateCircle(this.gameObject); 
				goSPGenie.GetComponent<SPIngameScript>()._goPattern = this.gameObject; 
				
			}
			else if(patternItem.gameObject.name == "SPNinja") 
			{
				GameObject goSPNinja = patternItem.gameObject;
				SpriteData objspriteDatagoSPNinja = goSPNinja.GetComponent<SpriteData>();
				objspriteDatagoSPNinja._SpriteManager = 
					_SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();
				objspriteDatagoSPNinja._SpriteAtlasDataHandler=
					_SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();
				objspriteDatagoSPNinja._SpriteFrameName="SHURIKEN_burst.png";
				goSPNinja.GetComponent<SPIngameScript>()._SpriteManagerPowerUps = _SpriteManagerPowerUps;
				goSPNinja.GetComponent<SPIngameScript>()._goCirclePrefab = _goCirclePrefab;
				goSPNinja.GetComponent<SPIngameScript>().CreateCircle(this.gameObject); 
				goSPNinja.GetComponent<SPIngameScript>()._goPattern = this.gameObject; 
				
			}
			else if(patternItem.gameObject.name == "SPMermaid") 
			{
				GameObject goSPMermaid = patternItem.gameObject;
				SpriteData objspriteDatagoSPMermaid = goSPMermaid.GetComponent<SpriteData>();
				objspriteDatagoSPMermaid._SpriteManager = 
					_SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();
				objspriteDatagoSPMermaid._SpriteAtlasDataHandler=
					_SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();
				objspriteDatagoSPMermaid._SpriteFrameName="Pearl_Bomb.png";
				goSPMermaid.GetComponent<SPIngameScript>()._SpriteManagerPowerUps = _SpriteManagerPowerUps;
				goSPMermaid.GetComponent<SPIngameScript>()._goCirclePrefab = _goCirclePrefab;
				goSPMermaid.GetComponent<SPIngameScript>().CreateCircle(this.gameObject); 
				goSPMermaid.GetComponent<SPIngameScript>()._goPattern = this.gameObject; 
				
			}
			else if(patternItem.gameObject.name == "SPElf") 
			{
				GameObject goSPElf = patternItem.gameObject;
				SpriteData objspriteDatagoSPElf = goSPElf.GetComponent<SpriteData>();
				objspriteDatagoSPElf._SpriteManager = 
					_SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();
				objspriteDatagoSPElf._SpriteAtlasDataHandler=
					_SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();
				objspriteDatagoSPElf._SpriteFrameName="Deadly_Poison.png";
				goSPElf.GetComponent<SPIngameScript>()._SpriteManagerPowerUps = _SpriteManagerPowerUps;
				goSPElf.GetComponent<SPIngameScript>()._goCirclePrefab = _goCirclePrefab;
				goSPElf.GetComponent<SPIngameScript>().CreateCircle(this.gameObject); 
				goSPElf.GetComponent<SPIngameScript>()._goPattern = this.gameObject; 
				
			}
			else if(patternItem.gameObject.name == "EnemyNormal")
			{
				// Every enemy variant is wired the same way: obstacles sprite manager, screen
				// effect and player.
				GameObject goObstacle = patternItem.gameObject;
				SpriteData objspriteDataObstacle = goObstacle.GetComponent<SpriteData>();
				objspriteDataObstacle._SpriteManager = 
					_SpriteManagerObstacles.GetComponent<LinkedSpriteManager>();
				objspriteDataObstacle._SpriteAtlasDataHandler=
					_SpriteManagerObstacles.GetComponent<SpriteAtlasDataHandler>();
				goObstacle.GetComponent<ObstacleScript>()._goScreenEffect = _goScreenEffect; 
				 goObstacle.GetComponent<ObstacleScript>()._goPlayer = _goPlayer; 
			}
			else if(patternItem.gameObject.name == "EnemyMovingX" || patternItem.gameObject.name == "EnemyMovingX_RL") // there is EnemyMovingX and EnemyMovingX_RL both have to be hanled same.
			{
				GameObject goObstacle = patternItem.gameObject;
				SpriteData objspriteDataObstacle = goObstacle.GetComponent<SpriteData>();
				objspriteDataObstacle._SpriteManager = 
					_SpriteManagerObstacles.GetComponent<LinkedSpriteManager>();
				objspriteDataObstacle._SpriteAtlasDataHandler=
					_SpriteManagerObstacles.GetComponent<SpriteAtlasDataHandler>();
				goObstacle.GetComponent<ObstacleScript>()._goScreenEffect = _goScreenEffect;
				goObstacle.GetComponent<ObstacleScript>()._goPlayer = _goPlayer; 
			}
			else if(patternItem.gameObject.name == "EnemyMovingY" || patternItem.gameObject.name == "EnemyMovingY_TD") // there is EnemyMovingY and EnemyMovingY_TD both have to be hanled same.
			{
				GameObject goObstacle = patternItem.gameObject;
				SpriteData objspriteDataObstacle = goObstacle.GetComponent<SpriteData>();
				objspriteDataObstacle._SpriteManager = 
					_SpriteManagerObstacles.GetComponent<LinkedSpriteManager>();
				objspriteDataObstacle._SpriteAtlasDataHandler=
					_SpriteManagerObstacles.GetComponent<SpriteAtlasDataHandler>();
				goObstacle.GetComponent<ObstacleScript>()._goScreenEffect = _goScreenEffect;
				goObstacle.GetComponent<ObstacleScript>()._goPlayer = _goPlayer; 
			}
			else if(patternItem.gameObject.name == "EnemyPowerful")
			{
				GameObject goObstacle = patternItem.gameObject;
				SpriteData objspriteDataObstacle = goObstacle.GetComponent<SpriteData>();
				objspriteDataObstacle._SpriteManager = 
					_SpriteManagerObstacles.GetComponent<LinkedSpriteManager>();
				objspriteDataObstacle._SpriteAtlasDataHandler=
					_SpriteManagerObstacles.GetComponent<SpriteAtlasDataHandler>();
				goObstacle.GetComponent<ObstacleScript>()._goScreenEffect = _goScreenEffect;
				goObstacle.GetComponent<ObstacleScript>()._goPlayer = _goPlayer; 
			}
		}

		// Forcing NORMAL_MODE makes Update see a change on the next frame if the player is in any
		// other mode, so the new pattern's enemies receive the matching animation; in normal mode
		// nothing is re-applied.
		mePrevPlayerMode = PlayerMode.NORMAL_MODE;

	}
	
	/// <summary>
	/// Tears down one ring slot: per-type cleanup on power-ups, then removeSprite and Destroy on
	/// every direct child, then the pattern root. Every child must carry SpriteData, or
	/// GetComponent returns null and the call throws. Unity defers Destroy to the end of the frame,
	/// so destroying children inside the transform loop does not disturb the iteration.
	/// </summary>
	void Delete (int iPatterNo)
	{
		foreach (Transform patternItem in  mPattern[iPatterNo].transform)
		{
			if(patternItem.gameObject.name == "MysteryEgg")
			{
				patternItem.gameObject.GetComponent<MysteryEggScript>().DestroyCircle();
			}
			else if(patternItem.gameObject.name == "RainbowHole")
			{
				// RainbowHole only has its action object removed, since CreatePattern creates no
				// circle for it.
				patternItem.gameObject.GetComponent<RainbowHoleScript>().DestroyActionObj();
			}
			else if(patternItem.gameObject.name == "SuperBomb")
			{
				patternItem.gameObject.GetComponent<SuperBombScript>().DestroyCircle();
			}
			else if(patternItem.gameObject.name == "RainbowBlast")
			{
				patternItem.gameObject.GetComponent<RainbowBlastScript>().DestroyCircle();
			}
			else if(patternItem.gameObject.name == "OrbConvertor")
			{
				patternItem.gameObject.GetComponent<OrbConvertorScript>().DestroyCircle();
			}
			else if(patternItem.gameObject.name == "SPGenie")
			{
				patternItem.gameObject.GetComponent<SPIngameScript>().DestroyCircle();
			}
			else if(patternItem.gameObject.name == "SPNinja")
			{
				patternItem.gameObject.GetComponent<SPIngameScript>().DestroyCircle();
			}
			else if(patternItem.gameObject.name == "SPMermaid")
			{
				patternItem.gameObject.GetComponent<SPIngameScript>().DestroyCircle();
			}
			else if(patternItem.gameObject.name == "SPElf")
			{
				patternItem.gameObject.GetComponent<SPIngameScript>().DestroyCircle();
			}

			patternItem.gameObject.GetComponent<SpriteData>().removeSprite();
			Destroy(patternItem.gameObject);
		}

		Destroy(mPattern[iPatterNo]);
	}
	/// <summary>
	/// Plays the destroy animation on every enemy in the newest slot and the one before it,
	/// stepping back with a wrap from 0 to 2. The enemies stay in the hierarchy; only
	/// DestroyEnemyAnim is called on them.
	/// </summary>
	public void DeleteEnemies()
	{
		int iPatterNo = miCurrentPattern;
		for(int i=0;i<2;i++)
		{
			foreach (Transform patternItem in  mPattern[iPatterNo].transform)
			{
				if(patternItem.gameObject.name == "EnemyNormal" || patternItem.gameObject.name == "EnemyMovingX" 
				   ||  patternItem.gameObject.name == "EnemyMovingY" || patternItem.gameObject.name == "EnemyMovingX_RL"
				   || patternItem.gameObject.name == "EnemyMovingY_TD" || patternItem.gameObject.name == "EnemyPowerful")
				{
					patternItem.gameObject.GetComponent<ObstacleScript>().DestroyEnemyAnim();
				}
			}	
			
			iPatterNo--;
			if(iPatterNo<0)
			{
				iPatterNo =2;
			}
		}
	}

	/// <summary>
	/// Fully clears the newest slot and the one before it, skipping slots that are null. It also
	/// calls DestroyActionObj on power-ups, which Delete does not do. The ring index and flags are
	/// not reset.
	/// </summary>
	public void DestroyAllPattern()
	{
		int iPatterNo = miCurrentPattern;
		for(int i=0;i<2;i++)
		{
			if(mPattern[iPatterNo]!=null)
			{
				foreach (Transform patternItem in  mPattern[iPatterNo].transform)
				{
					if(patternItem.gameObject.name == "MysteryEgg")
					{
						patternItem.gameObject.GetComponent<MysteryEggScript>().DestroyCircle();
						patternItem.gameObject.GetComponent<MysteryEggScript>().DestroyActionObj();
					}
					else if(patternItem.gameObject.name == "RainbowHole")
					{
						patternItem.gameObject.GetComponent<RainbowHoleScript>().DestroyActionObj();
					}
					else if(patternItem.gameObject.name == "SuperBomb")
					{
						patternItem.gameObject.GetComponent<SuperBombScript>().DestroyCircle();
						patternItem.gameObject.GetComponent<SuperBombScript>().DestroyActionObj();
					}
					else if(patternItem.gameObject.name == "RainbowBlast")
					{
						patternItem.gameObject.GetComponent<RainbowBlastScript>().DestroyCircle();
						patternItem.gameObject.GetComponent<RainbowBlastScript>().DestroyActionObj();
					}
					else if(patternItem.gameObject.name == "OrbConvertor")
					{
						patternItem.gameObject.GetComponent<OrbConvertorScript>().DestroyCircle();
						patternItem.gameObject.GetComponent<OrbConvertorScript>().DestroyActionObj();
					}
					else if(patternItem.gameObject.name == "SPGenie" || patternItem.gameObject.name == "SPNinja" || 
					        patternItem.gameObject.name == "SPMermaid" || patternItem.gameObject.name == "SPElf")
					{
						patternItem.gameObject.GetComponent<SPIngameScript>().DestroyCircle();
						patternItem.gameObject.GetComponent<SPIngameScript>().DestroyActionObj();
					}
					patternItem.gameObject.GetComponent<SpriteData>().removeSprite();
					Destroy(patternItem.gameObject);
				}
				
				Destroy(mPattern[iPatterNo]);
			}
			
			iPatterNo--;
			if(iPatterNo<0)
			{
				iPatterNo =2;
			}
		}
	}
	/// <summary>
	/// Returns the ring array itself, so callers see later spawns, and any write they make affects
	/// this spawner.
	/// </summary>
	public GameObject[] GetPattern()
	{
		return mPattern;
	}
	/// <summary>
	/// Index, from 0 to 2, of the newest slot in the array returned by GetPattern.
	/// </summary>
	public int GetCurrentPatternNo()
	{
		return miCurrentPattern;
	}
	/// <summary>
	/// First re-applies enemy animations when the player mode has changed, then spawns the next
	/// pattern once the player is more than _fDistance along x past the last spawn point.
	/// </summary>
	void Update()
	{
		if(mePrevPlayerMode!=_goPlayer.GetComponent<PlayerScript>().GetPlayerMode())
		{
			mePrevPlayerMode = _goPlayer.GetComponent<PlayerScript>().GetPlayerMode();
			int iPatterNo = miCurrentPattern;
			for(int i=0;i<2;i++)
			{
				if(mPattern[iPatterNo]!=null)
				{
					foreach (Transform patternItem in  mPattern[iPatterNo].transform)
					{
						if(patternItem.gameObject.name == "EnemyNormal" || patternItem.gameObject.name == "EnemyMovingX" 
						   ||  patternItem.gameObject.name == "EnemyMovingY" || patternItem.gameObject.name == "EnemyMovingX_RL"
						   || patternItem.gameObject.name == "EnemyMovingY_TD" || patternItem.gameObject.name == "EnemyPowerful")
						{
							GameObject goObstacle = patternItem.gameObject;

							// Any shield mode puts enemies on alert; NORMAL_MODE returns them to
							// standby only while their collider is enabled; other modes leave them
							// unchanged.
							if(mePrevPlayerMode == PlayerMode.SHIELD_MODE_SUPER_KIRARA ||
							   mePrevPlayerMode == PlayerMode.SHIELD_MODE_GENIE_KIRARA ||
							   mePrevPlayerMode == PlayerMode.SHIELD_MODE_MERMAID_KIRARA ||
							   mePrevPlayerMode == PlayerMode.SHIELD_MODE_NINJA_KIRARA ||
							   mePrevPlayerMode == PlayerMode.SHIELD_MODE_ELF_KIRARA)
							{
								goObstacle.GetComponent<ObstacleScript>().SetAlertAnim();	
							}
							else if(mePrevPlayerMode == PlayerMode.NORMAL_MODE)
							{
								if(goObstacle.collider.enabled)
								{
									goObstacle.GetComponent<ObstacleScript>().SetStandByAnim();	
								}
							}
						}
					}	
				}
			
				// Until the third spawn clears mbFirstTimeDelete, the loop breaks after the newest
				// slot, so with two patterns out only the newer one is updated. Afterwards the
				// step is based on miCurrentPattern, not iPatterNo, which gives the slot before
				// the newest for the second pass; the value computed after that pass is unused.
				if(!mbFirstTimeDelete)
				{
					if(miCurrentPattern!=0)
					{
						iPatterNo--;
					}
					else
					{
						iPatterNo = 2;
					}
				}
				else
				{
					break;
				}
			
			}
		
		}
		// Worked trace with _fDistance 20: if the last spawn recorded x 10, the next spawn fires
		// once the player passes x 30 and places the pattern near x 50.
		if(_goPlayer.transform.position.x - mVectPlayerPrevPos.x > _fDistance)
		{

			// Same read-then-advance step as in Start; when the current sequence runs out, a new
			// one is drawn from 1 to 10, with out-of-range draws falling back to sequence 0.
			miPatternNo = _iPatternSequence[miPatternSeqCount]._iPatternNo[miPatternCount];
			miPatternCount++;

			if(miPatternCount>=miCurrentPatternNoSize)
			{
				miPatternCount = 0;
				miPatternSeqCount = Random.Range(1,11);
				if(miPatternSeqCount>=miCurrentSeqSize)
				{
					miPatternSeqCount = 0;
				}
					miCurrentPatternNoSize = _iPatternSequence[miPatternSeqCount]._iPatternNo.Length;
			}
			// Stored before spawning, so the distance for the next spawn counts from the player's
			// position at this one.
			mVectPlayerPrevPos = _goPlayer.transform.position;
			CreatePattern(miPatternNo-1);
		}


	}
	
	
}
