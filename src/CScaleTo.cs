using UnityEngine;

/// <summary>
/// Scales an object (localScale) to a target over a duration, from its scale when the action starts.
/// A Vector2 target leaves z as it is.
/// </summary>
public class CScaleTo : CAction {
	GameObject mTarget;
	Vector3 mStartScale;
	Vector3 mEndScale;
	bool mbKeepZ;

	public void actionWith(GameObject target, Vector3 scale, float duration)
	{
		mTarget = target;
		mEndScale = scale;
		mfDuration = duration;
		mbKeepZ = false;
	}

	public void actionWith(GameObject target, Vector2 scale, float duration)
	{
		actionWith(target, new Vector3(scale.x, scale.y, 1), duration);
		mbKeepZ = true;
	}

	public override void startAction()
	{
		base.startAction();
		mStartScale = mTarget.transform.localScale;
		if(mbKeepZ)
			mEndScale.z = mStartScale.z;
	}

	protected override void updateAction(float t)
	{
		mTarget.transform.localScale = Vector3.Lerp(mStartScale, mEndScale, t);
	}
}
