// Stand-in for the Unity engine (not Unity itself): Time, Screen, Debug, Application, Resources,
// PlayerPrefs and the coroutine yield types. The frames that drive them are run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		/// <summary>Scaled game time in seconds.</summary>
		public static float time { get { return (float)now; } }
		/// <summary>Scaled seconds of the current frame (the fixed step inside FixedUpdate).</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;

		public static void Log(object message) { Host.Print(Convert.ToString(message)); }

		public static void LogError(object message) { Host.Print("ERROR " + message); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>At the end of the frame: every object not kept by DontDestroyOnLoad goes, and the
		/// scene registered under that name is built.</summary>
		public static void LoadLevel(string name) { Host.levelToLoad = name; }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object prefab;
			return Host.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	/// <summary>Kept in the file the host names (Host.UsePrefsFile), so a later start sees it.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string path;

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Debug.Log("PlayerPrefs " + key + " = " + value);
		}

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (path == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}

		internal static void Read()
		{
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				int split = line.LastIndexOf('=');
				int value;
				if (split > 0 && int.TryParse(line.Substring(split + 1), out value))
					values[line.Substring(0, split)] = value;
			}
		}
	}

	public class YieldInstruction { }

	/// <summary>Waits scaled game time: nothing waits out while Time.timeScale is 0.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int yieldFrame;
		internal double resumeAt;
		internal Coroutine waitFor;
	}
}
