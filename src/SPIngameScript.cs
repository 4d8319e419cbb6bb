/*
 * A special power-up pickup that spins a companion circle sprite. When the player touches it, it
 * removes both sprites and fires one of four special moves on the PowerUpManager, chosen by
 * eSPType. CreateCircle spawns and parents the circle, and the first Update starts a repeating
 * two-second full rotation of it on a helper object. OnTriggerEnter disables the collider,
 * destroys everything through DestroyCircle and then dispatches.
 */
using UnityEngine;

public class SPIngameScript : MonoBehaviour {

	public SPType eSPType;
	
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
		// Building the rotation here rather than in Start means CreateCircle must have assigned
		// mgoCircleObject before the first frame.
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
			// Disabled before teardown so the pickup cannot fire again while its objects await
			// destruction.
			collider.enabled = false;
			
			AfterPowerupCollide();
			
			// Only the genie, mermaid, ninja and elf types call the manager; any other value only
			// destroys the pickup.
			if(eSPType == SPType.SP_GENIE)
			{
				PowerUpManager.GetComponent<PowerUpScript>().GenieKiraraSP();
			}else if(eSPType == SPType.SP_MERMAID)
			{
				PowerUpManager.GetComponent<PowerUpScript>().MermaidKiraraSP();
			}else if(eSPType == SPType.SP_NINJA)
			{
				PowerUpManager.GetComponent<PowerUpScript>().NinjaKiraraSP();
			}else if(eSPType == SPType.SP_ELF)
			{
				PowerUpManager.GetComponent<PowerUpScript>().ElfKiraraSP();
			}
		}
	}
	
	void AfterPowerupCollide()
	{
		DestroyCircle();
	}
	
	public void DestroyCircle()
	{
		Destroy(mActionSet1);
		
		mgoCircleObject.GetComponent<SpriteData>().removeSprite();
		
		Destroy(mgoCircleObject);
		
		gameObject.GetComponent<SpriteData>().removeSprite();
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Unlike DestroyCircle, this clears the field, so a repeated call does nothing.
	/// </summary>
	public void DestroyActionObj()
	{
		if(mActionSet1 != null)
		{
			Destroy(mActionSet1);
			mActionSet1 = null;
		}
	}
	
	public void CreateCircle(GameObject obj)
	{
		// Scale is passed with x and y swapped, so (2, 1) becomes (1, 2).
		gameObject.GetComponent<SpriteData>().setScale(new Vector2(transform.localScale.y,transform.localScale.x));
		
		mgoCircleObject = Instantiate(_goCirclePrefab,new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z),Quaternion.identity) as GameObject;
		
		SpriteData sdSpriteData = mgoCircleObject.GetComponent<SpriteData>();
		
		sdSpriteData._SpriteManager = _SpriteManagerPowerUps.GetComponent<LinkedSpriteManager>();
		
		sdSpriteData._SpriteAtlasDataHandler = _SpriteManagerPowerUps.GetComponent<SpriteAtlasDataHandler>();
		
		mgoCircleObject.transform.parent = obj.transform;
	}
}
