/*
 * A collectible power-up that spins a companion circle sprite. When the player touches it, it
 * removes both sprites and triggers the rainbow blast on the PowerUpManager. CreateCircle spawns
 * the circle, and the first Update builds a repeating 360-degree rotation of it on a helper
 * object. OnTriggerEnter disables the collider, destroys everything through DestroyCircle, then
 * notifies the manager.
 */
using UnityEngine;

public class RainbowBlastScript : MonoBehaviour {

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
		// The rotation targets whatever mgoCircleObject holds at the first frame, so CreateCircle
		// has to run before then for the circle to spin.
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
			// Turning the collider off first stops further trigger hits while the destroyed
			// objects linger until the end of the frame.
			collider.enabled = false;

			AfterPowerupCollide();

			PowerUpManager.GetComponent<PowerUpScript>().RainbowBlastOnPlayer();
		}
	}

	void AfterPowerupCollide()
	{
		DestroyCircle();
	}

	public void DestroyCircle()
	{
		// The helper is destroyed here, but unlike DestroyActionObj the field keeps its reference.
		Destroy(mActionSet1);

		mgoCircleObject.GetComponent<SpriteData>().removeSprite();

		Destroy(mgoCircleObject);

		gameObject.GetComponent<SpriteData>().removeSprite();
		Destroy(gameObject);
	}

	public void CreateCircle(GameObject obj)
	{
		// The x and y of localScale are swapped, so a scale of (2, 1) is passed as (1, 2).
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
