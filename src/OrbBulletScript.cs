/*
 * Flies an orb bullet in a straight line and turns an enemy it touches into a collectable.
 */
using System;
using UnityEngine;

public class OrbBulletScript : MonoBehaviour {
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
		
		
		// Normalises the XY direction and places the target 100 units away. Going from (0,0)
		// toward (3,4), the distance is 5, so the target becomes (60,80).
		ToPos.x = gameObject.transform.position.x + 100*lfXDiff/lfDist;
		ToPos.y = gameObject.transform.position.y + 100*lfYDiff/lfDist;
		
		// The last argument grows with the flight distance: a 100-unit flight passes 100/50 = 2.
		float lfFlightDist = Vector3.Distance(ToPos, gameObject.transform.position);
        mActionObj = new GameObject();
        CMoveTo lMoveTo = mActionObj.AddComponent<CMoveTo>();
        lMoveTo.actionWith(gameObject,ToPos,lfFlightDist/50);
        lMoveTo.runAction(); 
		
		
	}
	
	  void OnTriggerEnter(Collider col)
    {
		if(col.gameObject.name=="EnemyNormal" || col.gameObject.name=="EnemyMovingX" || col.gameObject.name=="EnemyMovingX_RL" || col.gameObject.name=="EnemyMovingY_TD" || col.gameObject.name=="EnemyMovingY" || col.gameObject.name=="EnemyPowerful")
		{
			// Enemies that are already collectable are skipped, so the bullet passes through them.
			if(col.gameObject.GetComponent<ObstacleScript>()._eEnemyType!=EnemyType.COLLECTABLE_ENEMY)
			{
				col.gameObject.GetComponent<SpriteData>().setScale(new Vector2(0.7f,0.7f));
				col.gameObject.GetComponent<ObstacleScript>()._eEnemyType = EnemyType.COLLECTABLE_ENEMY;
				col.gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("OrbAnim");
				// Destroying the holder stops the move before the bullet's sprite and object are
				// removed.
				UnityEngine.Object.Destroy(mActionObj);
				gameObject.GetComponent<SpriteData>().removeSprite();
				Destroy(gameObject);
			}
		}
	}
}
