/*
 * Runs one enemy or collectable object for its whole life: it moves, reacts when the player
 * touches it, and removes itself. A collectable drifts toward a player in magnet mode and shrinks
 * as it goes. On touch it gives energy and is destroyed at once. The four moving types swing along
 * one axis from the position recorded in Start. Other enemies drain player energy when the player
 * enters, stays in and leaves the trigger, with the drain depending on the player's mode. Four
 * shield modes, or the rainbow shield indicator, destroy the enemy instead. That destruction runs
 * a puff animation first and only deletes the object from its completion callback.
 */
using UnityEngine;
using System;

public class ObstacleScript : MonoBehaviour
{
	public EnemyType _eEnemyType;
	public GameObject _goScreenEffect;
	public GameObject _goPlayer;
	Vector3 mvectInitialPos;
	Vector3 mvecScale;

	// Use this for initialization
	void Start ()
	{
		// Shrink step taken off localScale on each magnet frame; z is 0 so the depth scale never
		// changes.
		mvecScale = new Vector3(0.05f,0.05f,0.0f);
		SetStandByAnim();
		// Taken after SetStandByAnim; the moving types offset from this start point, not from
		// their current position.
		mvectInitialPos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_eEnemyType == EnemyType.COLLECTABLE_ENEMY)
		{
			PlayerMode playerMode = _goPlayer.GetComponent<PlayerScript>().GetPlayerMode();
			float distance = Vector3.Distance(gameObject.transform.position,_goPlayer.transform.position);
			// Magnet pull only reaches collectables closer than 6 units.
			if(playerMode == PlayerMode.MAGNET_MODE && distance < 6)
			{
				// Shrinks 0.05 per frame and stops once x scale is 0.3 or less, e.g. 0.5 to 0.45,
				// 0.40, 0.35, 0.30, then no more.
				if(gameObject.transform.localScale.x > 0.3f)
					gameObject.transform.localScale -= mvecScale;
				// The lerp factor grows as the gap closes: with deltaTime 0.02 and distance 4 it
				// is 0.1, so the orb covers 10% of the gap. By distance 0.4 it reaches 1, and
				// Vector3.Lerp clamps anything larger, so the orb lands on the player.
				gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,_goPlayer.transform.position, Time.deltaTime * (20/distance));
			}
		}

		if(_eEnemyType == EnemyType.MOVING_ENEMY_X)
		{
			// PingPong(Time.time*2,5) runs 0 to 5 and back at 2 units per second, one full swing
			// every 5 seconds; e.g. Time.time 3 gives 6, which folds back to 4. Only x is driven,
			// so y and z keep whatever they hold.
			transform.position = new Vector3(mvectInitialPos.x + Mathf.PingPong(Time.time*2,5), transform.position.y, transform.position.z);
		}
		else if(_eEnemyType == EnemyType.MOVING_ENEMY_Y)
		{
			transform.position = new Vector3(transform.position.x, mvectInitialPos.y + Mathf.PingPong(Time.time*2,5), transform.position.z);
		}
		else if(_eEnemyType == EnemyType.MOVING_ENEMY_X_RL)
		{
			// Mirror of MOVING_ENEMY_X: the offset is subtracted, so it swings left of the start
			// point instead of right.
			transform.position = new Vector3(mvectInitialPos.x - Mathf.PingPong(Time.time*2,5), transform.position.y, transform.position.z);
		}
		else if(_eEnemyType == EnemyType.MOVING_ENEMY_Y_TD)
		{
			transform.position = new Vector3(transform.position.x, mvectInitialPos.y - Mathf.PingPong(Time.time*2,5), transform.position.z);
		}

	}

	/// <summary>
	/// The collider is turned off first so no more triggers hit the object while the puff plays.
	/// DestroyEnemy is hooked as the completion callback, so the object outlives this call until
	/// the animation ends.
	/// </summary>
	public void DestroyEnemyAnim()
	{
		_goPlayer.GetComponent<PlayerScript>().EnemyDestroy();
		gameObject.collider.enabled = false;
		gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("PuffAnim");
		gameObject.GetComponent<SpriteData>().animationCompleteCallBack = DestroyEnemy;
	}
	
	void OnTriggerEnter(Collider col)
	{
		GameObject colObj = col.gameObject;

		// Only the shield power-up indicator clone showing the rainbow shield frame kills enemies
		// this way; collectables are skipped.
		if(_eEnemyType != EnemyType.COLLECTABLE_ENEMY && colObj.name == "InGamePowerUpIndicator(Clone)" && colObj.GetComponent<SpriteData>()._SpriteFrameName == "RainbowShieldEffect.png")
		{
			_goPlayer.GetComponent<PlayerScript>().SetSoundinPlayer(2);
			DestroyEnemyAnim();
		}

		if(colObj.name == "Player")
		{

			if(_eEnemyType == EnemyType.COLLECTABLE_ENEMY)
			{
				_goPlayer.GetComponent<PlayerScript>().SetOrbEffect(gameObject.transform.position);
				gameObject.GetComponent<SpriteData>().removeSprite();
				// Unity's Destroy takes effect at the end of the frame, so the energy gain on the
				// next line still runs.
				Destroy(gameObject);
				// A collectable adds a fixed 0.03 energy.
				_goPlayer.GetComponent<PlayerScript>().SetPlayerEnergy(.03f);
			}
			else if(colObj.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.NORMAL_MODE || colObj.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.MAGNET_MODE)
			{

				_goPlayer.GetComponent<PlayerScript>().TouchEnemy();
				_goScreenEffect.GetComponent<ScreenEffectScript>().ScreenEffect(240,90,180);
				gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("OnTouch");
				col.gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerEnemyHitAnim");
				// The stored reducer is negated into a drain, and the POWERFUL_ENEMY type
				// multiplies it by 4; e.g. 0.01 becomes -0.01, or -0.04 for a powerful enemy.
				float lifeReducRate = -DataHandlerScript.GetDataFloat("PlayerEnergyReducerOnEnemy");
				if(_eEnemyType == EnemyType.POWERFUL_ENEMY)
					lifeReducRate *= 4.0f;

				col.gameObject.GetComponent<PlayerScript>().SetPlayerEnergy(lifeReducRate);
				col.gameObject.GetComponent<PlayerScript>().SetSoundinPlayer(1);
			}
			else
			{
				// The genie shield mode neither takes damage nor destroys the enemy.
				if(colObj.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_GENIE_KIRARA)
					return;

				// Any player mode not checked here or above leaves the enemy and the energy
				// unchanged on entry.
				if(colObj.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_SUPER_KIRARA 
				   || colObj.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_NINJA_KIRARA
				   || colObj.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_MERMAID_KIRARA
				   || colObj.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_ELF_KIRARA
				   )
				{
					DestroyEnemyAnim();
					colObj.GetComponent<PlayerScript>().SetSoundinPlayer(2);
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Runs each physics step while the player overlaps, so the drain adds up for as long as
	/// contact lasts. Unlike entry, it applies in every mode except the genie shield.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.name == "Player")
		{
			if(col.gameObject.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_GENIE_KIRARA)
				return;

			col.gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerEnemyHitAnim");			
			float lifeReducRate = -DataHandlerScript.GetDataFloat("PlayerEnergyReducerOnEnemy");
			if(_eEnemyType == EnemyType.POWERFUL_ENEMY)
				lifeReducRate *= 4.0f;
			col.gameObject.GetComponent<PlayerScript>().SetPlayerEnergy(lifeReducRate);
		}
	}
	
	/// <summary>
	/// Undoes the hit visuals: clears the screen effect, puts the enemy back on standby with a new
	/// random fps, and restores the player's flying animation. It also takes one more drain.
	/// </summary>
	void OnTriggerExit(Collider col)
	{	
		if(col.gameObject.name == "Player")
		{
			if(col.gameObject.GetComponent<PlayerScript>().GetPlayerMode() == PlayerMode.SHIELD_MODE_GENIE_KIRARA)
				return;

			_goScreenEffect.GetComponent<ScreenEffectScript>().RemoveScreenEffect();
			SetStandByAnim();
			col.gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("PlayerFlyingAnimation");	
			float lifeReducRate = -DataHandlerScript.GetDataFloat("PlayerEnergyReducerOnEnemy");
			if(_eEnemyType == EnemyType.POWERFUL_ENEMY)
				lifeReducRate *= 4.0f;

			col.gameObject.GetComponent<PlayerScript>().SetPlayerEnergy(lifeReducRate);
		}
	}

	public void SetStandByAnim()
	{
		// The integer Range excludes the upper bound, so this gives 2 or 3.
		int rndFps = UnityEngine.Random.Range(2,4);
		// The fps is written into element 1 of the animation data before StandBy starts, so every
		// call picks a new speed.
		gameObject.GetComponent<SpriteData>()._ArrAnimationdata[1]._fps = rndFps;
		gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("StandBy");
	}

	public void SetAlertAnim()
	{
		gameObject.GetComponent<SpriteData>().runAnimationWithAnimationName("AlertAnim");
	}

	/// <summary>
	/// Reached only through the animation completion callback set in DestroyEnemyAnim.
	/// </summary>
	void DestroyEnemy()
	{
		gameObject.GetComponent<SpriteData>().removeSprite();
		Destroy(gameObject);
	}
}
