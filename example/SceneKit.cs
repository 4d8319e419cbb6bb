using UnityEngine;

// Small builders for the host's scene: objects, buttons, labels, cameras, sprite managers and sprites,
// with blank placeholder art (textures, clips, materials, atlas texts listing the frames in use).
public static class SceneKit
{
	// Atlas frames default to this size in pixels; Frame() gives one its own size.
	public const int FrameSize = 64;

	public static GameObject Make(string name, Transform parent, Vector3 localPos)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = localPos;
		return go;
	}

	public static GameObject Make(string name, Transform parent)
	{
		return Make(name, parent, Vector3.zero);
	}

	// A tappable GUI element: BoxCollider (w x h world units) + GUIItem.
	public static GameObject Button(string name, Transform parent, Vector3 localPos, float w, float h)
	{
		GameObject go = Make(name, parent, localPos);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 1);
		go.AddComponent<GUIItem>();
		return go;
	}

	public static GameObject Button(string name, Transform parent, Vector3 localPos)
	{
		return Button(name, parent, localPos, 1, 0.6f);
	}

	// An object with a GUIText.
	public static GameObject Label(string name, Transform parent, Vector3 localPos, string text = "")
	{
		GameObject go = Make(name, parent, localPos);
		GUIText t = go.AddComponent<GUIText>();
		t.text = text;
		t.material = Mat();
		return go;
	}

	// An object with a TextMesh (and a MeshRenderer).
	public static GameObject Text3D(string name, Transform parent, Vector3 localPos, string text = "")
	{
		GameObject go = Make(name, parent, localPos);
		go.AddComponent<MeshRenderer>().material = Mat();
		go.AddComponent<TextMesh>().text = text;
		return go;
	}

	// An object with a MeshRenderer and a blank material (a quad drawn with a texture in Unity).
	public static GameObject Quad(string name, Transform parent, Vector3 localPos)
	{
		GameObject go = Make(name, parent, localPos);
		Material m = Mat();
		m.mainTexture = Tex();
		go.AddComponent<MeshRenderer>().material = m;
		return go;
	}

	// A sprite manager: LinkedSpriteManager with a blank material + SpriteAtlasDataHandler whose atlas text lists the frames.
	// SpriteObj() adds any frame it uses that the atlas lacks.
	public static GameObject SpriteManager(string name, Transform parent, params string[] frames)
	{
		GameObject go = Make(name, parent, Vector3.zero);
		LinkedSpriteManager lsm = go.AddComponent<LinkedSpriteManager>();
		Material m = Mat();
		m.mainTexture = Tex();
		lsm.material = m;
		SpriteAtlasDataHandler h = go.AddComponent<SpriteAtlasDataHandler>();
		h._spriteAtlastextAsset = Atlas(frames);
		return go;
	}

	// Atlas text: one frame a line, "NAME X Y W H", frames laid side by side, FrameSize pixels square.
	public static TextAsset Atlas(params string[] frames)
	{
		string text = "";
		for (int i = 0; i < frames.Length; i++)
			text += frames[i] + " " + (i * FrameSize) + " 0 " + FrameSize + " " + FrameSize + "\n";
		return new TextAsset(text);
	}

	// Adds (or resizes) a frame of the sprite manager's atlas with the given pixel size.
	public static void Frame(GameObject spriteManager, string frame, int w, int h)
	{
		SpriteAtlasDataHandler handler = spriteManager.GetComponent<SpriteAtlasDataHandler>();
		string text = "";
		int next = 0;
		foreach (string line in handler._spriteAtlastextAsset.text.Split('\n'))
		{
			if (line.Trim() == "")
				continue;
			string[] parts = line.Split(' ');
			if (parts[0] == frame)
				continue;
			text += line + "\n";
			next = System.Math.Max(next, int.Parse(parts[1]) + int.Parse(parts[3]));
		}
		text += frame + " " + next + " 0 " + w + " " + h + "\n";
		handler._spriteAtlastextAsset = new TextAsset(text);
	}

	public static bool HasFrame(GameObject spriteManager, string frame)
	{
		SpriteAtlasDataHandler handler = spriteManager.GetComponent<SpriteAtlasDataHandler>();
		foreach (string line in handler._spriteAtlastextAsset.text.Split('\n'))
			if (line.Split(' ')[0] == frame)
				return true;
		return false;
	}

	// Makes sure each frame is in the manager's atlas (FrameSize square when new).
	public static void Frames(GameObject spriteManager, params string[] frames)
	{
		foreach (string f in frames)
			if (f != null && f != "" && !HasFrame(spriteManager, f))
				Frame(spriteManager, f, FrameSize, FrameSize);
	}

	// A sprite object: SpriteData wired to the manager and its atlas; its frame and the animations' frames join the atlas.
	public static GameObject SpriteObj(string name, Transform parent, Vector3 localPos, GameObject spriteManager, string frame, params AnimationData[] anims)
	{
		GameObject go = Make(name, parent, localPos);
		SpriteData sd = go.AddComponent<SpriteData>();
		sd._SpriteManager = spriteManager.GetComponent<LinkedSpriteManager>();
		sd._SpriteAtlasDataHandler = spriteManager.GetComponent<SpriteAtlasDataHandler>();
		sd._SpriteFrameName = frame;
		sd._ArrAnimationdata = anims;
		Frames(spriteManager, frame);
		foreach (AnimationData a in anims)
			Frames(spriteManager, a._FrameNames);
		return go;
	}

	public static AnimationData Anim(string name, bool loop, float fps, params string[] frames)
	{
		AnimationData a = new AnimationData();
		a._AnimationName = name;
		a._loop = loop;
		a._fps = fps;
		a._FrameNames = frames;
		return a;
	}

	// Frame names "prefix1..prefixN" + suffix, e.g. Seq("fly_", 1, 4, ".png").
	public static string[] Seq(string prefix, int first, int last, string suffix)
	{
		string[] arr = new string[last - first + 1];
		for (int i = first; i <= last; i++)
			arr[i - first] = prefix + i + suffix;
		return arr;
	}

	public static Texture2D Tex()
	{
		return new Texture2D(4, 4);
	}

	// Blank textures named for the art they stand for.
	public static Texture2D[] Textures(params string[] names)
	{
		Texture2D[] textures = new Texture2D[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			textures[i] = Tex();
			textures[i].name = names[i];
		}
		return textures;
	}

	public static AudioClip Clip()
	{
		return new AudioClip();
	}

	public static Material Mat()
	{
		return new Material();
	}

	// Orthographic camera (size 5) at z -10 with an AudioSource; tagged "MainCamera" when main.
	public static GameObject Camera(string name, Transform parent, bool main)
	{
		GameObject go = Make(name, parent, new Vector3(0, 0, -10));
		UnityEngine.Camera cam = go.AddComponent<UnityEngine.Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 5;
		go.AddComponent<AudioSource>();
		if (main)
			go.tag = "MainCamera";
		return go;
	}

	// A screen manager holding the given screens (made children of it) in _GUIItmManagerArr.
	public static ScreenManager Manager(string name, Transform parent, Vector3 localPos, params GameObject[] screens)
	{
		GameObject go = Make(name, parent, localPos);
		ScreenManager sm = go.AddComponent<ScreenManager>();
		Screens(sm, screens);
		return sm;
	}

	// Sets the manager's screens (made children of it, keeping their local positions); all but the first start inactive.
	public static void Screens(ScreenManager sm, params GameObject[] screens)
	{
		foreach (GameObject s in screens)
		{
			if (s.transform.parent != sm.transform)
			{
				Vector3 lp = s.transform.localPosition;
				s.transform.parent = sm.transform;
				s.transform.localPosition = lp;
			}
		}
		for (int i = 1; i < screens.Length; i++)
			screens[i].SetActive(false);
		sm._GUIItmManagerArr = screens;
	}

	// A screen: an object with screen script T (a GUIItemsManager subclass); returns the script.
	public static T Page<T>(string name, Transform parent, Vector3 localPos) where T : Component, new()
	{
		return Make(name, parent, localPos).AddComponent<T>();
	}
}
