/*
 * Drives the main menu through its click handlers, as the player clicks them. It checks which
 * level loads, what the save holds afterwards, which screens show and whether quit was requested.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void NewGameSavesMissionOneAndPlaysTheIntro()
	{
		// A stale save of 7 shows that New Game overwrites it with mission 1 instead of keeping
		// it.
		PlayerPrefs.SetInt("missionData", 7);
		Program.Start();
		Play("click MainMenu OnShowSelectScreen", "click MainMenu OnShowNewOrLoadScreen", "click MainMenu OnStartNewGame", "wait 1");
		Assert.Equal(1, Load.LoadInt("missionData"));
		Assert.Equal("City", Application.loadedLevelName);
		Assert.Null(Obj("UIMenu"));
		Assert.True(Obj("CutsceneCamera").active);
		Assert.False(Obj("LPlayerjoystick").active);
		Play("wait 10");
		Assert.False(Obj("CutsceneCamera").active);
		Assert.True(Obj("LPlayerjoystick").active);
		Assert.True(Obj("MissionMarkerInformant").active);
	}

	[Fact]
	public void ContinueKeepsTheMissionSavedByAnEarlierRun()
	{
		string file = Path.GetTempFileName();
		// Host.Reset stands for quitting the game. Only the prefs file carries mission 2 into the
		// new run, because the same file is named again before Start.
		Host.UsePrefsFile(file);
		Save.SaveInt("missionData", 2);
		Host.Reset();
		Scenes.Register();
		Host.UsePrefsFile(file);
		Program.Start();
		Play("click MainMenu OnShowSelectScreen", "click MainMenu OnShowNewOrLoadScreen", "click MainMenu OnContinueGame", "wait 1");
		// The temporary file is deleted before any assert, so a failing assert cannot leave it
		// behind.
		File.Delete(file);
		Assert.Equal(1, Count("dialogue SkipIntro"));
		Obj("PlayerMain").SendMessage("OnSetMission", 2);
		Assert.True(Obj("dollarBills.3_0").active);
		Assert.Equal(2, Load.LoadInt("missionData"));
	}

	[Fact]
	public void FreeRideLoadsFreeRoamWithoutTouchingTheSave()
	{
		PlayerPrefs.SetInt("missionData", 1);
		Program.Start();
		Play("click MainMenu OnShowSelectScreen", "click MainMenu OnStartFreeRideModeGame", "wait 1");
		Assert.Equal("CityFreeRoam", Application.loadedLevelName);
		Assert.Equal(1, Count("dialogue FreeRoam"));
		Assert.Equal(0, Count("dialogue Intro"));
		// Free ride must leave the saved mission at 1, the value set before the menu opened.
		Assert.Equal(1, Load.LoadInt("missionData"));
	}

	[Fact]
	public void QuitScreenAsksFirstAndBackRestoresTheMainScreen()
	{
		Program.Start();
		Play("click MainMenu OnShowQuitScreen");
		Assert.False(Obj("UIMenu/mainScreen/Start").active);
		Assert.True(Obj("Yes").active);
		Play("click MainMenu OnBackToMainMenu");
		Assert.True(Obj("UIMenu/mainScreen/Start").active);
		Assert.False(Obj("Yes").active);
		// Opening the quit screen and going back leave QuitRequested false. Only OnExitGame sets
		// it, through Application.Quit.
		Assert.False(Host.QuitRequested);
		Play("click MainMenu OnExitGame");
		Assert.True(Host.QuitRequested);
	}
}
