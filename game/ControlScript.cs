using UnityEngine;

public class ControlScript : MonoBehaviour {

/// <summary>
/// Empty while the player is on foot.
/// </summary>
public string currentVehicle = string.Empty;

//For use in other scripts.
public static float delta;
public static float fixedDelta;

public Transform mainCam;
public static Transform cam;
private bool automaticShift = true;
public GameObject title;

public static bool metricUnits;

public Transform hud;
public Material[] hudBoostMaterials; 
public static Material[] boostMaterials;

/// <summary>
/// Height threshold, in world units, for falling out of the level.
/// </summary>
public float fallLimit = -300;

public static Transform tireMark;

public Transform tireMarkObject; //Object to spawn

//-----Set up tire marks-----
public static int tireMarkLength;
//Variables for default values
public int tireMarkLengthSet = 100;
//-----
public static int tireMarkQuality;
//Variables for default values
public int tireMarkQualitySet = 10;
//-----
public static int tireMarkTime;
//Variables for default values
public int tireMarkTimeSet = 10000;
//-----

//Acceleration Axis
public static string accelAxisStatic;
//Gas Axis
public static string gasAxisStatic;
//Brake Axis
public string brakeAxis = "Brake";
public static string brakeAxisStatic;
//Steering Axis
public string steerAxis = "Horizontal";
public static string steerAxisStatic;
//Flip Axis
public string flipAxis  = "Vertical";
public static string flipAxisStatic;
//Roll Axis
public string rollAxis = "Roll";
public static string rollAxisStatic;
//Boost Button
public static string boostButtonStatic;
//E-brake Button
public string ebrakeButton = "EBrake";
public static string ebrakeButtonStatic;
//Up Shift Button
public static string upShiftButtonStatic;
//Down Shift Button
public static string downShiftButtonStatic;
//Camera X Axis
public string camAxisX = "CameraX";
public static string camAxisXStatic;
//Camera Y Axis
public string camAxisY = "CameraY";
public static string camAxisYStatic;
//Change Camera Mode Button
public static string changeCamModeButtonStatic;
//Change Camera Position Button
public static string changeCamPosButtonStatic;
//Look Back Button
public static string lookBackButtonStatic;

//Vehicles in scene
public GameObject IceCreamVan;
public GameObject Van;
public GameObject TruckB;
public GameObject Bus;
public GameObject car1;
public GameObject motorCycle;
public GameObject quadBike;
public GameObject BikeCross;
public GameObject BikeScooter;
//Other objects in scene
public GameObject GameControls;
public GameObject DrivingCam;
public GameObject TruckCam;
public GameObject PlayerCam;
//Components to disable/enable
public string[] PlayerComponents;
public string[] VehicleComponents;


void Start() {
	cam = mainCam;
	boostMaterials = hudBoostMaterials;
	tireMark = tireMarkObject;
	tireMarkLength = tireMarkLengthSet;
	tireMarkQuality = tireMarkQualitySet;
	tireMarkTime = tireMarkTimeSet;
	brakeAxisStatic = brakeAxis;
	steerAxisStatic = steerAxis;
	flipAxisStatic = flipAxis;
	rollAxisStatic = rollAxis;
	ebrakeButtonStatic = ebrakeButton;
	camAxisXStatic = camAxisX;
	camAxisYStatic = camAxisY;
}

/// <summary>
/// The vehicle under a key of RespawnVehicle's scheme ("Car1", "MotorCycle", ...), or null.
/// </summary>
GameObject GetVehicle(string vName) {
	switch(vName) {
	case "IceCreamVan": return IceCreamVan;
	case "Bus": return Bus;
	case "TruckB": return TruckB;
	case "Van": return Van;
	case "Car1": return car1;
	case "MotorCycle": return motorCycle;
	case "QuadBike": return quadBike;
	case "BikeCross": return BikeCross;
	case "BikeScooter": return BikeScooter;
	}
	return null;
}

/// <summary>
/// Sent by the boarding sequences: drives the vehicle under that key, releasing the handbrake that
/// DisableVehicle left on, puts its drive camera on it and tells GameControls to show the drive
/// controls.
/// </summary>
public void changeVehicle(string vName) {
	GameObject vehicle = GetVehicle(vName);
	if(vehicle == null)
		return;
	currentVehicle = vName;
	vehicle.rigidbody.isKinematic = false;
	vehicle.SendMessage("OnStopHandBreak");
	PlayerCam.active = false;
	GameObject driveCam = DrivingCam;
	if(vName == "Bus" || vName == "TruckB")
		driveCam = TruckCam;
	driveCam.active = true;
	// The camera rides on the vehicle, behind and above the seat, facing forward.
	driveCam.transform.parent = vehicle.transform;
	driveCam.transform.localPosition = new Vector3(0f, 4.5f, -6f);
	driveCam.transform.localEulerAngles = Vector3.zero;
	GameControls.SendMessage("onSetCurrentVehicle", vName);
}

/// <summary>
/// Sent on leaving a road vehicle: sticks released and handbrake on, so it stays where it was left.
/// </summary>
public void DisableVehicle() {
	GameObject vehicle = GetVehicle(currentVehicle);
	if(vehicle != null) {
		vehicle.SendMessage("OnLeftJoystickUp");
		vehicle.SendMessage("OnHandBreak");
	}
}

/// <summary>
/// Names are matched exactly and differ from RespawnVehicle's ("Idle Car" here, "Car1" there); an
/// unmatched name changes nothing.
/// </summary>
public void SetVehicleKinematic(string vName) {
	if(vName == "IceCreamVan")
		IceCreamVan.rigidbody.isKinematic = true;
	else if(vName == "Bus")
		Bus.rigidbody.isKinematic = true;
	else if(vName == "TruckB")
		TruckB.rigidbody.isKinematic = true;
	else if(vName == "Van")
		Van.rigidbody.isKinematic = true;
	else if(vName == "Idle Car")
		car1.rigidbody.isKinematic = true;
	else if(vName == "Bike")
		motorCycle.rigidbody.isKinematic = true;
	else if(vName == "Quad Bike")
		quadBike.rigidbody.isKinematic = true;
	else if(vName == "BikeCross")
		BikeCross.rigidbody.isKinematic = true;
	else if(vName == "BikeScooter")
		BikeScooter.rigidbody.isKinematic = true;
}

/// <summary>
/// An unmatched name does nothing; each listed object must carry a VehicleParent or this throws.
/// </summary>
public void RespawnVehicle(string vName) {
	if(vName == "IceCreamVan")
		IceCreamVan.GetComponent<VehicleParent>().Respawn();
	else if(vName == "Bus")
		Bus.GetComponent<VehicleParent>().Respawn();
	else if(vName == "TruckB")
		TruckB.GetComponent<VehicleParent>().Respawn();
	else if(vName == "Van")
		Van.GetComponent<VehicleParent>().Respawn();
	else if(vName == "Car1")
		car1.GetComponent<VehicleParent>().Respawn();
	else if(vName == "MotorCycle")
		motorCycle.GetComponent<VehicleParent>().Respawn();
	else if(vName == "QuadBike")
		quadBike.GetComponent<VehicleParent>().Respawn();
	else if(vName == "BikeCross")
		BikeCross.GetComponent<VehicleParent>().Respawn();
	else if(vName == "BikeScooter")
		BikeScooter.GetComponent<VehicleParent>().Respawn();
}

/// <summary>
/// Clearing currentVehicle marks that no vehicle is driven; cameras are switched before
/// GameControls is told, so its handler already sees PlayerCam active.
/// </summary>
public void SwitchToPlayerMode() {
	currentVehicle = string.Empty;
	TruckCam.active = false;
	DrivingCam.active = false;
	PlayerCam.active = true;
	// SendMessage fails with an error if no component on GameControls has SwitchToPlayerMode.
	GameControls.SendMessage("SwitchToPlayerMode");
}


void Update() {
	// Milliseconds of the frame time, which is already scaled, so at 60 fps and timeScale 1 this is
	// about 16.7; it is 0 while paused.
	delta = Time.deltaTime * 1000;
}


void FixedUpdate() {
	// Physics step times 100, so the default 0.02 s step gives 2.
	fixedDelta = Time.fixedDeltaTime * 100;
}
}
