/*
 * Spins the object 0.1 degrees about its local Y axis each frame.
 */
using UnityEngine;

public class VehicleRotation : MonoBehaviour {
	

	void Start () {
		
	}
	void Update () {
		transform.Rotate(0f,0.1f,0f);
	}
}
