/*
 * Boards the City's vehicles through their triggers and drives them with the on-screen sticks and
 * buttons. It checks the controls and cameras shown, the player's parenting, the physics flag,
 * brake lights, sounds, tire marks and the respawn of a left car. Most tests load mission 2 and
 * board through GameTest's Board helper, which enters Block1, then the trigger, presses the enter
 * button and waits 3 seconds.
 */
using UnityEngine;
using Xunit;

public class VehicleTests : GameTest
{
	/// <summary>
	/// Looked up by name on every access, so each assert reads the object found at that moment.
	/// </summary>
	static GameObject Car { get { return Obj("Idle Car"); } }

	[Fact]
	public void BoardingTheCarFromItsTriggerShowsTheDriveControls()
	{
		StartCity(2);
		Board("CarTrigger");
		// currentVehicle names the boarded vehicle; the car from CarTrigger is Car1.
		Assert.Equal("Car1", Obj("GlobalControl").GetComponent<ControlScript>().currentVehicle);
		Assert.True(Car.active);
		Assert.False(Car.rigidbody.isKinematic);
		Assert.True(Obj("LDriveJoystick").active);
		Assert.True(Obj("ExitVehicleButton").active);
		Assert.True(Obj("DrivingCam").active);
		Assert.False(Obj("PlayerCam").active);
		// While driving, the player is parented to playerCarParent, so it rides with the car. The
		// check at the next test's x assert depends on this.
		Assert.Same(Obj("playerCarParent").transform, Obj("PlayerMain").transform.parent);
	}

	[Fact]
	public void OnlyThePlayerLeavingTheTriggerTakesTheEnterButtonAway()
	{
		StartCity(2);
		// A traffic car leaving the trigger must not hide the enter button; only the player
		// leaving it does.
		Play("enter TrafficAndPeds/Block1 PlayerMain", "enter CarTrigger PlayerMain", "exit CarTrigger TrafficAndPeds/Block1/Vehicles/TrafficCar");
		Assert.True(Obj("EnterVehicleButton").active);
		Play("exit CarTrigger PlayerMain");
		Assert.False(Obj("EnterVehicleButton").active);
	}

	[Fact]
	public void LeftStickDrivesTheCarAndTheBrakeLightsFollowIt()
	{
		StartCity(2);
		Board("CarTrigger");
		Vector3 start = Car.transform.position;
		Play("stick LDriveJoystick 0 1", "wait 2");
		Vector3 moved = Car.transform.position - start;
		// Full forward on the stick for 2 seconds is expected to move the car more than 5 units
		// along both x and z.
		Assert.True(moved.x > 5f && moved.z > 5f);
		Assert.Equal(Obj("playerCarParent").transform.position.x, Obj("PlayerMain").transform.position.x, 2);
		Assert.False(Obj("BreakLightL").renderer.enabled);
		// Pulling back lights the brake lights. With x at 0.7 the right light is expected off, and
		// ending the stick touch turns the left one off again.
		Play("stick LDriveJoystick 0.3 -0.8");
		Assert.True(Obj("BreakLightL").renderer.enabled);
		Play("stick LDriveJoystick 0.7 -0.8");
		Assert.False(Obj("BreakLightR").renderer.enabled);
		Play("stick LDriveJoystick 0 -1", "stickend LDriveJoystick");
		Assert.False(Obj("BreakLightL").renderer.enabled);
	}

	[Fact]
	public void BoostHandbrakeAndFlip()
	{
		StartCity(2);
		Board("CarTrigger");
		VehicleParent car = Car.GetComponent<VehicleParent>();
		Play("stick LDriveJoystick 0 1", "click ControlsGame onBoost", "wait 8");
		// Eight seconds of boost with the stick held forward must push the speed past topSpeed.
		Assert.True(car.speed > car.topSpeed);
		Play("click ControlsGame onStopBoost", "click ControlsGame OnHandbreak", "wait 2");
		// The handbrake brings the speed to exactly 0 within 2 seconds. Releasing
		// VehicleBreakButton lets the stick, still held forward, move the car again.
		Assert.Equal(0f, car.speed);
		Play("release VehicleBreakButton", "wait 1");
		Assert.True(car.speed > 0f);
		// Tilted to Euler 30, 45, 80. Flipping must give zero x and z rotation components and the
		// same y as Euler 0, 45, 0, so the 45 degree heading is kept while the car moves less than
		// 1 unit.
		Car.transform.rotation = Quaternion.Euler(30f, 45f, 80f);
		Vector3 position = Car.transform.position;
		Play("click ControlsGame OnFlipVehicle");
		Quaternion upright = Quaternion.Euler(0f, 45f, 0f);
		Assert.Equal(upright.y, Car.transform.rotation.y, 2);
		Assert.Equal(0f, Car.transform.rotation.x, 2);
		Assert.Equal(0f, Car.transform.rotation.z, 2);
		Assert.True(Vector3.Distance(position, Car.transform.position) < 1f);
	}

