/*
 * Plays story and world events in the City: mission markers that start dialogues, a truck
 * delivery, the final arrest, district blocks that wake their traffic, the dialogue queue and
 * pause. Tests choose the saved mission with StartCity and count the host log's dialogue lines to
 * see what played.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	[Fact]
	public void InformantOnFootPlaysBill1WhichStartsMissionOne()
	{
		StartCity(1);
		// The block is entered before the marker, as Board does with Block1.
		Play("enter TrafficAndPeds/Block5 PlayerMain", "enter MissionMarkerInformant PlayerMain");
		Assert.Equal(1, Count("dialogue Bill1"));
		Assert.True(Obj("CutsceneCamera").active);
		Assert.False(Obj("LPlayerjoystick").active);
		// The Bill1 dialogue moves the player to x -46.63, with the cutscene camera on and the
		// stick hidden.
		Assert.Equal(-46.63f, Obj("PlayerMain").transform.position.x, 2);
		// By 6 seconds the dialogue is over: mission one's enemy and limo are out and the controls
		// are back.
		Play("wait 6");
		Assert.True(Obj("EnemyM1_0").active);
		Assert.True(Obj("Limo_0").active);
		Assert.True(Obj("LPlayerjoystick").active);
		Assert.False(Obj("CutsceneCamera").active);
	}

	[Fact]
	public void CharacterMarkersIgnoreThePlayerInAVehicle()
	{
		StartCity(1);
		Board("CarTrigger");
		Play("enter TrafficAndPeds/Block5 PlayerMain", "enter MissionMarkerInformant PlayerMain");
		// The marker is entered while the player rides the car, so no dialogue may start.
		Assert.Equal(0, Count("dialogue Bill1"));
	}

	[Fact]
	public void DeliveringTheBigTruckPassesItsMission()
	{
		StartCity(4);
		Play("enter TrafficAndPeds/Block6 PlayerMain", "enter MissionMarkerGangster2 PlayerMain", "wait 6");
		Assert.True(Obj("TruckMarker").active);
		Play("enter TruckBTrigger PlayerMain", "press EnterVehicleButton", "wait 3");
		Assert.True(Obj("TruckCam").active);
		Assert.True(Obj("DropOffText").active);
		// The truck cab, not the player, enters the drop-off marker, since the player rides
		// inside. Passing the mission leaves the player without a parent.
		Play("enter MissionMarkerBigTruck TruckB/TruckCab", "wait 2");
		Assert.Equal(5, Load.LoadInt("missionData"));
		Assert.True(Obj("MissionPassed").active);
		Assert.False(Obj("MissionMarkerBigTruck").active);
		Assert.Null(Obj("PlayerMain").transform.parent);
	}

	[Fact]
	public void DialogueEndLeavesTheInformantAndDropOffMarkersHiddenAtMissionTen()
	{
		StartCity(10);
		// At mission 10 only the skip-intro dialogue runs. Its end must hide every listed marker
		// except Gangster2.
		Assert.Equal(1, Count("dialogue SkipIntro(Clone) ends"));
		foreach (string marker in new[] { "Informant", "BigTruck", "Van", "Helli", "Boat" })
			Assert.False(Obj("MissionMarker" + marker).active);
		Assert.True(Obj("MissionMarkerGangster2").active);
	}

	[Fact]
	public void ArrestingCharlieEndsTheStoryAndResetsTheSave()
	{
		StartCity(11);
		Play("enter MissionMarkerCharlie PlayerMain");
		Assert.Equal(1, Count("dialogue Arrest"));
		Play("wait 6");
		Assert.True(Obj("EndText").active);
		Assert.True(Obj("QuitButton").active);
		// The arrest resets the saved mission to 1.
		Assert.Equal(1, Load.LoadInt("missionData"));
	}

	[Fact]
	public void EnteringABlockWakesItsTrafficAndNamesTheDistrict()
	{
		StartCity(2);
		// Block1's traffic is awake from the start, and Block2's sleeps until the player enters
		// that block.
		Assert.True(Obj("TrafficAndPeds/Block1/Vehicles/TrafficCar").active);
		GameObject traffic = Obj("TrafficAndPeds/Block2/Vehicles/TrafficCar");
		Assert.False(traffic.active);
		Play("enter TrafficAndPeds/Block2 PlayerMain");
		Assert.True(traffic.active);
		Assert.Equal("Park Ave", Obj("LocationLabel").GetComponent<dfLabel>().Text);
		Assert.True(Obj("LocationLabel").active);
		// The district label shows Park Ave for less than 5 seconds. Leaving the block puts its
		// traffic back to sleep.
		Play("wait 5");
		Assert.False(Obj("LocationLabel").active);
		Play("exit TrafficAndPeds/Block2 PlayerMain");
		Assert.False(traffic.active);
	}

	[Fact]
	public void DialogueRequestsAreDroppedWhileOnePlays()
	{
		StartCity(2);
		GameObject manager = Obj("DialogueManager");
		manager.SendMessage("playDialogue", "Bill2");
		Play("wait 0.1");
		// Bill2 is already playing, so the Marcus1 request and the unknown name are dropped. Only
		// Bill2 starts, and the money bag is expected active after the 7 seconds.
		manager.SendMessage("playDialogue", "Marcus1");
		manager.SendMessage("playDialogue", "NoSuchDialogue");
		Play("wait 7");
		Assert.Equal(1, Count("dialogue Bill2(Clone) starts"));
		Assert.Equal(0, Count("dialogue Marcus1"));
		Assert.True(Obj("dollarBills.3_0").active);
	}

	[Fact]
	public void PauseFreezesGameTimeUntilResumed()
	{
		StartCity(2);
		Play("click ControlsGame onSelectMenu");
		Assert.True(Obj("ResumeButton").active);
		// While paused, 6 seconds of waiting must not hide the label. After resuming, 5 seconds
		// do.
		Play("enter TrafficAndPeds/Block2 PlayerMain", "wait 6");
		Assert.True(Obj("LocationLabel").active);
		Play("click ControlsGame onResumeGame", "wait 5");
		Assert.False(Obj("LocationLabel").active);
		Assert.False(Obj("ResumeButton").active);
	}
}
