using UnityEngine;

/// <summary>
/// Base of the cocos2d-style timed actions. An action is a component of a holder object, so
/// destroying the holder stops it. runAction() starts it on its own; an action put inside a
/// CSequence, CSpawnAction or CRepeat is never run on its own: its parent starts and steps it.
/// </summary>
public class CAction : MonoBehaviour {
	protected float mfDuration;
	protected float mfElapsed;
	bool mbRunning;

	/// <summary>
	/// Starts the action; it then steps every frame by Time.deltaTime until done.
	/// </summary>
	public void runAction()
	{
		startAction();
		mbRunning = true;
	}

	void Update ()
	{
		if(mbRunning && step(Time.deltaTime) >= 0)
			mbRunning = false;
	}

	/// <summary>
	/// (Re)starts the action from the target's current state.
	/// </summary>
	public virtual void startAction()
	{
		mfElapsed = 0;
	}

	/// <summary>
	/// Advances the action by dt. Returns the time left over once the action is done, or a
	/// negative value while it is still running.
	/// </summary>
	public virtual float step(float dt)
	{
		mfElapsed += dt;
		updateAction(mfDuration > 0 ? Mathf.Clamp01(mfElapsed / mfDuration) : 1.0f);
		return mfElapsed - mfDuration;
	}

	/// <summary>
	/// Applies the action at progress t (0 to 1).
	/// </summary>
	protected virtual void updateAction(float t)
	{
	}
}
