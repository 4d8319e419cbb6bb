using UnityEngine;

/// <summary>
/// Full-screen colour flash: the quad's material takes the given colour (0-255 per channel) and
/// fades out, after which the effect removes its action holder.
/// </summary>
public class ScreenEffectScript : MonoBehaviour
{
	GameObject mActionObj;

	public void ScreenEffect(int r, int g, int b)
	{
		DestroyActionObj();
		Color colour = new Color(r / 255.0f, g / 255.0f, b / 255.0f, 0.5f);
		gameObject.renderer.material.color = colour;
		colour.a = 0.0f;

		mActionObj = new GameObject();
		CChangeColorMat _objChangeColorMat = mActionObj.AddComponent<CChangeColorMat>();
		_objChangeColorMat.actionWith(gameObject.renderer.material, colour, 0.5f);

		CCallFunc _objCallFunc = mActionObj.AddComponent<CCallFunc>();
		_objCallFunc.actionWithCallBack(RemoveScreenEffect);

		CSequence _objSequence = mActionObj.AddComponent<CSequence>();
		_objSequence.actionWithActions(_objChangeColorMat, _objCallFunc);
		_objSequence.runAction();
	}

	/// <summary>
	/// Stops a flash under way and leaves the screen clear.
	/// </summary>
	public void RemoveScreenEffect()
	{
		DestroyActionObj();
		Color colour = gameObject.renderer.material.color;
		colour.a = 0.0f;
		gameObject.renderer.material.color = colour;
	}

	public void DestroyActionObj()
	{
		if(mActionObj != null)
		{
			Destroy(mActionObj);
			mActionObj = null;
		}
	}
}
