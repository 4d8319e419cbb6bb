/*
 * A spinning exit hole that advances the stored stage on contact with the player, saves the score
 * state and restarts the game after a short delay. Start reads the stage and launches a repeating
 * 0.6-second full turn on a helper object. OnTriggerEnter queues a 0.2-second delay, then
 * LoadScene, on that same helper, and LoadScene destroys the helper before restarting.
 */
using UnityEngine;

public class RainbowHoleScript : MonoBehaviour {

	int _iCurrentStage;
	int _iNextStage;
	
	GameObject mactionObj;
	
	GameObject _goFireworkScreenFillPrefab;

	public GameObject _goPlayer;

	// Use this for initialization
	void Start ()
	{
		_iCurrentStage = DataHandlerScript.GetDataInt("CurrentStage");
		
		// Stages wrap, so 2 leads to 3 while 3 leads back to 0.
		if(_iCurrentStage == 3)
			_iNextStage = 0;
		else
			_iNextStage = _iCurrentStage + 1;
		
		mactionObj = new GameObject();
		
		CRotateTo rotateTo = mactionObj.AddComponent<CRotateTo>();
		rotateTo.actionWith(gameObject,new Vector3(0.0f,0.0f,360.0f),0.6f);

		CRepeat repeatAction = mactionObj.AddComponent<CRepeat>();
		repeatAction.actionWithAction(rotateTo,-1);
		
		repeatAction.runAction();
	}

	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name == "Player")
		{
			col.gameObject.GetComponent<PlayerScript>().SetSoundinPlayer(3);
			
			col.gameObject.rigidbody.isKinematic = true;
			DataHandlerScript.SetData("CurrentStage",_iNextStage);
			
			// Score values are read from _goPlayer, not from the colliding object.
			DataHandlerScript.SetData("StarMultiplierValue",_goPlayer.GetComponent<PlayerScript>().GetMultiplierValue());
			DataHandlerScript.SetData("CurrentScore",_goPlayer.GetComponent<PlayerScript>().GetCurrentScoreValue());
			
			CDelayTime delayAction = mactionObj.AddComponent<CDelayTime>();
			delayAction.actionWithDuration(0.2f);
			
			CCallFunc callAction = mactionObj.AddComponent<CCallFunc>();
			callAction.actionWithCallBack(this.LoadScene);
			
			CSequence sequenceAction = mactionObj.AddComponent<CSequence>();
			sequenceAction.actionWithActions(delayAction,callAction);
			
			sequenceAction.runAction();

		}
	}
	
	public void DestroyActionObj()
	{
		if(mactionObj !=null)
		{
			Destroy(mactionObj);
		}
	}
	
	void LoadScene()
	{
		// Destroying the helper stops both the rotation and the finished sequence before the
		// restart.
		Destroy(mactionObj);
		_goPlayer.GetComponent<PlayerScript>()._goGameMenu.GetComponent<GameMenuScript>().CloseScreenManager();
		_goPlayer.GetComponent<PlayerScript>()._goGameMenu.GetComponent<GameMenuScript>().OnRestartClick();
	}
}
