using UnityEngine;

/// <summary>
/// A wheel: tracks its ground contact for SparkScript, and lays a tire mark while its vehicle
/// skids on the handbrake. TireMarkScript fades the mark once the skid ends.
/// </summary>
public class CarWheelScript : MonoBehaviour {

public float radius = 0.4f;
[System.NonSerialized]
public Vector3 sparkPos;
[System.NonSerialized]
public Quaternion sparkRot;
VehicleParent vehicle;
Transform tireMark;
TireMarkScript tireMarkScript;

void Start() {
	for(Transform t = transform; t != null && vehicle == null; t = t.parent)
		vehicle = t.GetComponent<VehicleParent>();
}

void Update() {
	sparkPos = transform.position - Vector3.up * radius;
	sparkRot = transform.rotation;
	bool skid = vehicle != null && vehicle.handBrake && Mathf.Abs(vehicle.speed) > 0.5f;
	if(skid && tireMark == null && ControlScript.tireMark != null) {
		tireMark = (Transform)Instantiate(ControlScript.tireMark, sparkPos, sparkRot);
		tireMark.GetComponent<MeshFilter>().mesh = new Mesh();
		tireMarkScript = tireMark.GetComponent<TireMarkScript>();
		tireMarkScript.Main();
	}
	if(skid && tireMark != null) {
		//One more opaque segment each frame, up to the mark's length
		Mesh mesh = tireMark.GetComponent<MeshFilter>().mesh;
		Color[] col = mesh.colors;
		if(col.Length < ControlScript.tireMarkLength) {
			System.Array.Resize(ref col, col.Length + 1);
			col[col.Length - 1] = new Color(1, 1, 1, 1);
			mesh.colors = col;
		}
	}
	if(!skid && tireMark != null) {
		tireMarkScript.done = true;
		tireMark = null;
	}
}
}
