using UnityEngine;

/// <summary>
/// TimeDelay is 0, so an unset value defaults to it.
/// </summary>
public enum eADS_DISPLAY_INTERVAL_TYPE
{
	TimeDelay = 0,
	Counter  = 1,
}
