using UnityEngine;

/// <summary>
/// The saved game, kept in PlayerPrefs under the callers' keys; a key never set reads as 0.
/// </summary>
public static class DataHandlerScript
{
	public static int GetDataInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static float GetDataFloat(string key)
	{
		return PlayerPrefs.GetFloat(key);
	}

	public static void SetData(string key, int val)
	{
		PlayerPrefs.SetInt(key, val);
	}

	public static void SetData(string key, float val)
	{
		PlayerPrefs.SetFloat(key, val);
	}
}
