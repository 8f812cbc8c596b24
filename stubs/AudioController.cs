// Stand-in for ClockStone Audio Toolkit's AudioController (not the toolkit itself): it keeps which
// audio IDs play and logs each start and stop; no sound is made, and a cue plays until stopped.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	static readonly HashSet<string> playing = new HashSet<string>();

	public static void Play(string audioID)
	{
		playing.Add(audioID);
		Debug.Log("audio play " + audioID);
	}

	public static void Stop(string audioID)
	{
		if (playing.Remove(audioID))
			Debug.Log("audio stop " + audioID);
	}

	public static bool IsPlaying(string audioID) { return playing.Contains(audioID); }

	internal static void Reset() { playing.Clear(); }
}
