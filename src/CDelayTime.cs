using UnityEngine;

/// <summary>
/// Waits for a duration and does nothing else.
/// </summary>
public class CDelayTime : CAction {
	public void actionWithDuration(float duration)
	{
		mfDuration = duration;
	}
}
