using UnityEngine;

/// <summary>
/// Turns an object to the given euler angles over a duration, from its angles when the action
/// starts. The angles are interpolated as numbers, so 0 to 360 is a full turn.
/// </summary>
public class CRotateTo : CAction {
	GameObject mTarget;
	Vector3 mStartAngles;
	Vector3 mEndAngles;

	public void actionWith(GameObject target, Vector3 angles, float duration)
	{
		mTarget = target;
		mEndAngles = angles;
		mfDuration = duration;
	}

	public override void startAction()
	{
		base.startAction();
		mStartAngles = mTarget.transform.localEulerAngles;
	}

	protected override void updateAction(float t)
	{
		Vector3 lAngles = mStartAngles + (mEndAngles - mStartAngles) * t;
		// The end is set within 0..360, so a repeat reads back the same start (0 after a turn to 360).
		if(t >= 1.0f)
			lAngles = new Vector3(Mathf.Repeat(mEndAngles.x, 360.0f), Mathf.Repeat(mEndAngles.y, 360.0f), Mathf.Repeat(mEndAngles.z, 360.0f));
		mTarget.transform.localEulerAngles = lAngles;
	}
}
