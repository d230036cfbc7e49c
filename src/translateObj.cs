/*
 * Each frame, faces bus and steps 0.03 units forward, moving toward it.
 */
using UnityEngine;
using UnityEngine.UI;

public class translateObj : MonoBehaviour {


	public Transform bus;

	void Start () {
		
	}
	
	void Update () {

		transform.LookAt(bus);

		transform.Translate (0f,0f, 0.03f);

	}

}
