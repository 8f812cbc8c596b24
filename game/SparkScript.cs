/*
 * Keeps this spark on the spark position and rotation that the target's CarWheelScript reports,
 * and does nothing while target is unset.
 */
using UnityEngine;

public class SparkScript : MonoBehaviour {

[System.NonSerialized]
public Transform target;


void Update () {
	if(target) {
		transform.position = target.GetComponent<CarWheelScript>().sparkPos;
		transform.rotation = target.GetComponent<CarWheelScript>().sparkRot;
	}
}
}