	[Fact]
	public void LeavingPutsThePlayerBesideTheCarAndItTurnsKinematicLater()
	{
		StartCity(2);
		Board("CarTrigger");
		Play("stick LDriveJoystick 0 1", "wait 2", "stickend LDriveJoystick", "press ExitVehicleButton");
		// The seat position is taken right at the exit press, before the player is moved off.
		Vector3 seat = Obj("playerCarParent").transform.position;
		Play("wait 2");
		Vector3 car = Car.transform.position;
		// After 2 seconds the player has no parent and stands within 3 units of the seat.
		Assert.Null(Obj("PlayerMain").transform.parent);
		Assert.True(Vector3.Distance(seat, Obj("PlayerMain").transform.position) < 3f);
		Assert.True(Obj("LPlayerjoystick").active);
		Assert.False(Obj("LDriveJoystick").active);
		Assert.Equal("", Obj("GlobalControl").GetComponent<ControlScript>().currentVehicle);
		Play("wait 2");
		// The exact x match shows that the left car does not drift in those 2 seconds. It stays
		// non-kinematic until 6.5 seconds more have passed, 10.5 seconds after the exit.
		Assert.Equal(car.x, Car.transform.position.x);
		Assert.False(Car.rigidbody.isKinematic);
		Play("wait 6.5");
		Assert.True(Car.rigidbody.isKinematic);
		Assert.EndsWith(", kinematic True", Program.Execute("show \"Idle Car\""));
	}

	[Fact]
	public void LeftCarRespawnsFiveSecondsLaterUnlessBoardedAgain()
	{
		StartCity(2);
		Board("CarTrigger");
		Play("stick LDriveJoystick 0 1", "wait 2", "stickend LDriveJoystick", "press ExitVehicleButton", "wait 2");
		// Once the car is left, CarTrigger is hidden, so boarding again goes through the car's own
		// BoardTrigger. That name is quoted because it holds a space.
		Assert.False(Obj("CarTrigger").active);
		Play("enter \"Idle Car/BoardTrigger\" PlayerMain", "press EnterVehicleButton", "wait 8");
		Assert.True(Car.active);
		Assert.True(Car.transform.position.z > -5f);
		Assert.Equal("Car1", Obj("GlobalControl").GetComponent<ControlScript>().currentVehicle);

		// The left car is still active 6 seconds after the exit and gone by 7. It is put back at z
		// -10 with CarTrigger shown again.
		Play("press ExitVehicleButton", "wait 6");
		Assert.True(Car.active);
		Play("wait 1");
		Assert.False(Car.active);
		Assert.Equal(-10f, Car.transform.position.z, 2);
		Assert.True(Obj("CarTrigger").active);
	}

	[Fact]
	public void OneShotCuesSoundAgainOnceTheirClipHasEnded()
	{
		StartCity(2);
		Board("CarTrigger");
		Play("click ControlsGame OnBeepHorn", "click ControlsGame OnBeepHorn");
		// Two horn clicks in a row give one play, since the first clip has not ended.
		Assert.Equal(1, Count("audio play AirHorn"));
		Play("press ExitVehicleButton", "wait 9");
		Board("CarTrigger");
		// Each boarding plays the ignition once, so two boardings give 2. A horn click after the 9
		// second wait sounds again.
		Assert.Equal(2, Count("audio play CarIgnition"));
		Play("click ControlsGame OnBeepHorn");
		Assert.Equal(2, Count("audio play AirHorn"));
	}

	[Fact]
	public void MotorcycleGetsItsDriveControls()
	{
		StartCity(2);
		Board("BikeTrigger");
		Assert.Equal("MotorCycle", Obj("GlobalControl").GetComponent<ControlScript>().currentVehicle);
		Assert.True(Obj("LDriveJoystick").active);
		Play("stick LDriveJoystick 0 -1");
		Assert.True(Obj("BreakLightBike").renderer.enabled);
	}

