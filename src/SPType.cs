/*
 * Four SP kinds with explicit values counting up from 0.
 */
using UnityEngine;

public enum SPType 
{
	SP_GENIE		= 0,
	SP_MERMAID		= 1,
	SP_NINJA		= 2,
	SP_ELF			= 3
}
