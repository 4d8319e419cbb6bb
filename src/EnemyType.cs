/*
 * Numbered kinds of enemy and collectable, with explicit values starting at 1.
 */
using UnityEngine;

public enum EnemyType 
{
	NORMAL_ENEMY				= 1,
	MOVING_ENEMY_X				= 2,
	MOVING_ENEMY_Y				= 3,
	POWERFUL_ENEMY				= 4,
	COLLECTABLE_CHECKECD		= 5,
	COLLECTABLE_ENEMY			= 6,
	MOVING_ENEMY_X_RL			= 7,
	MOVING_ENEMY_Y_TD			= 8
}
