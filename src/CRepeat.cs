using UnityEngine;

/// <summary>
/// Runs an action a number of times, each time from where the target is; -1 repeats for ever.
/// </summary>
public class CRepeat : CAction {
	CAction mAction;
	int miTimes;
	int miCount;

	public void actionWithAction(CAction action, int times)
	{
		mAction = action;
		miTimes = times;
	}

	public override void startAction()
	{
		miCount = 0;
		mAction.startAction();
	}

	public override float step(float dt)
	{
		while(true)
		{
			dt = mAction.step(dt);
			if(dt < 0)
				return dt;
			miCount++;
			if(miCount == miTimes)
				return dt;
			mAction.startAction();
		}
	}
}
