/*
 * Throws a pearl bomb that moves and spins toward a target, then removes itself on arrival or on
 * hitting an enemy.
 */
using System;
using UnityEngine;

public class PearlBombScript : MonoBehaviour {
	GameObject mActionObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void ShootBullet(Vector3 ToPos)
	{
		  mActionObj = new GameObject();
        
		CMoveTo lMoveTo = mActionObj.AddComponent<CMoveTo>();
		lMoveTo.actionWith(gameObject,ToPos,0.5f);
		
		CRotateTo lRotate = mActionObj.AddComponent<CRotateTo>();            
		lRotate.actionWith(gameObject,new Vector3(0,0,360),0.5f);
		
		CSpawnAction lSpawnMoveRotate = mActionObj.AddComponent<CSpawnAction>();
		// Move and rotate are grouped in a spawn action, and DestroyObj is queued after that
		// action in the sequence.
		lSpawnMoveRotate.actionWithActions(lMoveTo,lRotate);
		
		CCallFunc lDestroy = mActionObj.AddComponent<CCallFunc>();
		lDestroy.actionWithCallBack(new CCallFunc.CallBack(DestroyObj));
		
		CSequence lSequence = mActionObj.AddComponent<CSequence>();
		lSequence.actionWithActions(lSpawnMoveRotate,lDestroy);
		
		lSequence.runAction(); 
	}
	
	public void DestroyObj()
	{
		 // Each part is checked before it is destroyed, because either one may already be gone by
		 // the time the callback runs.
		 if(mActionObj)
		 {
		  UnityEngine.Object.Destroy(mActionObj);
		 } 
		 
		 if(gameObject)
		 {
			 gameObject.GetComponent<SpriteData>().removeSprite();
			 UnityEngine.Object.Destroy(gameObject);
		 }
	}
	
	 void OnTriggerEnter(Collider col)
    {
		
		if(col.gameObject.name=="EnemyNormal" ||col.gameObject.name=="EnemyMovingX" ||col.gameObject.name=="EnemyMovingY" ||col.gameObject.name=="EnemyMovingX_RL" ||col.gameObject.name=="EnemyMovingY_TD" || col.gameObject.name=="EnemyPowerful")
		{
			// Starts the enemy's destroy animation.
			col.gameObject.GetComponent<ObstacleScript>().DestroyEnemyAnim();
			// The enemy's collider is disabled so it takes no further hits.
			col.enabled = false;
			UnityEngine.Object.Destroy(mActionObj);
			gameObject.GetComponent<SpriteData>().removeSprite();
			Destroy(gameObject);
		}
	}
}
