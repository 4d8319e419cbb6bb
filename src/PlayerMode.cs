/*
 * Player states numbered from 1: normal, magnet and five shield variants.
 */
using UnityEngine;

public enum PlayerMode 
{
	NORMAL_MODE					= 1,
	MAGNET_MODE					= 2,
	SHIELD_MODE_SUPER_KIRARA	= 3,
	SHIELD_MODE_GENIE_KIRARA	= 4,
	SHIELD_MODE_MERMAID_KIRARA	= 5,
	SHIELD_MODE_NINJA_KIRARA	= 6,
	SHIELD_MODE_ELF_KIRARA		= 7
}
