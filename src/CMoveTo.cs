using UnityEngine;

/// <summary>
/// Moves an object's position to a target over a duration, from where it is when the action starts.
/// A Vector2 target leaves z as it is.
/// </summary>
public class CMoveTo : CAction {
	GameObject mTarget;
	Vector3 mStartPos;
	Vector3 mEndPos;
	bool mbKeepZ;

	public void actionWith(GameObject target, Vector3 pos, float duration)
	{
		mTarget = target;
		mEndPos = pos;
		mfDuration = duration;
		mbKeepZ = false;
	}

	public void actionWith(GameObject target, Vector2 pos, float duration)
	{
		actionWith(target, new Vector3(pos.x, pos.y, 0), duration);
		mbKeepZ = true;
	}

	public override void startAction()
	{
		base.startAction();
		mStartPos = mTarget.transform.position;
		if(mbKeepZ)
			mEndPos.z = mStartPos.z;
	}

	protected override void updateAction(float t)
	{
		mTarget.transform.position = Vector3.Lerp(mStartPos, mEndPos, t);
	}
}
