/*
 * Fires a poison bullet 100 units along the aimed XY direction and removes both the bullet and any
 * enemy it hits.
 */
using System;
using UnityEngine;

public class PoisonBulletScript : MonoBehaviour {
	
	GameObject mActionObj;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void ShootBullet(Vector3 ToPos)
	{
       
		
		
		float lfXDiff = ToPos.x - gameObject.transform.position.x;
		float lfYDiff = ToPos.y - gameObject.transform.position.y;
		float lfDist = Mathf.Sqrt(Mathf.Pow(lfXDiff,2) + Mathf.Pow(lfYDiff,2));
		
		
		// Pushes the target 100 units out along the normalised XY direction, keeping the z of
		// ToPos. Aiming from (0,0) at (3,4) gives (60,80).
		ToPos.x = gameObject.transform.position.x + 100*lfXDiff/lfDist;
		ToPos.y = gameObject.transform.position.y + 100*lfYDiff/lfDist;
		
		float lfFlightDist = Vector3.Distance(ToPos, gameObject.transform.position);
        mActionObj = new GameObject();
        CMoveTo lMoveTo = mActionObj.AddComponent<CMoveTo>();
        // The last argument scales with flight length: 100/50 = 2.
        lMoveTo.actionWith(gameObject,ToPos,lfFlightDist/50);
        lMoveTo.runAction(); 
		
		
	}
	
	void OnTriggerEnter(Collider col)
    {
		
		// Any of these enemy names is hit, whatever its enemy type.
		if(col.gameObject.name=="EnemyNormal" ||col.gameObject.name=="EnemyMovingX" ||col.gameObject.name=="EnemyMovingY" ||col.gameObject.name=="EnemyMovingX_RL" ||col.gameObject.name=="EnemyMovingY_TD" || col.gameObject.name=="EnemyPowerful")
		{
			UnityEngine.Object.Destroy(mActionObj);
			gameObject.GetComponent<SpriteData>().removeSprite();
			Destroy(gameObject);
			// These lines still run, because Destroy on the bullet only takes effect at the end of
			// the frame.
			col.gameObject.collider.enabled = false;
			col.gameObject.GetComponent<ObstacleScript>().DestroyEnemyAnim();
		}
	}

}