	[Fact]
	public void BoatAndHelicopterMoveOnlyWhileBoarded()
	{
		StartCity(2);
		GameObject boat = Obj("VehicleControl/Boat"), helicopter = Obj("VehicleControl/Helicopter");
		Vector3 boatStart = boat.transform.position;
		// Before boarding, an activated boat given stick input must keep its exact z after a
		// second of frames.
		boat.SetActive(true);
		boat.SendMessage("OnMoveLeftJoystickY", 1f);
		Host.Run(1f);
		Assert.Equal(boatStart.z, boat.transform.position.z);

		Play("enter TrafficAndPeds/Block5 PlayerMain", "enter TrafficAndPeds/Block5/Dynamics/Boat/BoatTrigger PlayerMain",
			"press EnterVehicleButton", "stick LDriveJoystick 0 1", "wait 2");
		Assert.True(boat.transform.position.z > boatStart.z + 5f);
		Assert.True(Obj("BoatCam").active);
		Play("press ExitVehicleButton");
		Vector3 left = boat.transform.position;
		boat.SendMessage("OnMoveLeftJoystickY", 1f);
		Play("wait 1");
		Assert.Equal(left.z, boat.transform.position.z);

		Vector3 heliStart = helicopter.transform.position;
		// Both drive sticks are pushed forward. Height and z must each grow by more than 5 in 2
		// seconds, with HelliCam rising too.
		Play("enter HelliTrigger PlayerMain", "press EnterVehicleButton", "stick LDriveJoystick 0 1", "stick RDriveJoystick 0 1", "wait 2");
		Assert.True(helicopter.transform.position.y > heliStart.y + 5f);
		Assert.True(Obj("HelliCam").transform.position.y > heliStart.y + 5f);
		Assert.True(helicopter.transform.position.z > heliStart.z + 5f);
		Play("press ExitVehicleButton", "wait 1.5");
		Vector3 landed = helicopter.transform.position;
		// After the exit and the 1.5 second wait, forcing the helicopter active and sending input
		// must leave its height unchanged.
		helicopter.SetActive(true);
		helicopter.SendMessage("OnMoveLeftJoystickY", 1f);
		Play("wait 1");
		Assert.Equal(landed.y, helicopter.transform.position.y);
	}

	[Fact]
	public void DrivingCameraRidesWithTheCarAndTheRightStickTurnsIt()
	{
		StartCity(2);
		Board("CarTrigger");
		Transform cam = Obj("DrivingCam").transform;
		Play("stick LDriveJoystick 0 1", "wait 2");
		Assert.True(Vector3.Distance(Car.transform.position, cam.position) < 10f);
		// The camera's rotation is measured relative to the car. Right stick x at 0.5 is expected
		// to give a 90 degree yaw, and y at 1 a 45 degree upward pitch, each compared on one
		// quaternion component to 3 decimals.
		Play("stick RDriveJoystick 0.5 0");
		Quaternion turned = Quaternion.Inverse(Car.transform.rotation) * cam.rotation;
		Assert.Equal(Quaternion.Euler(0f, 90f, 0f).y, turned.y, 3);
		Play("stick RDriveJoystick 0 1");
		turned = Quaternion.Inverse(Car.transform.rotation) * cam.rotation;
		Assert.Equal(Quaternion.Euler(-45f, 0f, 0f).x, turned.x, 3);
	}

	[Fact]
	public void SkidLaysATireMarkThatFadesAndIsDestroyed()
	{
		StartCity(2);
		Board("CarTrigger");
		// A handbrake at speed leaves a TireMark clone whose mesh has more than 10 vertex colours.
		// The mark is still there 2 seconds later and destroyed after 10.5 more.
		Play("stick LDriveJoystick 0 1", "wait 3", "click ControlsGame OnHandbreak", "wait 0.5");
		GameObject mark = Obj("TireMark(Clone)");
		Assert.True(mark.GetComponent<MeshFilter>().mesh.colors.Length > 10);
		Play("wait 2");
		Assert.True(mark.active);
		Play("wait 10.5");
		Assert.True(mark == null);
	}

	[Fact]
	public void OnePressIsHandledOnce()
	{
		StartCity(2);
		// A single press must fire exactly one shotgun shot, and a single exit press must play
		// CarTurnOff exactly once.
		Play("click PlayerMain onSelectShotgun", "press ShootButton");
		Assert.Equal(1, Count("shot Shotgun"));
		Board("CarTrigger");
		Play("press ExitVehicleButton");
		Assert.Equal(1, Count("audio play CarTurnOff"));
	}
}
