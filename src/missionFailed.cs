/*
 * Ends the run when the vehicle hits an object tagged fail or TrafficCar. The failed dialog and
 * the ads call come at once, and one second later time is paused and audio muted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class missionFailed : MonoBehaviour {

	public GameObject DiaFailed;
	void Start () {
	}
	
	void Update () {
	}
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "fail") {
			Invoke ("failed", 1f);
			Debug.Log ("Failll");
			DiaFailed.SetActive (true);
			AdsControllerScript.instance.SwitcGameOverAds();
		}
		if (collision.gameObject.tag == "TrafficCar") {
			Invoke ("failed", 1f);
			Debug.Log ("Failll");
			DiaFailed.SetActive (true);
			AdsControllerScript.instance.SwitcGameOverAds();
		}


	}

	void failed()
	{
		Debug.Log("Failll");
		Time.timeScale = 0;
		AudioListener.volume = 0;
	}
}
