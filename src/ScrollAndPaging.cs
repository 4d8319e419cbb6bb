using UnityEngine;

/// <summary>
/// A screen whose row of pages (_ScrollContent, pages _PageWidth apart from right to left) is
/// turned by a horizontal swipe, one page a swipe: a swipe to the left shows the next page, to
/// the right the one before. A swipe is not a tap.
/// </summary>
public class ScrollAndPaging : GUIItemsManager
{
	public Transform _ScrollContent;
	public float _PageWidth = 1.0f;
	public int _PageCount = 1;

	int miPage;
	Vector3 mvFirstPagePos;
	Vector3 mvTouchDown;
	bool mbTouchDown;

	public void InitScroll()
	{
		Init();
		miPage = 0;
		mvFirstPagePos = _ScrollContent.localPosition;
	}

	public override void OnTouchDown(Vector3 point)
	{
		mvTouchDown = point;
		mbTouchDown = true;
	}

	public override void OnTouchUp(Vector3 point)
	{
		float fSwipe = mbTouchDown ? point.x - mvTouchDown.x : 0.0f;
		mbTouchDown = false;
		// A drag of a fifth of a page or more is a swipe.
		if(Mathf.Abs(fSwipe) >= _PageWidth * 0.2f)
		{
			miPage = Mathf.Clamp(miPage - (int)Mathf.Sign(fSwipe), 0, _PageCount - 1);
			_ScrollContent.localPosition = mvFirstPagePos - new Vector3(miPage * _PageWidth, 0.0f, 0.0f);
		}
		else
		{
			base.OnTouchUp(point);
		}
	}
}
