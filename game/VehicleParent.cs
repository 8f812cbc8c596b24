using UnityEngine;

/// <summary>
/// A drivable vehicle. It moves itself each physics step from the drive messages GameControls
/// forwards (not while its Rigidbody is kinematic), and Respawn puts it back, stopped, where the
/// scene started it.
/// </summary>
public class VehicleParent : MonoBehaviour {

public float topSpeed = 25f;
public float boostFactor = 1.5f;
public float acceleration = 8f;
public float brakeForce = 30f;
//Degrees a second at top speed
public float turnSpeed = 60f;

[System.NonSerialized]
public float speed;
[System.NonSerialized]
public bool handBrake;
protected float steer;
protected float throttle;
protected bool boost;
Vector3 startPosition;
Quaternion startRotation;

void Awake() {
	RecordStart();
}

protected void RecordStart() {
	startPosition = transform.position;
	startRotation = transform.rotation;
}

public void Respawn() {
	transform.position = startPosition;
	transform.rotation = startRotation;
	speed = 0;
	handBrake = false;
	boost = false;
	OnLeftJoystickUp();
}

void OnMoveLeftJoystickX(float x) {
	steer = x;
}

//Forward to drive, back to brake and then reverse
void OnMoveLeftJoystickY(float y) {
	throttle = y;
}

protected void OnLeftJoystickUp() {
	steer = 0;
	throttle = 0;
}

void OnBoost() {
	boost = true;
}

void OnStopBoost() {
	boost = false;
}

void OnHandBreak() {
	handBrake = true;
}

void OnStopHandBreak() {
	handBrake = false;
}

//Rights the vehicle: same position and heading, no roll or pitch
void OnFlipVehicle() {
	Vector3 f = transform.forward;
	transform.rotation = Quaternion.LookRotation(new Vector3(f.x, 0, f.z));
}

protected virtual bool CanMove() {
	return rigidbody == null || !rigidbody.isKinematic;
}

void FixedUpdate() {
	if(CanMove())
		Move(Time.deltaTime);
}

protected virtual void Move(float dt) {
	if(handBrake || throttle * speed < 0)
		speed = Mathf.MoveTowards(speed, 0, brakeForce * dt);
	else
		speed = Mathf.MoveTowards(speed, throttle * topSpeed * (boost ? boostFactor : 1f), acceleration * dt);
	transform.rotation = Quaternion.Euler(0, steer * turnSpeed * dt * speed / topSpeed, 0) * transform.rotation;
	transform.position = transform.position + transform.forward * (speed * dt);
}
}
