// Stand-in for ClockStone Audio Toolkit's AudioController (not the toolkit itself): it keeps which
// audio IDs play and logs each start and stop; no sound is made. A cue whose clip length the host
// registered ends by itself once that much unscaled time has passed; any other cue plays until
// stopped.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	static readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
	/// <summary>Each cue started and the unscaled time at which it ends.</summary>
	static readonly Dictionary<string, double> playing = new Dictionary<string, double>();

	/// <summary>A one-shot cue's clip length in seconds, as the host's asset data gives it.</summary>
	public static void RegisterLength(string audioID, float seconds) { lengths[audioID] = seconds; }

	public static void Play(string audioID)
	{
		float length;
		playing[audioID] = lengths.TryGetValue(audioID, out length) ? Now() + length : double.PositiveInfinity;
		Debug.Log("audio play " + audioID);
	}

	public static void Stop(string audioID)
	{
		if (IsPlaying(audioID))
			Debug.Log("audio stop " + audioID);
		playing.Remove(audioID);
	}

	public static bool IsPlaying(string audioID)
	{
		double end;
		return playing.TryGetValue(audioID, out end) && Now() < end;
	}

	/// <summary>Unscaled seconds since the start: sound goes on while the game is paused.</summary>
	static double Now() { return Time.frameCount * (double)Host.frameTime; }

	internal static void Reset()
	{
		playing.Clear();
		lengths.Clear();
	}
}
