/*
 * A bomb pickup that spins a companion circle sprite. When the player touches it, it clears the
 * enemies of the linked pattern, removes both sprites and calls SuperBombOnPlayer on the
 * PowerUpManager. CreateCircle spawns the circle at this object's position, and the first Update
 * attaches a repeating two-second rotation of it to a helper object; the trigger tears everything
 * down.
 */
using UnityEngine;

public class SuperBombScript : MonoBehaviour {

	public GameObject _goCirclePrefab;
	public GameObject _SpriteManagerPowerUps;
	public GameObject _goPattern;

	GameObject mActionSet1;

	public GameObject mgoCircleObject;

	bool mbInitialze;

	// Use this for initialization
	void Start () {

		mbInitialze = true;
	}
	
	// Update is called once per frame
	void Update () {
		// The circle rotated is whatever CreateCircle stored before this first frame.
		if(mbInitialze)
		{
			mActionSet1 = new GameObject();

			if(mActionSet1)
			{
				mbInitialze = false;

				CRotateTo rotateTo = mActionSet1.AddComponent<CRotateTo>();
				rotateTo.actionWith(mgoCircleObject,new Vector3(0.0f,0.0f,360.0f),2.0f);

				CRepeat repeatAction = mActionSet1.AddComponent<CRepeat>();
				repeatAction.actionWithAction(rotateTo,-1);

				repeatAction.runAction();


			}
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name == "Player")
		{
			GameObject PowerUpManager = GameObject.Find("PowerUpManager");
			// Turned off before teardown so the player cannot trigger the pickup again before the
			// object is gone.
			collider.enabled = false;

			AfterPowerupCollide();

			PowerUpManager.GetComponent<PowerUpScript>().SuperBombOnPlayer();
		}
	}

	void AfterPowerupCollide()
	{
		// Enemies are deleted before DestroyCircle destroys this object and the helper running the
		// rotation.
		_goPattern.GetComponent<PatternScript>().DeleteEnemies();
		DestroyCircle();
	}

	public void DestroyCircle()
	{


		Destroy(mActionSet1);

		// Each sprite is released through SpriteData before its object is destroyed.
		mgoCircleObject.GetComponent<SpriteData>().removeSprite();

		Destroy(mgoCircleObject);

		gameObject.GetComponent<SpriteData>().removeSprite();
		Destroy(gameObject);
	}

	public void CreateCircle(GameObject obj)
	{
		gameObject.GetComponent<SpriteData>().setScale(new Vector2(transform.localScale.y,transform.localScale.x));

		mgoCircleObject = Instantiate(_goCirclePrefab,new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z),Quaternion.identity) as GameObject;

		SpriteData sdSpriteData = mgoCircleObject.GetComponent<SpriteData>();

		sdSpriteData._SpriteManager = _SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();

		sdSpriteData._SpriteAtlasDataHandler = _SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();

		mgoCircleObject.transform.parent = obj.transform;

	}

	public void DestroyActionObj()
	{
		if(mActionSet1 != null)
		{
			Destroy(mActionSet1);
			mActionSet1 = null;
		}
	}
}
