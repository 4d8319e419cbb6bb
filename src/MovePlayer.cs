/*
 * Drives a physics-launched flyer by applying forces to this object's rigidbody every frame,
 * steered by mouse press and release and by the player's energy read from PlayerScript. Update
 * launches once, then adds growing upward force while the button is held and decays both forces
 * otherwise. When energy is at or below 0.1, Update switches to "Loosing" animations and slides
 * _goBimbo to x = -8 once. When energy recovers, it slides _goBimbo to x = -11. BimboAnimation
 * keeps one temporary action holder at a time and destroys the previous one before building the
 * next.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour {
	
	public GameObject _goPlayer;
	public GameObject _goBimbo;
	
	/// <summary>
	/// Holder for the current move and callback actions. At most one exists: BimboAnimation
	/// replaces it, and DestroyActionObj or AfterBimboAnimation clears it.
	/// </summary>
	GameObject mActionBimbo;
	
	bool mbTouch;
	bool mbIncrementX;
	bool mbLoopAnimation;
	bool mbLaunched;
	/// <summary>
	/// True while the loosing state is shown, so the -8 and -11 slides fire only when the state
	/// changes, not on every frame.
	/// </summary>
	bool mbLoosing;
	
	float mfYforce;
	float mfXforce;
	
	public float _fForceFactor;
	
	Vector3 mvGravityVector;
	
	int miAchievement4;
	int miAchievement5;
	int miBimboCount;
	
	// Use this for initialization
	void Start () {
		
		miAchievement4 = DataHandlerScript.GetDataInt("Achievement4");
		miAchievement5 = DataHandlerScript.GetDataInt("Achievement5");
		miBimboCount = 0;
		mbLaunched = false;
		mbLoosing = false;
		
		_goBimbo.GetComponent<SpriteData>().runAnimationWithAnimationName("BimboAnimation");
		foreach ( Transform child in _goBimbo.transform)
		{
	            child.gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("EyeAnimation");
		}
	}
	
	/// <summary>
	/// Makes both bodies dynamic and gives one initial push. The forces are scaled by
	/// Time.deltaTime, so the push size depends on the current frame time.
	/// </summary>
	public void SetPlayerLaunch() {
		_goPlayer.rigidbody.isKinematic = false;
		gameObject.rigidbody.isKinematic = false;
        mfYforce = 40 *_fForceFactor;
        mfXforce = 80 *_fForceFactor;
        mbTouch = false;
		transform.rigidbody.AddForce(Vector3.right*mfXforce*Time.deltaTime);
		transform.rigidbody.AddForce(transform.up*mfYforce*Time.deltaTime);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (_goPlayer.GetComponent<PlayerScript>()._bPause)
			return;
		
		// The first unpaused frame gives the same launch push as SetPlayerLaunch. It also zeroes
		// the gravity vector, which the later writes rely on because they set only y.
		if (!mbLaunched)
        {
			mbLaunched = true;
            mbTouch = false;
            mfYforce = 40 *_fForceFactor;
            mfXforce = 80 *_fForceFactor;
			mvGravityVector = new Vector3(0, 0, 0);
			mbLoopAnimation = false;
			transform.rigidbody.AddForce(Vector3.right*mfXforce*Time.deltaTime);
			transform.rigidbody.AddForce(transform.up*mfYforce*Time.deltaTime);
        }
		
		float fEnergy = _goPlayer.GetComponent<PlayerScript>().GetPlayerEnergy();
		
		// With no energy, input is ignored. A hold still in progress is ended once, because
		// mbTouch is set to false here.
		if (fEnergy <= 0 )
        {
			if (mbTouch)
            {
				mbLoopAnimation = false;
				_goPlayer.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerFlyingLoosingAnim");
				if (!mbLoosing) {
					mbLoosing = true;
					BimboAnimation(new Vector3(-8, 0, 0));
				}
				mbTouch = false;
		        mfYforce = -2 *_fForceFactor;
				// Angles between 90 and 270 degrees mean the body is tilted past vertical. In that
				// case forward force stops and a downward push is used instead.
				if (transform.eulerAngles.z > 90 && transform.eulerAngles.z < 270)
				{
					mfXforce = 0;
					mfYforce = -10 *_fForceFactor;
				}
				else {
					mfXforce = 40 *_fForceFactor;
				}
				mvGravityVector.y = -1;
	            Physics.gravity = mvGravityVector;
			}
        }
		else {
			if( Input.GetMouseButtonDown(0) )
	        {
				mbLoopAnimation = false;
				if (fEnergy <= 0.1f) {
					_goPlayer.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerTapLoosingAnim");
					if (!mbLoosing) {
						mbLoosing = true;
						BimboAnimation(new Vector3(-8, 0, 0));
					}
				}
				else {
					_goPlayer.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerTapAnimation");
					if (mbLoosing) {
						mbLoosing = false;
						BimboAnimation(new Vector3(-11, 0, 0));
					}
				}
				mbTouch = true;
		        // Lift grows and forward thrust shrinks with height. For example, at y = 5 with a
		        // factor of 1, lift is 30 and thrust is 25.
		        mfYforce = (25 + transform.position.y)*_fForceFactor;
		        mfXforce = (30 - transform.position.y)*_fForceFactor;
				// Gravity is positive while the button is held. It becomes -6 on release and -1
				// once energy is gone.
				mvGravityVector.y = 8;
	            Physics.gravity = mvGravityVector;
			}
			if( Input.GetMouseButtonUp(0) )
	        {
				mbLoopAnimation = false;
				if (fEnergy <= 0.1f) {
					_goPlayer.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerTapReleaseLoosingAnim");
					if (!mbLoosing) {
						mbLoosing = true;
						BimboAnimation(new Vector3(-8, 0, 0));
					}
				}
				else {
					_goPlayer.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerTapReleaseAnim");
					if (mbLoosing) {
						mbLoosing = false;
						BimboAnimation(new Vector3(-11, 0, 0));
					}
				}
				mbTouch = false;
		        mfYforce = 0 *_fForceFactor;
				if (transform.eulerAngles.z > 90 && transform.eulerAngles.z < 270)
				{
					mfXforce = 0;
					mfYforce = -10 *_fForceFactor;
				}
				else {
					mfXforce = 40 *_fForceFactor;
				}
				mvGravityVector.y = -6;
	            Physics.gravity = mvGravityVector;
			}
		}
        if (mbTouch)
        {
			// mbLoopAnimation stops the loop animation from restarting every frame; the next press
			// or release clears it.
			if(_goPlayer.transform.eulerAngles.z > 60 && _goPlayer.transform.eulerAngles.z < 260 && !mbLoopAnimation)
			{
				if (fEnergy <= 0.1f) {
					_goPlayer.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerLoopLoosingAnim");
					if (!mbLoosing) {
						mbLoosing = true;
						BimboAnimation(new Vector3(-8, 0, 0));
					}
				}
				else {
					_goPlayer.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerLoopAnimation");
					if (mbLoosing) {
						mbLoosing = false;
						BimboAnimation(new Vector3(-11, 0, 0));
					}
				}
				mbLoopAnimation = true;
			}
            // Each held frame adds 0.1 times the factor to lift. It adds 1 times the factor more
            // when tilted between 70 and 270 degrees.
            mfYforce += 0.2f*_fForceFactor/2;
			if (transform.eulerAngles.z > 70 && transform.eulerAngles.z < 270)
			{
				mfYforce += 1.5f*_fForceFactor/1.5f;
			}
			if (mfYforce >80*_fForceFactor)
			{
				mfYforce = 80*_fForceFactor;
			}
			transform.rigidbody.AddForce(Vector3.right*mfXforce*Time.deltaTime);
			transform.rigidbody.AddForce(transform.up*mfYforce*Time.deltaTime);
        }
        else
        {
            // After release, lift drops by the factor each frame with no floor, so it turns
            // negative. Thrust drops by half the factor each frame and stops at zero.
            mfYforce -= 1.5f*_fForceFactor/1.5f;
			mfXforce -= 1.5f*_fForceFactor/2;
			if (mfXforce < 0)
				mfXforce = 0;
			transform.rigidbody.AddForce(new Vector3(mfXforce*Time.deltaTime, mfYforce*Time.deltaTime, 0));
        }
	}
	
	public void DestroyActionObj()
	{
		if (mActionBimbo != null)
		{
			Destroy (mActionBimbo);
			mActionBimbo = null;
		}
	}
	
	public void BimboAnimation(Vector3 Pos)
	{
		// Only calls with x = -7 count toward achievements. The third such call unlocks
		// Achievement4 and the sixth unlocks Achievement5, each saved and reported only once
		// because the cached flags gate them.
		if (Pos.x == -7)
		{
			miBimboCount ++;
			if(miAchievement4 == 0 && miBimboCount == 3)
			{
				miAchievement4 = 1;
				DataHandlerScript.SetData ("Achievement4", 1);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "nicebimbo1", null);
			}
			if (miAchievement5 == 0 && miBimboCount == 6)
			{
				miAchievement5 = 1;
				DataHandlerScript.SetData ("Achievement5", 1);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "youlikebimbo1", null);
			}
		}

        if (mActionBimbo)
        {
            Destroy(mActionBimbo);
            mActionBimbo = null;
        }
		mActionBimbo = new GameObject(); 
		// Targets left of -3, such as the -8 and -11 slides, only move. Any other target also
		// calls AfterBimboAnimation once the 0.4 second move ends.
		if (Pos.x < -3)
		{
	        CMoveTo cMoveToAction = mActionBimbo.AddComponent<CMoveTo> ();
			cMoveToAction.actionWith (_goBimbo, new Vector2 (Pos.x, Pos.y), 0.4f);
			cMoveToAction.runAction ();
		}
		else 
		{
			CMoveTo cMoveToAction = mActionBimbo.AddComponent<CMoveTo>();
			cMoveToAction.actionWith(_goBimbo, new Vector2(Pos.x, Pos.y), 0.4f);
        
	        CCallFunc cCallFunc = mActionBimbo.AddComponent<CCallFunc>();
	        cCallFunc.actionWithCallBack(AfterBimboAnimation);

	        CSequence cSequenceAction = mActionBimbo.AddComponent<CSequence>();
	        cSequenceAction.actionWithActions (new CAction[] { cMoveToAction, cCallFunc });
	        cSequenceAction.runAction ();
		}
	}
	
	private void AfterBimboAnimation()
	{
		_goPlayer.GetComponent<PlayerScript>().SetScorePopUp ();
		Destroy(mActionBimbo);
		mActionBimbo = null;
		// After the score popup, the object is placed back at x = -10.5.
		_goBimbo.transform.position = new Vector3 (-10.5f, 0, 0);
	}
}
