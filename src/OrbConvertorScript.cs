/*
 * Runs a power-up pickup with a spinning circle. CreateCircle spawns the circle and Update starts
 * its spin once. When the Player touches the pickup, the circle and the pickup are removed, and
 * the PowerUpScript on the PowerUpManager object is told to run OrbConvertor.
 */
using System;
using UnityEngine;

public class OrbConvertorScript : MonoBehaviour {

	
	public GameObject _goCirclePrefab;
	public GameObject _SpriteManagerPowerUps;
	public GameObject _goPattern;
	GameObject mActionSet1;
	public GameObject mgoCircleObject;
	/// <summary>
	/// Makes Update build the spin only once; it is cleared as soon as the holder object exists.
	/// </summary>
	bool mbInitialze;

	
	// Use this for initialization
	void Start () 
	{
		
		mbInitialze = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mbInitialze)
		{
		  mActionSet1 = new GameObject();
			if(mActionSet1)
			{
				mbInitialze = false;
				CRotateTo lRotate = mActionSet1.AddComponent<CRotateTo>();            
				// Rotates the circle toward (0,0,360) inside a repeat with a count of -1, all
				// owned by mActionSet1.
				lRotate.actionWith(mgoCircleObject,new Vector3(0,0,360),2);
				CRepeat lRepeat = mActionSet1.AddComponent<CRepeat>();
				lRepeat.actionWithAction(lRotate,-1);
				lRepeat.runAction();
			}
		}
	
	}
	
	 void OnTriggerEnter(Collider col)
    {
		if(col.gameObject.name=="Player")
		{
			GameObject lgoPowerUpManager = GameObject.Find("PowerUpManager");			
			// Disabling the collider keeps a second contact from triggering the power-up again.
			gameObject.collider.enabled=false;
			// Unity defers Destroy until the end of the frame, so the OrbConvertor call after this
			// still runs.
			AfterPowerupCollide();
			
			lgoPowerUpManager.GetComponent<PowerUpScript>().OrbConvertor();
		}
	
	}
	
	void AfterPowerupCollide()
	{
		DestroyCircle();
	}
	
	public void  DestroyCircle()
	{
		// The holder is destroyed first, so the spin stops before its target circle is removed.
		UnityEngine.Object.Destroy(mActionSet1);
		mgoCircleObject.GetComponent<SpriteData>().removeSprite();
		UnityEngine.Object.Destroy(mgoCircleObject);
		
		gameObject.GetComponent<SpriteData>().removeSprite();
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public void CreateCircle(GameObject obj)
	{
		// Swaps the x and y of localScale without dividing them, so (2,3) becomes setScale(3,2).
		gameObject.GetComponent<SpriteData>().setScale(new Vector2(transform.localScale.y,transform.localScale.x));
		// The circle sits at the pickup's own position and is parented to obj.
		mgoCircleObject = Instantiate(_goCirclePrefab,new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z),Quaternion.identity)as GameObject;
		SpriteData lSpriteData  = mgoCircleObject.GetComponent<SpriteData>();
		lSpriteData._SpriteManager = _SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();
		lSpriteData._SpriteAtlasDataHandler = _SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();
		mgoCircleObject.transform.parent = obj.transform;		
	}
	public void DestroyActionObj()
	{		
		if(mActionSet1 != null)
		{
			UnityEngine.Object.Destroy(mActionSet1);			
			mActionSet1 = null;
		}
		
		
	}
}
