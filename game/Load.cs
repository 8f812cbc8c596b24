using UnityEngine;

/// <summary>
/// Reads what Save wrote; 0 when the key was never saved.
/// </summary>
public static class Load
{
	public static int LoadInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}
}
