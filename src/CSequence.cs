using UnityEngine;

/// <summary>
/// Runs its actions one after another; each one starts when the one before it is done.
/// </summary>
public class CSequence : CAction {
	CAction[] mArrActions;
	int miCurrent;

	public void actionWithActions(params CAction[] actions)
	{
		mArrActions = actions;
	}

	public override void startAction()
	{
		miCurrent = 0;
		mArrActions[0].startAction();
	}

	public override float step(float dt)
	{
		while(true)
		{
			dt = mArrActions[miCurrent].step(dt);
			if(dt < 0)
				return dt;
			miCurrent++;
			if(miCurrent == mArrActions.Length)
				return dt;
			mArrActions[miCurrent].startAction();
		}
	}
}
