using UnityEngine;

/// <summary>
/// The boat: throttles and steers on the water from the left drive stick, only while boarded.
/// </summary>
public class BoatControl : VehicleParent {

bool boatEnabled;

//Sent by ControlsGame at the start of the scene
void initBoat() {
	RecordStart();
	boatEnabled = false;
}

void enableBoat() {
	boatEnabled = true;
}

void disableBoat() {
	boatEnabled = false;
	speed = 0;
	OnLeftJoystickUp();
}

protected override bool CanMove() {
	return boatEnabled;
}
}
