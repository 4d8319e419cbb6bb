using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

// Plays Unity's part for the game: builds the scene, runs frames at a fixed step, feeds taps and keys.
// Used by Program (typed commands) and by the tests.
public static class Host
{
	public const float StepTime = 1f / 30f;

	// Where the host's own lines (game log, platform requests, command answers) go.
	public static System.Action<string> Output = System.Console.WriteLine;

	// Keeps PlayerPrefs in saveFile (null: in memory only), routes the game's log and the platform's requests
	// to Output, throws away any scene there is, builds the scene and runs its first second, the screen's entry.
	public static GameObject Start(string saveFile)
	{
		PlayerPrefs.filePath = saveFile;
		Engine.Log = line => Output(line);
		NativePlatform.onRequest = line => Output("platform: " + line);
		Engine.Clear();
		GameObject handler = Scene.Build();
		Wait(1);
		return handler;
	}

	public static void Step()
	{
		Engine.Step(StepTime);
	}

	public static void Steps(int frames)
	{
		for (int i = 0; i < frames; i++)
			Step();
	}

	// Runs frames for that many seconds of game time (at least one frame).
	public static void Wait(float seconds)
	{
		int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / StepTime));
		Steps(frames);
	}

	// The active object of that name, else a scene object of that name that is inactive (not prefabs); null if none.
	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go != null)
			return go;
		foreach (GameObject g in Engine.SceneObjects())
			if (g.name == name)
				return g;
		return null;
	}

	// The object's screen position, through the nearest camera above it (a HUD camera), else the main camera.
	public static Vector3 ScreenPoint(GameObject go)
	{
		Camera cam = null;
		for (Transform t = go.transform; t != null && cam == null; t = t.parent)
			cam = t.GetComponent<Camera>();
		if (cam == null)
			cam = Camera.mainCamera;
		Vector3 p = cam.WorldToScreenPoint(go.transform.position);
		return new Vector3(p.x, p.y, 0);
	}

	// Presses and releases the mouse over the active object of that name, then runs half a second, the time a
	// player takes before the next tap; false if there is none.
	public static bool Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			return false;
		Vector3 p = ScreenPoint(go);
		Input.SetMouse(p, true);
		Step();
		Input.SetMouse(p, false);
		Wait(0.5f);
		return true;
	}

	// Presses the mouse (over the active object of that name when given) and runs a frame.
	public static void Down(string name = null)
	{
		Input.SetMouse(name == null ? Input.mousePosition : ScreenPoint(GameObject.Find(name)), true);
		Step();
	}

	// Releases the mouse and runs a frame.
	public static void Up()
	{
		Input.SetMouse(Input.mousePosition, false);
		Step();
	}

	// A horizontal drag across the middle of the screen by dx world units (negative: to the left), a frame after
	// the press and after the release. A drag to the left turns a scrolled screen to its next page.
	public static void Swipe(float dx)
	{
		Camera cam = Camera.mainCamera;
		Vector3 from = cam.WorldToScreenPoint(cam.transform.position);
		Vector3 to = cam.WorldToScreenPoint(cam.transform.position + new Vector3(dx, 0, 0));
		Input.SetMouse(new Vector3(from.x, from.y, 0), true);
		Step();
		Input.SetMouse(new Vector3(to.x, to.y, 0), false);
		Step();
	}

	// Presses a key and runs a frame.
	public static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Step();
	}

	// The text an object shows: its GUIText, TextMesh or CLabelAtlas string; null if it has none.
	public static string Text(GameObject go)
	{
		GUIText gt = go.GetComponent<GUIText>();
		if (gt != null)
			return gt.text;
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm != null)
			return tm.text;
		CLabelAtlas label = go.GetComponent<CLabelAtlas>();
		if (label != null)
			return label.text;
		return null;
	}

	// "NAME active=True pos=(x, y, z) material=... texture=... text=..." or "NAME not found": the art is its renderer's
	// material and the texture shown (its GUITexture's, else the material's), where they have a name.
	public static string Show(string name)
	{
		GameObject go = Find(name);
		if (go == null)
			return name + " not found";
		Vector3 p = go.transform.position;
		string s = name + " active=" + go.activeInHierarchy + " pos=(" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ")";
		Renderer renderer = go.GetComponent<Renderer>();
		Material material = renderer == null ? null : renderer.sharedMaterial;
		if (material != null && !string.IsNullOrEmpty(material.name))
			s += " material=" + material.name;
		GUITexture gui = go.GetComponent<GUITexture>();
		Texture texture = gui != null ? gui.texture : material == null ? null : material.mainTexture;
		if (texture != null && !string.IsNullOrEmpty(texture.name))
			s += " texture=" + texture.name;
		string text = Text(go);
		if (text != null)
			s += " text=" + text;
		return s;
	}

	// The saved data, one "KEY<tab>VALUE" a line.
	public static string Prefs()
	{
		PlayerPrefs.Save();
		if (PlayerPrefs.filePath == null || !File.Exists(PlayerPrefs.filePath))
			return "";
		return File.ReadAllText(PlayerPrefs.filePath).TrimEnd();
	}

	// Runs one typed command; false for quit. Unknown commands and errors are reported, not thrown.
	public static bool Command(string line)
	{
		string[] parts = line.Trim().Split((char[])null, 2, System.StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return true;
		string arg = parts.Length > 1 ? parts[1].Trim() : null;
		try
		{
			switch (parts[0])
			{
				case "tap":
					if (!Tap(arg))
						Output(Missing(arg));
					break;
				case "down":
					if (arg != null && GameObject.Find(arg) == null)
						Output(Missing(arg));
					else
						Down(arg);
					break;
				case "up":
					Up();
					break;
				case "swipe":
					Swipe(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "key":
					if (arg == "escape")
						Key(KeyCode.Escape);
					else
						Output("unknown key " + arg);
					break;
				case "wait":
					Wait(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "show":
					Output(Show(arg));
					break;
				case "prefs":
					Output(Prefs());
					break;
				case "quit":
					return false;
				default:
					Output("commands: tap NAME, down [NAME], up, swipe DX, key escape, wait SECONDS, show NAME, prefs, quit");
					break;
			}
		}
		catch (System.Exception e)
		{
			Output("error: " + e);
		}
		return true;
	}

	static string Missing(string name)
	{
		return name + (Find(name) == null ? " not found" : " is not active");
	}

	static string F(float v)
	{
		return v.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
