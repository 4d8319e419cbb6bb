using UnityEngine;

/// <summary>
/// Runs its actions together; done when all of them are, i.e. with the longest.
/// </summary>
public class CSpawnAction : CAction {
	CAction[] mArrActions;
	bool[] mArrDone;

	public void actionWithActions(params CAction[] actions)
	{
		mArrActions = actions;
		mArrDone = new bool[actions.Length];
	}

	public override void startAction()
	{
		for(int i = 0; i < mArrActions.Length; i++)
		{
			mArrDone[i] = false;
			mArrActions[i].startAction();
		}
	}

	public override float step(float dt)
	{
		float lfLeft = dt;
		for(int i = 0; i < mArrActions.Length; i++)
		{
			if(mArrDone[i])
				continue;
			float lfActionLeft = mArrActions[i].step(dt);
			mArrDone[i] = lfActionLeft >= 0;
			lfLeft = Mathf.Min(lfLeft, lfActionLeft);
		}
		return lfLeft;
	}
}
