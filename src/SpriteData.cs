using UnityEngine;

/// <summary>
/// The sprite of one object. Its sprite is made in Start in _SpriteManager with the frame
/// _SpriteFrameName of _SpriteAtlasDataHandler, and follows the object's position, scale and
/// active state every frame. Named animations (_ArrAnimationdata) show their frames at _fps;
/// a non-looping one stops on its last frame and calls animationCompleteCallBack once.
/// Scale, visibility and an animation given before Start take effect when the sprite is made.
/// </summary>
public class SpriteData : MonoBehaviour {

	public delegate void CallBack();

	public LinkedSpriteManager _SpriteManager;
	public SpriteAtlasDataHandler _SpriteAtlasDataHandler;
	public string _SpriteFrameName;
	public Sprite _Sprite;
	public AnimationData[] _ArrAnimationdata;
	public CallBack animationCompleteCallBack;

	private Vector2 mvScale = new Vector2(1.0f,1.0f);
	private bool mbVisible = true;
	private string mstrFrameName;
	private AnimationData mCurrentAnimation;
	private float mfAnimationTime;

	void Start () {

		if(mCurrentAnimation == null)
			mstrFrameName = _SpriteFrameName;
		_Sprite = _SpriteManager.AddSprite(gameObject);
		UpdateSprite();
	}

	void Update () {

		if(_Sprite == null)
			return;

		if(mCurrentAnimation != null)
		{
			mfAnimationTime += Time.deltaTime;
			string[] frameNames = mCurrentAnimation._FrameNames;
			int iFrame = (int)(mfAnimationTime * mCurrentAnimation._fps);
			if(mCurrentAnimation._loop)
			{
				mstrFrameName = frameNames[iFrame % frameNames.Length];
			}
			else if(iFrame < frameNames.Length)
			{
				mstrFrameName = frameNames[iFrame];
			}
			else
			{
				// Ended: the last frame stays, and the callback is called once. It may start
				// another animation or remove the sprite.
				mCurrentAnimation = null;
				mstrFrameName = frameNames[frameNames.Length-1];
				UpdateSprite();
				if(animationCompleteCallBack != null)
					animationCompleteCallBack();
				return;
			}
		}
		UpdateSprite();
	}

	void OnDisable () {

		if(_Sprite != null)
			_Sprite.visible = false;
	}

	void OnDestroy () {

		removeSprite();
	}

	/// <summary>
	/// Starts the named animation from its first frame (again, if it is already running).
	/// </summary>
	public void runAnimationWithAnimationName(string animationName)
	{
		foreach(AnimationData animation in _ArrAnimationdata)
		{
			if(animation._AnimationName == animationName)
			{
				mCurrentAnimation = animation;
				mfAnimationTime = 0.0f;
				mstrFrameName = animation._FrameNames[0];
				if(_Sprite != null)
					UpdateSprite();
				return;
			}
		}
	}

	public void setScale(Vector2 scale)
	{
		mvScale = scale;
		if(_Sprite != null)
			UpdateSprite();
	}

	public void setVisible(bool visible)
	{
		mbVisible = visible;
		if(_Sprite != null)
			UpdateSprite();
	}

	/// <summary>
	/// Takes the sprite out of its manager; _Sprite is null afterwards.
	/// </summary>
	public void removeSprite()
	{
		if(_Sprite != null)
		{
			_SpriteManager.RemoveSprite(_Sprite);
			_Sprite = null;
		}
	}

	/// <summary>
	/// Copies the current frame (its rectangle read from the atlas, which may have been swapped),
	/// the size from the frame, the scale and the object's scale, the position and the visibility
	/// into the sprite.
	/// </summary>
	void UpdateSprite()
	{
		int[] rect = _SpriteAtlasDataHandler.getFrame(mstrFrameName);
		_Sprite.frame = mstrFrameName;
		_Sprite.uvLowerLeft = new Vector2(rect[0], rect[1]);
		_Sprite.uvDimensions = new Vector2(rect[2], rect[3]);
		_Sprite.size = new Vector2(rect[2] * mvScale.x * transform.lossyScale.x, rect[3] * mvScale.y * transform.lossyScale.y);
		_Sprite.position = transform.position;
		_Sprite.visible = mbVisible && gameObject.activeInHierarchy;
	}
}
