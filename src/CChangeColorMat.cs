using UnityEngine;

/// <summary>
/// Changes a material's colour to a target over a duration, from its colour when the action starts.
/// </summary>
public class CChangeColorMat : CAction {
	Material mMaterial;
	Color mStartColor;
	Color mEndColor;

	public void actionWith(Material material, Color color, float duration)
	{
		mMaterial = material;
		mEndColor = color;
		mfDuration = duration;
	}

	public override void startAction()
	{
		base.startAction();
		mStartColor = mMaterial.color;
	}

	protected override void updateAction(float t)
	{
		mMaterial.color = Color.Lerp(mStartColor, mEndColor, t);
	}
}
