/*
 * Runs a collectable egg with a spinning circle sprite beside it. CreateCircle spawns the circle,
 * Update starts its spin once, and touching the Player breaks the egg. The break animation's
 * completion callback leads to AfterEggBreak, whose second sequence ends in DestroyEgg. Each
 * action sequence lives as components on a throwaway GameObject held in mActionSet1 or
 * mActionSet2, so destroying that object stops its actions.
 */
using System;
using UnityEngine;

public class MysteryEggScript : MonoBehaviour {

	public GameObject _goCirclePrefab;
	public GameObject _SpriteManagerCollectables;
	/// <summary>
	/// Holds the circle's rotate, fade and destroy sequence built in AfterEggBreak.
	/// </summary>
	GameObject mActionSet1;
	/// <summary>
	/// Holds the circle's repeating spin first, then the egg's stretch-and-fade sequence after the
	/// break.
	/// </summary>
	GameObject mActionSet2;
	public GameObject mgoCircleObject;
	/// <summary>
	/// Makes Update build the spin only once; it is cleared as soon as the holder object exists.
	/// </summary>
	bool mbInitialze;
	
	
	void Start () {
		mbInitialze = true;
	}
	
	void Update () 
	{
		if(mbInitialze)
		{
		  mActionSet2 = new GameObject();
			if(mActionSet2)
			{
				mbInitialze = false;
				CRotateTo lRotate = mActionSet2.AddComponent<CRotateTo>();            
				// Rotates the circle toward (0,0,360), then wraps the rotation in a repeat with a
				// count of -1. Both are owned by mActionSet2, so destroying that object ends the
				// spin.
				lRotate.actionWith(mgoCircleObject,new Vector3(0,0,360),2);
				CRepeat lRepeat = mActionSet2.AddComponent<CRepeat>();
				lRepeat.actionWithAction(lRotate,-1);
				lRepeat.runAction();
			}
		}
	
	}
	
	
	 void OnTriggerEnter(Collider col)
    {
		
		// Only an object named exactly Player breaks the egg.
		if(col.gameObject.name=="Player")
		{
			col.gameObject.GetComponent<PlayerScript>().SetSoundinPlayer(4);
			GameObject lgoPowerUpManager = GameObject.Find("PowerUpManager");			
			// Disabling the collider keeps a second contact from creating another power-up.
			gameObject.collider.enabled=false;
			
			lgoPowerUpManager.GetComponent<PowerUpScript>().CreatePowerUp(gameObject.transform.position);
			
			
			gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("EggBreakAnimation");
			// The callback is attached after the animation starts, and AfterEggBreak is the method
			// it points to.
			gameObject.GetComponent<SpriteData>().animationCompleteCallBack = AfterEggBreak;
			
		}
	
	}
	
	void AfterEggBreak()
	{
		// Destroying the old holder removes the repeating spin before the field is reused for the
		// egg's own sequence.
		UnityEngine.Object.Destroy(mActionSet2);
		mActionSet2 = new GameObject();
		if(mActionSet2)
		{
			CChangeColor lColor = mActionSet2.AddComponent<CChangeColor>();
		    lColor.actionWith(gameObject.GetComponent<SpriteData>()._Sprite,new Color(1,1,1,0),0.6f);
			CScaleTo lStechStart = mActionSet2.AddComponent<CScaleTo>();
			// The egg is stretched to (4,6) and faded to transparent white, passed to the sequence
			// in that order.
			lStechStart.actionWith(gameObject,new Vector2(4,6),1);
			CSequence lSequence = mActionSet2.AddComponent<CSequence>();
			
			lSequence.actionWithActions(lStechStart,lColor);
			lSequence.runAction();
		}
		
		mActionSet1 = new GameObject();
		if(mActionSet1)
		{
			
			CRotateTo lRotate = mActionSet1.AddComponent<CRotateTo>();            
			lRotate.actionWith(mgoCircleObject,new Vector3(0,0,360),1);
			
			CChangeColor lColor = mActionSet1.AddComponent<CChangeColor>();
		    lColor.actionWith(mgoCircleObject.GetComponent<SpriteData>()._Sprite,new Color(1,1,1,0),0.5f);
			
			CCallFunc lDelete = mActionSet1.AddComponent<CCallFunc>();
		    lDelete.actionWithCallBack(new CCallFunc.CallBack(DestroyEgg));
			
			CSequence lSequence = mActionSet1.AddComponent<CSequence>();
			
			// The circle rotates, then fades, and DestroyEgg is passed last, so teardown comes
			// after both.
			lSequence.actionWithActions(lRotate,lColor,lDelete);
			lSequence.runAction();
			
			
		}
		
	}
	
	void  DestroyEgg()
	{
		// The callback is cleared before the sprite is removed, so SpriteData no longer refers to
		// this method.
		gameObject.GetComponent<SpriteData>().animationCompleteCallBack = null;
		gameObject.GetComponent<SpriteData>().removeSprite();
		mgoCircleObject.GetComponent<SpriteData>().removeSprite();
		UnityEngine.Object.Destroy(mgoCircleObject);
		UnityEngine.Object.Destroy(gameObject);
		UnityEngine.Object.Destroy(mActionSet1);
		UnityEngine.Object.Destroy(mActionSet2);
	}
	
	/// <summary>
	/// Tears down the circle and both action holders but leaves the egg itself in place.
	/// </summary>
	public void  DestroyCircle()
	{
		mgoCircleObject.GetComponent<SpriteData>().removeSprite();
		UnityEngine.Object.Destroy(mgoCircleObject);
		UnityEngine.Object.Destroy(mActionSet2);
		UnityEngine.Object.Destroy(mActionSet1);
	}
	
	public void CreateCircle(GameObject obj)
	{
		// Swaps the x and y of the transform scale and divides by 5, so a localScale of (10,20)
		// gives setScale(4,2).
		gameObject.GetComponent<SpriteData>().setScale(new Vector2(transform.localScale.y/5,transform.localScale.x/5));
		// The circle starts 0.3 left of and 0.3 above the egg, and it is parented to obj rather
		// than to the egg.
		mgoCircleObject = Instantiate(_goCirclePrefab,new Vector3(gameObject.transform.position.x-0.3f,gameObject.transform.position.y+0.3f,gameObject.transform.position.z),Quaternion.identity)as GameObject;
		SpriteData lSpriteData  = mgoCircleObject.GetComponent<SpriteData>();
		lSpriteData._SpriteManager = _SpriteManagerCollectables.GetComponent<LinkedSpriteManager>();
		lSpriteData._SpriteAtlasDataHandler = _SpriteManagerCollectables.GetComponent<SpriteAtlasDataHandler>();
		mgoCircleObject.transform.parent = obj.transform;		
	}
	
	public void DestroyActionObj()
	{		
		// The fields are reset to null, so a second call finds nothing to destroy.
		if(mActionSet1 != null)
		{
			UnityEngine.Object.Destroy(mActionSet1);			
			mActionSet1 = null;
		}
		
		if(mActionSet2 != null)
		{
			UnityEngine.Object.Destroy(mActionSet2);			
			mActionSet2 = null;
		}
	}
	
}
