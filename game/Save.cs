using UnityEngine;

/// <summary>
/// Progress saves, written to PlayerPrefs at once so they outlive a quit.
/// </summary>
public static class Save
{
	public static void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}
