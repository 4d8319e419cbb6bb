using UnityEngine;

/// <summary>
/// Fills a bar by scaling its anchor and cropping the texture to match, so the image is cut rather
/// than squashed.
/// </summary>
public class ProgrssbarScript : MonoBehaviour {

	public enum ProgressBarType
	{
		Horizontal, Vertical
	}
	
	public Transform _AnchorObjectTransform; // point relative to which the bar will scale
	public ProgressBarType _Type; // 2 types
	/// <summary>
	/// Reset to 0 in Start and pushed to the bar every Update, so callers set this field rather
	/// than calling setCompletion once.
	/// </summary>
	public float _Completion; // float value from 0.0 to 1.0
	
	Vector2 mvTextureScale = new Vector2(1.0f, 1.0f);
	Vector2 mvTextureOffset = new Vector2(0.0f, 0.0f);
	
	Vector3 mvAnchorScale = new Vector3(1.0f, 1.0f, 1.0f);
	
	
	// Use this for initialization
	void Start ()
	{ 	
		_Completion = 0.0f; // default is empty
	
		// if no anchor is provided, use this object's own transform
		if(_AnchorObjectTransform == null)
			_AnchorObjectTransform = gameObject.transform;
		// Only the filled axis is changed; the others keep the anchor's own scale.
		mvAnchorScale = _AnchorObjectTransform.localScale;
	}
	
	public void setCompletion(float completion)
	{
		switch (_Type) 
		{
		case ProgressBarType.Horizontal:
			mvTextureScale.x = completion;
			mvAnchorScale.x = completion;
			// Offset 1-completion shows the right-hand part of the texture, e.g. 0.3 shows the
			// rightmost 30 %.
			mvTextureOffset.x = 1-completion;
			_AnchorObjectTransform.localScale = mvAnchorScale;
			// Reading renderer.material creates a per-object material instance, so other bars
			// sharing the material are unaffected.
			renderer.material.mainTextureScale = mvTextureScale;
			renderer.material.mainTextureOffset = mvTextureOffset;
			break;
		
		case ProgressBarType.Vertical:
			mvTextureScale.y = completion;
			mvAnchorScale.y = completion;
			// Vertical bars keep offset 0, so they show the bottom part of the texture.
			mvTextureOffset.y = 0;
			_AnchorObjectTransform.localScale = mvAnchorScale;
			renderer.material.mainTextureScale = mvTextureScale;
			renderer.material.mainTextureOffset = mvTextureOffset;
			break;
		default:
			break;
		}
	}
	
	
	void Update() 
	{
		setCompletion(_Completion);
	}
	
}
