using UnityEngine;

/// <summary>
/// DrivingCam and TruckCam: the right drive stick turns the camera, yaw with x and pitch with y.
/// </summary>
public class DriveCamera : MonoBehaviour {

public float maxYaw = 180f;
public float maxPitch = 45f;
float yaw;
float pitch;

void OnMoveRightJoystickX(float x) {
	yaw = x * maxYaw;
	transform.localEulerAngles = new Vector3(pitch, yaw, 0);
}

void OnMoveRightJoystickY(float y) {
	pitch = -y * maxPitch;
	transform.localEulerAngles = new Vector3(pitch, yaw, 0);
}
}
