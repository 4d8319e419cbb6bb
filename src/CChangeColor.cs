using UnityEngine;

/// <summary>
/// Changes a sprite's colour to a target over a duration, from its colour when the action starts.
/// </summary>
public class CChangeColor : CAction {
	Sprite mSprite;
	Color mStartColor;
	Color mEndColor;

	public void actionWith(Sprite sprite, Color color, float duration)
	{
		mSprite = sprite;
		mEndColor = color;
		mfDuration = duration;
	}

	public override void startAction()
	{
		base.startAction();
		mStartColor = mSprite.color;
	}

	protected override void updateAction(float t)
	{
		mSprite.color = Color.Lerp(mStartColor, mEndColor, t);
	}
}
