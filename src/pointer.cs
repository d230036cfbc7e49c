/*
 * Keeps this object aimed at the win-tagged object, which is found once at start.
 */
using UnityEngine;

public class pointer : MonoBehaviour {

	public Transform  target;

	void Start () {
		target = GameObject.FindWithTag("win").transform;
	
	}
	
	void Update () {
		transform.LookAt(target);
	}
}
