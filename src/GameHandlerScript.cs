/*
 * Keeps one screen instance alive at a time, picked from four prefabs. Each Load method first
 * destroys every instance that exists. It then clones the chosen prefab at the prefab's own
 * position and rotation. Finally it hands the clone's handler component a reference back to this
 * object, so that screen can ask for the next switch. Start caches the screen aspect ratio, which
 * sets the width of the menu, shop and option screens, and then opens the main menu.
 */
using UnityEngine;

public class GameHandlerScript : MonoBehaviour 
{

	/// <summary>
	/// Each prefab must carry its matching handler component (MainMenuHandlerScript,
	/// GamePlayHandlerScript, ShopHandlerScript or OptionSceneHandlerScript). Without it,
	/// GetComponent returns null and the back-reference assignment throws.
	/// </summary>
	public GameObject _goGamePlayPrefab;
	public GameObject _goMainMenuPrefab;
	public GameObject _goShopScenePrefab;
	public GameObject _goOptionScenePrefab;
	
	/// <summary>
	/// Live screen instances. A null field means that screen is not shown.
	/// </summary>
	GameObject mgoGamePlay;
	GameObject mgoMainMenu;
	GameObject mgoShopScene;
	GameObject mOptionScene;
	
	/// <summary>
	/// Read once in Start, so a resolution change after that does not affect the scaling.
	/// </summary>
	float width;
	float height;
	float ratio;
	// Use this for initialization
	void Start () 
	{
		width = Screen.width;
		height = Screen.height;
		// Float division. For example, 1920x1080 gives about 1.778, and 960x640 gives 1.5.
		ratio =  width/height;
		
		mgoGamePlay = null;
		mgoMainMenu = null;
		mgoShopScene = null;
		mOptionScene = null;


        LoadMainMenu();	
	}
	
	public void LoadMainMenu()
	{
		
		// Tears down all four screens, including an existing main menu, so calling this again
		// builds a fresh menu.
		if(mgoGamePlay != null)
		{
			Destroy(mgoGamePlay);
			mgoGamePlay = null;
		}
		if(mgoMainMenu != null)
		{
			Destroy(mgoMainMenu);
			// Nulling right after Destroy matters because Unity destroys at the end of the frame.
			// Without it, the == null check below would still see the old object and skip creating
			// the new menu.
			mgoMainMenu = null;
		}
		if(mgoShopScene != null)
		{
			Destroy(mgoShopScene);
			mgoShopScene = null;
		}
		if(mOptionScene != null)
		{
			Destroy(mOptionScene);
			mOptionScene = null;
		}		
		
		if(mgoMainMenu == null)
		{
			mgoMainMenu = Instantiate(_goMainMenuPrefab, _goMainMenuPrefab.transform.position , _goMainMenuPrefab.transform.rotation) as GameObject;
			// Widens on x only. At ratio 1.5 the scale is 1.1. At 1920x1080 it is 1.1 + 0.278/1.5,
			// about 1.285.
			mgoMainMenu.transform.localScale = new Vector3(1.1f+ (ratio-1.5f)/1.5f ,1,1);
			mgoMainMenu.GetComponent<MainMenuHandlerScript>()._goGameHandler = gameObject;
		}
		
	}
	
	public void LoadGamePlay()
	{
		
		if(mgoMainMenu != null)
		{
			Destroy(mgoMainMenu);
			mgoMainMenu = null;
		}
		
		if(mgoGamePlay != null)
		{
			Destroy(mgoGamePlay);
			mgoGamePlay = null;
		}
		
		if(mgoShopScene != null)
		{
			Destroy(mgoShopScene);
			mgoShopScene = null;
		}
		if(mOptionScene != null)
		{
			Destroy(mOptionScene);
			mOptionScene = null;
		}		
		
		if(mgoGamePlay == null)
		{
			mgoGamePlay = Instantiate(_goGamePlayPrefab, _goGamePlayPrefab.transform.position , _goGamePlayPrefab.transform.rotation) as GameObject;
			// Unlike the other three screens, gameplay keeps the prefab's own scale.
			mgoGamePlay.GetComponent<GamePlayHandlerScript>()._goGameHandler = gameObject;
		}
	}
	
	public void LoadShopScene()
	{
		
		if(mgoMainMenu != null)
		{
			Destroy(mgoMainMenu);
			mgoMainMenu = null;
		}
		
		if(mgoGamePlay != null)
		{
			Destroy(mgoGamePlay);
			mgoGamePlay = null;
		}
		
		if(mgoShopScene != null)
		{
			Destroy(mgoShopScene);
			mgoShopScene = null;
		}
		if(mOptionScene != null)
		{
			Destroy(mOptionScene);
			mOptionScene = null;
		}		
		
		if(mgoShopScene == null)
		{
			mgoShopScene = Instantiate(_goShopScenePrefab, _goShopScenePrefab.transform.position , _goShopScenePrefab.transform.rotation) as GameObject;
			mgoShopScene.transform.localScale = new Vector3(1.1f+ (ratio-1.5f)/1.5f ,1,1);
			mgoShopScene.GetComponent<ShopHandlerScript>()._goGameHandler = gameObject;
		}
	}
	
	public void LoadOptionScene()
	{
		
		if(mgoMainMenu != null)
		{
			Destroy(mgoMainMenu);
			mgoMainMenu = null;
		}
		
		if(mgoGamePlay != null)
		{
			Destroy(mgoGamePlay);
			mgoGamePlay = null;
		}
		
		if(mgoShopScene != null)
		{
			Destroy(mgoShopScene);
			mgoShopScene = null;
		}
		if(mOptionScene != null)
		{
			Destroy(mOptionScene);
			mOptionScene = null;
		}		
		
		if(mOptionScene == null)
		{
			mOptionScene = Instantiate(_goOptionScenePrefab, _goOptionScenePrefab.transform.position , _goOptionScenePrefab.transform.rotation) as GameObject;
			mOptionScene.transform.localScale = new Vector3(1.1f+ (ratio-1.5f)/1.5f ,1,1);
			mOptionScene.GetComponent<OptionSceneHandlerScript>()._goGameHandler = gameObject;
			
		}
	}
	// Update is called once per frame
	void Update () 
	{
	}
}
