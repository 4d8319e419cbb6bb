/*
 * Builds small scenes by hand to test screen entry and exit, switching between screens, tab
 * buttons, paged swiping and a progress bar. Manager<T> creates the camera, the ScreenManager and
 * its screens. Input goes through Input.SetMouse at a world point projected by the main camera,
 * and each press is followed by one 0.02 s step. The nested screen classes only record what they
 * receive in the static Log, which Manager clears, and the tests compare Log with the expected
 * lines in order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GuiTests
{
	/// <summary>
	/// Static because the nested components write to it without a reference to a test instance.
	/// Each entry is the screen's name followed by the event, for example "A tap Btn0".
	/// </summary>
	static readonly List<string> Log = new List<string>();

	class TestScreen : GUIItemsManager
	{
		void Start () { Init(); }
		public override void OnSelectedEvent(GUIItem item) { Log.Add(name + " tap " + item.name); }
		public override void OnEntryAnimationCompleted() { Log.Add(name + " entry"); }
		public override void OnExitAnimationCompleted() { Log.Add(name + " exit"); }
	}

	class TestPages : ScrollAndPaging
	{
		void Start () { InitScroll(); }
		public override void OnSelectedEvent(GUIItem item) { Log.Add(name + " tap " + item.name); }
	}

	// A main camera and a manager of screens "A", "B"...; each screen holds "Pages" with buttons Btn0 at x 0 and Btn1 at x 2.
	static ScreenManager Manager<T>(int screens) where T : GUIItemsManager, new()
	{
		Engine.Clear();
		Log.Clear();
		GameObject camera = new GameObject("Camera");
		// Tagged MainCamera so that Camera.mainCamera finds it for WorldToScreenPoint in Press. At
		// z -10 it faces the buttons, which sit at z 0.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		ScreenManager manager = new GameObject("Manager").AddComponent<ScreenManager>();
		manager._GUIItmManagerArr = new GameObject[screens];
		for (int i = 0; i < screens; i++)
		{
			// Screens are named "A", "B", "C" and so on from their index, and these are the names
			// LoadScreen takes.
			GameObject screen = new GameObject(((char)('A' + i)).ToString());
			screen.transform.parent = manager.transform;
			GameObject pages = new GameObject("Pages");
			pages.transform.parent = screen.transform;
			for (int b = 0; b < 2; b++)
			{
				GameObject button = new GameObject("Btn" + b);
				button.transform.parent = pages.transform;
				button.transform.localPosition = new Vector3(2 * b, 0, 0);
				button.AddComponent<BoxCollider>();
				button.AddComponent<GUIItem>();
			}
			T script = screen.AddComponent<T>();
			// Pages are 4 units wide and there are 3 of them, so the buttons at x 0 and x 2 are
			// both on the first page, and turning one page moves the content by 4.
			if (script is ScrollAndPaging)
			{
				((ScrollAndPaging)(object)script)._ScrollContent = pages.transform;
				((ScrollAndPaging)(object)script)._PageWidth = 4;
				((ScrollAndPaging)(object)script)._PageCount = 3;
			}
			manager._GUIItmManagerArr[i] = screen;
		}
		return manager;
	}

	/// <summary>
	/// Runs 0.05 s steps until at least the given time has passed. Float sums can add one step, so
	/// 0.5 s may take 10 or 11 steps.
	/// </summary>
	static void Steps(float seconds) { for (float t = 0; t < seconds; t += 0.05f) Engine.Step(0.05f); }

	static void Press(Vector3 world, bool down)
	{
		Input.SetMouse(Camera.mainCamera.WorldToScreenPoint(world), down);
		Engine.Step(0.02f);
	}

	static void Tap(GameObject item) { Press(item.transform.position, true); Press(item.transform.position, false); }

	static GameObject Item(ScreenManager manager, int screen, string name)
	{
		// Find here only matches direct children, so the path goes from the screen to Pages and
		// then to the button.
		return manager._GUIItmManagerArr[screen].transform.Find("Pages").Find(name).gameObject;
	}

	[Fact]
	public void TapDuringEntryOrExitIsNotDelivered()
	{
		ScreenManager manager = Manager<TestScreen>(2);
		GameObject button = Item(manager, 0, "Btn0");
		// After one step the screen is still entering, so the first tap is dropped. After 0.5 s
		// more the entry has finished and a tap is delivered.
		Engine.Step(0.02f);
		Tap(button);
		Assert.Empty(Log);
		Steps(0.5f);
		Tap(button);
		Assert.Equal(new[] { "A entry", "A tap Btn0" }, Log);
		// Once LoadScreen starts A's exit, taps on A are dropped again, so Log keeps its two
		// lines.
		manager.LoadScreen("B");
		Tap(button);
		Assert.Equal(2, Log.Count);
	}

	[Fact]
	public void LoadScreenExitsThenEntersAndRetargets()
	{
		ScreenManager manager = Manager<TestScreen>(3);
		manager.onScreenEntryComplete = () => Log.Add("entry complete");
		Steps(0.5f);
		Log.Clear();
		// C is requested while A is still exiting towards B. B is never entered, the repeated
		// request for C changes nothing, and the current index stays 0 until the exit ends.
		manager.LoadScreen("B");
		Steps(0.1f);
		manager.LoadScreen("C");
		manager.LoadScreen("C");
		Assert.Equal(0, manager.GetCurrentScreenIndex());
		Steps(1);
		Assert.Equal(new[] { "A exit", "C entry", "entry complete" }, Log);
		Assert.Equal(2, manager.GetCurrentScreenIndex());
		Assert.False(manager._GUIItmManagerArr[0].activeSelf || manager._GUIItmManagerArr[1].activeSelf);
		Assert.True(manager._GUIItmManagerArr[2].activeSelf);
		// Loading the screen that is already shown adds no exit and no entry.
		manager.LoadScreen("C");
		Steps(1);
		Assert.Equal(3, Log.Count);
	}

	[Fact]
	public void CloseExitsThenDestroysTheManager()
	{
		ScreenManager manager = Manager<TestScreen>(2);
		GameObject root = manager.gameObject;
		Steps(0.5f);
		manager.closeScreenManager();
		// One step in, the exit is still playing and the object still exists. Only when the exit
		// completes is it destroyed, and from then on == null holds for it.
		Engine.Step(0.05f);
		Assert.True(root != null);
		Steps(1);
		Assert.Equal(new[] { "A entry", "A exit" }, Log);
		Assert.True(root == null);
	}

	[Fact]
	public void LockedOrHiddenTabTakesNoTap()
	{
		ScreenManager manager = Manager<TestScreen>(1);
		GameObject button0 = Item(manager, 0, "Btn0");
		GameObject button1 = Item(manager, 0, "Btn1");
		Steps(0.5f);
		GUIItemsManager screen = manager._GUIItmManagerArr[0].GetComponent<GUIItemsManager>();
		// One of the two buttons is locked with setTabButtonActive(…, true) and the other is
		// hidden. Neither tap is delivered until both calls are undone.
		screen.setAsTabButton("Btn1");
		screen.setAsTabButton("Btn0");
		screen.setTabButtonActive(1, true);
		screen.setTabButtonVisible(0, false);
		Tap(button0);
		Tap(button1);
		Assert.Equal(new[] { "A entry" }, Log);
		screen.setTabButtonActive(1, false);
		screen.setTabButtonVisible(0, true);
		Tap(button0);
		Tap(button1);
		Assert.Equal(new[] { "A entry", "A tap Btn0", "A tap Btn1" }, Log);
	}

	[Fact]
	public void SwipeTurnsOnePage()
	{
		ScreenManager manager = Manager<TestPages>(1);
		Transform pages = manager._GUIItmManagerArr[0].transform.Find("Pages");
		Steps(0.5f);
		// Six units to the left, ending on Btn0: the next page, and no tap.
		Press(new Vector3(6, 0, 0), true);
		Press(new Vector3(0, 0, 0), false);
		// The content moves by exactly one page width, 4, not by the 6 units dragged.
		Assert.Equal(-4f, pages.localPosition.x);
		Assert.Empty(Log);
		// The opposite drag turns back to the first page, where Btn1 at x 2 can then be tapped.
		Press(new Vector3(-6, 0, 0), true);
		Press(new Vector3(0, 0, 0), false);
		Assert.Equal(0f, pages.localPosition.x);
		Tap(Item(manager, 0, "Btn1"));
		Assert.Equal(new[] { "A tap Btn1" }, Log);
	}

	[Fact]
	public void ProgressBarScalesOnlyItsFilledAxis()
	{
		Engine.Clear();
		GameObject bar = new GameObject("Bar");
		bar.AddComponent<MeshRenderer>().material = new Material();
		bar.transform.localScale = new Vector3(3, 0.5f, 1);
		ProgrssbarScript script = bar.AddComponent<ProgrssbarScript>();
		Engine.Step(0.05f);
		// Completion sets x directly rather than as a share of the starting 3. A value of 0.25
		// gives x 0.25, while y 0.5 and z 1 stay as they were set.
		script._Completion = 0.25f;
		Engine.Step(0.05f);
		Assert.Equal(new Vector3(0.25f, 0.5f, 1), bar.transform.localScale);
		// The steps must also log nothing to Engine.Errors.
		Assert.Empty(Engine.Errors);
	}
}
