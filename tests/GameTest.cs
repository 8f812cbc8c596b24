using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on the example's own scenes, reset before and after; a script exception logged
/// on the way fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		Host.Output = null;
		Scenes.Register();
	}

	public void Dispose()
	{
		List<string> faults = Host.Log.FindAll(line => line.StartsWith("Exception"));
		Host.Reset();
		Assert.Empty(faults);
	}

	/// <summary>Typed commands, as a player gives them to the example.</summary>
	protected static void Play(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	protected static GameObject Obj(string nameOrPath) { return Host.Find(nameOrPath); }

	/// <summary>The City loaded with that mission saved, its opening dialogue over.</summary>
	protected static void StartCity(int mission)
	{
		Save.SaveInt("missionData", mission);
		Application.LoadLevel("City");
		Host.Frame();
		Host.Run(mission == 1 ? 11f : 7f);
	}

	protected static void Board(string trigger)
	{
		Play("enter TrafficAndPeds/Block1 PlayerMain", "enter " + trigger + " PlayerMain", "press EnterVehicleButton", "wait 3");
	}

	protected static int Count(string logStart)
	{
		return Host.Log.FindAll(line => line.StartsWith(logStart)).Count;
	}
}
