using UnityEngine;

/// <summary>
/// Holds a group of screens (its children, each with a GUIItemsManager) and shows one at a time.
/// Screen 0 shows when it starts. A change plays the current screen's exit, then
/// OnExitAnimationCompleted; then the asked screen becomes current and plays its entry, then
/// OnEntryAnimationCompleted and onScreenEntryComplete. Entry and exit are short slides. Taps go
/// to the current screen only while it is ready for input.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public delegate void actionComplete();

	public GameObject[] _GUIItmManagerArr;
	public actionComplete onScreenEntryComplete;

	const float TRANSITION_TIME = 0.3f;
	// A screen enters from this far above its place and leaves the same way.
	static readonly Vector3 SLIDE_OFFSET = new Vector3(0.0f, 10.0f, 0.0f);

	int miCurrentScreen = 0;
	int miAskedScreen = 0;
	bool mbClosing;
	bool mbCounting;
	float mfTime;
	Vector3[] mvScreenPos;

	void Start ()
	{
		mvScreenPos = new Vector3[_GUIItmManagerArr.Length];
		for(int i = 0; i < _GUIItmManagerArr.Length; i++)
		{
			mvScreenPos[i] = _GUIItmManagerArr[i].transform.localPosition;
			_GUIItmManagerArr[i].GetComponent<GUIItemsManager>()._screenManager = this;
			_GUIItmManagerArr[i].SetActive(false);
		}
		ShowScreen(0);
	}

	public int GetCurrentScreenIndex()
	{
		return miCurrentScreen;
	}

	/// <summary>
	/// Changes to the screen of that object name. Asked during a change, it changes the target;
	/// asked for the screen already asked for, it does nothing.
	/// </summary>
	public void LoadScreen(string name)
	{
		for(int i = 0; i < _GUIItmManagerArr.Length; i++)
		{
			if(_GUIItmManagerArr[i].name == name && i != miAskedScreen)
			{
				miAskedScreen = i;
				StartExit();
			}
		}
	}

	/// <summary>
	/// The current screen exits, then the manager's object is destroyed.
	/// </summary>
	public void closeScreenManager()
	{
		mbClosing = true;
		StartExit();
	}

	GUIItemsManager CurrentScreen()
	{
		return _GUIItmManagerArr[miCurrentScreen].GetComponent<GUIItemsManager>();
	}

	void ShowScreen(int index)
	{
		miCurrentScreen = index;
		_GUIItmManagerArr[index].SetActive(true);
		_GUIItmManagerArr[index].transform.localPosition = mvScreenPos[index] + SLIDE_OFFSET;
		CurrentScreen().meState = eGUI_ITEMS_MANAGER_STATE.STATE_ENTERING;
		mfTime = 0.0f;
		// Time counts from the next frame, after the screen's Start has run.
		mbCounting = false;
	}

	void StartExit()
	{
		GUIItemsManager screen = CurrentScreen();
		if(screen.meState == eGUI_ITEMS_MANAGER_STATE.STATE_EXITING)
			return;
		// An entry under way turns back from where it is.
		mfTime = screen.meState == eGUI_ITEMS_MANAGER_STATE.STATE_ENTERING ? TRANSITION_TIME - mfTime : 0.0f;
		screen.meState = eGUI_ITEMS_MANAGER_STATE.STATE_EXITING;
	}

	void Update ()
	{
		GUIItemsManager screen = CurrentScreen();
		Transform screenTransform = _GUIItmManagerArr[miCurrentScreen].transform;

		if(screen.meState == eGUI_ITEMS_MANAGER_STATE.STATE_READY_FOR_INPUT)
		{
			if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
			{
				Vector3 point = Camera.mainCamera.ScreenPointToRay(Input.mousePosition).origin;
				if(Input.GetMouseButtonDown(0))
					screen.OnTouchDown(point);
				if(Input.GetMouseButtonUp(0))
					screen.OnTouchUp(point);
			}
			return;
		}

		if(mbCounting)
			mfTime += Time.deltaTime;
		mbCounting = true;
		float fDone = Mathf.Clamp01(mfTime / TRANSITION_TIME);

		if(screen.meState == eGUI_ITEMS_MANAGER_STATE.STATE_ENTERING)
		{
			screenTransform.localPosition = mvScreenPos[miCurrentScreen] + SLIDE_OFFSET * (1.0f - fDone);
			if(fDone >= 1.0f)
			{
				screen.meState = eGUI_ITEMS_MANAGER_STATE.STATE_READY_FOR_INPUT;
				screen.OnEntryAnimationCompleted();
				if(onScreenEntryComplete != null)
					onScreenEntryComplete();
			}
		}
		else if(screen.meState == eGUI_ITEMS_MANAGER_STATE.STATE_EXITING)
		{
			screenTransform.localPosition = mvScreenPos[miCurrentScreen] + SLIDE_OFFSET * fDone;
			if(fDone >= 1.0f)
			{
				screen.OnExitAnimationCompleted();
				if(mbClosing)
				{
					Destroy(gameObject);
				}
				else
				{
					_GUIItmManagerArr[miCurrentScreen].SetActive(false);
					screenTransform.localPosition = mvScreenPos[miCurrentScreen];
					ShowScreen(miAskedScreen);
				}
			}
		}
	}
}
