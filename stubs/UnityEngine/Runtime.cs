// Stand-in for the Unity engine (UnityEngine): time, input, screen, log, level loading and saved preferences.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, Escape, Space, Return }

	public static class Input
	{
		static bool mHeld, mPendingDown, mPendingUp, mDown, mUp;
		static readonly HashSet<KeyCode> mPendingKeys = new HashSet<KeyCode>(), mKeys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }

		/// <summary>
		/// Any button but 0 gives false in this stub, unlike Unity, where 1 and 2 are the right and
		/// middle mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mHeld; }
		public static bool GetKeyDown(KeyCode key) { return mKeys.Contains(key); }

		// Host: moves the pointer and presses or releases it; the press or release is seen in the next frame.
		public static void SetMouse(Vector3 screenPosition, bool down)
		{
			mousePosition = screenPosition;
			if (down && !mHeld) mPendingDown = true;
			if (!down && mHeld) mPendingUp = true;
			mHeld = down;
		}

		// Host: the key is seen as pressed in the next frame.
		public static void PressKey(KeyCode key) { mPendingKeys.Add(key); }

		internal static void NextFrame()
		{
			mDown = mPendingDown; mUp = mPendingUp;
			mPendingDown = mPendingUp = false;
			mKeys.Clear(); mKeys.UnionWith(mPendingKeys); mPendingKeys.Clear();
		}

		internal static void Reset() { mHeld = mPendingDown = mPendingUp = mDown = mUp = false; mPendingKeys.Clear(); mKeys.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, settable fields here; in Unity, width and height are read-only and follow the
		/// window.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}

	public static class Debug
	{
		public static void Log(object message) { if (Engine.Log != null) Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	public static class Application
	{
		// As in Unity, the level is thrown away and loaded at the end of the frame.
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> mValues = new Dictionary<string, string>();
		static string mFilePath;

		// Host: where the preferences are kept between runs; setting it loads that file.
		public static string filePath
		{
			get { return mFilePath; }
			set
			{
				mFilePath = value;
				mValues.Clear();
				if (value != null && File.Exists(value))
					foreach (string line in File.ReadAllLines(value))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) mValues[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
			}
		}

		public static bool HasKey(string key) { return mValues.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string s; int v;
			return mValues.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			string s; float v;
			return mValues.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static string GetString(string key) { string s; return mValues.TryGetValue(key, out s) ? s : ""; }
		public static void SetInt(string key, int value) { mValues[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { mValues[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { mValues[key] = value; }
		public static void DeleteAll() { mValues.Clear(); }

		public static void Save()
		{
			if (mFilePath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in mValues) lines.Add(kv.Key + "\t" + kv.Value);
			lines.Sort(System.StringComparer.Ordinal);
			File.WriteAllLines(mFilePath, lines);
		}
	}
}
