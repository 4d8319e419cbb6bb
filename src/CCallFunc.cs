using UnityEngine;

/// <summary>
/// Calls its callback once, at once, and is done.
/// </summary>
public class CCallFunc : CAction {
	public delegate void CallBack();

	CallBack mCallBack;

	public void actionWithCallBack(CallBack callBack)
	{
		mCallBack = callBack;
	}

	public override float step(float dt)
	{
		mCallBack();
		return dt;
	}
}
