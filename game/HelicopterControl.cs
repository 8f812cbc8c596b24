using UnityEngine;

/// <summary>
/// The helicopter, only while boarded: the left stick climbs (y) and turns (x), the right stick
/// flies forward (y) and sideways (x).
/// </summary>
public class HelicopterControl : VehicleParent {

public float climbSpeed = 8f;
float forward;
float side;
bool helicopterEnabled;

void enableHelicopter() {
	helicopterEnabled = true;
}

void disableHelicopter() {
	helicopterEnabled = false;
	OnLeftJoystickUp();
	OnRightJoystickUp();
}

void OnMoveRightJoystickX(float x) {
	side = x;
}

void OnMoveRightJoystickY(float y) {
	forward = y;
}

void OnRightJoystickUp() {
	side = 0;
	forward = 0;
}

protected override bool CanMove() {
	return helicopterEnabled;
}

protected override void Move(float dt) {
	transform.rotation = Quaternion.Euler(0, steer * turnSpeed * dt, 0) * transform.rotation;
	Vector3 f = transform.forward;
	Vector3 right = new Vector3(f.z, 0, -f.x);
	transform.position = transform.position + (f * forward + right * side) * (topSpeed * dt) + Vector3.up * (throttle * climbSpeed * dt);
}
}
