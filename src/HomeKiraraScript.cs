/*
 * Animates the home-screen character and starts the scenes it leads to. Start grows it from zero
 * to 0.8 scale over one second and then hands off to StartBobLoop, which moves it up and back in a
 * repeating loop. SetTransition moves it to (-15, 15) and starts the rotor animation; one second
 * later playGame resets the saved run values and loads gameplay. Every chain of actions is kept as
 * components on the single holder mActionObj. Each step destroys that holder and builds a new one,
 * so only the latest chain keeps running.
 */
using UnityEngine;

public class HomeKiraraScript : MonoBehaviour {


	/// <summary>
	/// Holds the components of the action chain that is running now; destroying it stops that
	/// chain.
	/// </summary>
	GameObject mActionObj;

	public GameObject _goTransitionRotor;
	public GameObject _goScreenManager;
	public GameObject _goGameHandler;
	// Use this for initialization

	void Start () {

		// A Music setting of 0 stops the camera's audio; any other value leaves it playing.
		if(DataHandlerScript.GetDataInt("Music") == 0)
		{ 
			Camera.mainCamera.GetComponent<AudioSource>().Stop();
		}		
		_goTransitionRotor.GetComponent<MeshRenderer>().enabled = false;
		// Zero x and y scale hides the character until the scale action grows it.
		gameObject.transform.localScale = new Vector3(0.0f,0.0f,1.0f);
		gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("HomeKiraraAnim");
	
		if(mActionObj != null)
		{
			Destroy(mActionObj);
			mActionObj = null;
		}

		mActionObj = new GameObject();
		CScaleTo _objCScaleTo = mActionObj.AddComponent<CScaleTo>();
		_objCScaleTo.actionWith(gameObject,new Vector3(0.8f,0.8f,1.0f),1.0f);
		
		CCallFunc _objCCallFunc = mActionObj.AddComponent<CCallFunc>();
		_objCCallFunc.actionWithCallBack(StartBobLoop);
		
		CSequence _objCSequence = mActionObj.AddComponent<CSequence>();
		// Scales for one second, then calls StartBobLoop, which replaces this holder.
		_objCSequence.actionWithActions(_objCScaleTo,_objCCallFunc);
		_objCSequence.runAction();


		// Hands this object to the MainMenuScript on the first GUI item so the menu can reach it.
		_goScreenManager.GetComponent<ScreenManager>()._GUIItmManagerArr[0].GetComponent<MainMenuScript>()._goHomeKirara = gameObject;

	}
	public void StartBobLoop()
	{
		Destroy(mActionObj);
		
		mActionObj = new GameObject();
		
		
		// The position is read once, so every loop moves between the same two points: 0.2 left and
		// 0.8 up over 2 seconds, then back over 2 seconds.
		Vector3 pos = gameObject.transform.position;
		
		CMoveTo _objCMoveTo = mActionObj.AddComponent<CMoveTo>();
		_objCMoveTo.actionWith(gameObject,new Vector3(pos.x - 0.2f,pos.y + 0.8f,pos.z),2.0f);
		
		CMoveTo _objCMoveToOrgPos = mActionObj.AddComponent<CMoveTo>();
		_objCMoveToOrgPos.actionWith(gameObject,new Vector3(pos.x,pos.y,pos.z),2.0f);
		
		CSequence _objCSequence = mActionObj.AddComponent<CSequence>();
		_objCSequence.actionWithActions(_objCMoveTo,_objCMoveToOrgPos);
		
		CRepeat _objRepeat = mActionObj.AddComponent<CRepeat>();
		// The sequence is wrapped in CRepeat with a count of -1.
		_objRepeat.actionWithAction(_objCSequence,-1);
		_objRepeat.runAction();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Replaces the bob loop with a one-second move to (-15, 15, 1), then calls RotorTransition.
	/// </summary>
	public void SetTransition()
	{
		Destroy(mActionObj);
		mActionObj = new GameObject();

		CMoveTo _objCMoveTo = mActionObj.AddComponent<CMoveTo>();
		_objCMoveTo.actionWith(gameObject,new Vector3(-15.0f,15.0f,1.0f),1.0f);

		CCallFunc _objCCallFunc = mActionObj.AddComponent<CCallFunc>();
		_objCCallFunc.actionWithCallBack(RotorTransition);

		CSequence _objCSequence = mActionObj.AddComponent<CSequence>();
		_objCSequence.actionWithActions(_objCMoveTo,_objCCallFunc);
		_objCSequence.runAction();
		

	}

	void RotorTransition()
	{
		_goTransitionRotor.GetComponent<SpriteData>().runAnimationWithAnimationName("Transition");
		Destroy(mActionObj);
		mActionObj = new GameObject();
		
		// Waits one second after the rotor animation starts, then calls playGame.
		CDelayTime _objCDelayTime = mActionObj.AddComponent<CDelayTime>();
		_objCDelayTime.actionWithDuration(1.0f);

		CCallFunc _objCCallFunc = mActionObj.AddComponent<CCallFunc>();
		_objCCallFunc.actionWithCallBack(playGame);

		CSequence _objCSequence = mActionObj.AddComponent<CSequence>();
		_objCSequence.actionWithActions(_objCDelayTime,_objCCallFunc);
		_objCSequence.runAction();




	}

	void playGame()
	{
		Destroy(mActionObj);
		// These reset values are the keys PlayerScript.Start reads, so each new run begins at
		// stage 0 with multiplier 1 and score 0.
		DataHandlerScript.SetData("CurrentStage",0);
		DataHandlerScript.SetData("StarMultiplierValue",1);
		DataHandlerScript.SetData("CurrentScore",0);
		// Reaches the game handler through the parent, which must carry a MainMenuHandlerScript.
		gameObject.transform.parent.gameObject.GetComponent<MainMenuHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadGamePlay();


	}
	
	public void LoadShop()
	{
		// Destroys the running chain before the scene change is requested.
		Destroy(mActionObj);
		gameObject.transform.parent.gameObject.GetComponent<MainMenuHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadShopScene();
	}

	public void LoadOption()
	{
		Destroy(mActionObj);
		gameObject.transform.parent.gameObject.GetComponent<MainMenuHandlerScript>()._goGameHandler.GetComponent<GameHandlerScript>().LoadOptionScene();
	}


}
