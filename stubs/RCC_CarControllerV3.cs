// Stand-in for the outside car-controller code, which can't be had here. While enabled it drives
// its object from the held arrow keys, scaled by Time.deltaTime, so a pause or a time-out stops it.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {

	const float speed = 10f;
	const float turnSpeed = 90f;

	void Update () {
		if (Input.GetKey (KeyCode.UpArrow)) transform.Translate (0f, 0f, speed * Time.deltaTime);
		if (Input.GetKey (KeyCode.DownArrow)) transform.Translate (0f, 0f, -speed * Time.deltaTime);
		if (Input.GetKey (KeyCode.LeftArrow)) transform.Rotate (0f, -turnSpeed * Time.deltaTime, 0f);
		if (Input.GetKey (KeyCode.RightArrow)) transform.Rotate (0f, turnSpeed * Time.deltaTime, 0f);
	}
}
