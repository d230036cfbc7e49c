/*
 * Restores full audio volume at scene start and resumes time if it was paused.
 */
using UnityEngine;

public class gameplay : MonoBehaviour {

	void Awake () {
		

	}
	void Start () {
		AudioListener.volume = 1;
		if (Time.timeScale == 0) {
			Time.timeScale = 1f;
		}
	}

	void Update () {
	}

}
