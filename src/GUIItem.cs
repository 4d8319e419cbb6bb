using UnityEngine;

/// <summary>
/// A tappable button of a screen: a descendant of the screen's GUIItemsManager, with a collider.
/// A tap inside the collider goes to the screen's OnSelectedEvent while the screen is ready.
/// </summary>
public class GUIItem : MonoBehaviour
{
	/// <summary>
	/// A tab button in its active look: shown pressed and locked, so it takes no taps.
	/// </summary>
	public bool _bActive;

	public void setActive(bool bActive)
	{
		_bActive = bActive;
		if(renderer != null)
			renderer.material.color = bActive ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
	}
}
