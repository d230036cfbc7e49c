/*
 * Runs the vehicle selection screen. It toggles the stored VehicleNo between 0 and 1, tints the
 * bus's second material to match, and moves one scene back or forward in the build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VehicleSelection : MonoBehaviour {

	public GameObject bus;


	void Start () {
		AudioListener.volume = 1;
		// The key is forced to 0 just before this check, so the second branch always runs and the
		// screen opens with VehicleNo 1 and a green tint.
		PlayerPrefs.SetInt ("VehicleNo", 0);
		if (PlayerPrefs.GetInt ("VehicleNo") == 1) {
			PlayerPrefs.SetInt ("VehicleNo", 0);
			bus.transform.GetComponent<MeshRenderer> ().materials [1].color = Color.yellow;
		} else if (PlayerPrefs.GetInt ("VehicleNo") == 0) {
			PlayerPrefs.SetInt ("VehicleNo", 1);
			bus.transform.GetComponent<MeshRenderer> ().materials [1].color = Color.green;
		}
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (Application.loadedLevel - 1);
		}
	}


	public void select()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	public void Back()
	{
		Application.LoadLevel (Application.loadedLevel - 1);
	}

	/// <summary>
	/// left and right behave the same way: each turns 1 into 0 with yellow, or 0 into 1 with green,
	/// and any other stored value changes nothing.
	/// </summary>
	public void left()
	{
		if (PlayerPrefs.GetInt ("VehicleNo") == 1) {
			PlayerPrefs.SetInt ("VehicleNo", 0);
			bus.transform.GetComponent<MeshRenderer> ().materials [1].color = Color.yellow;
		} else if (PlayerPrefs.GetInt ("VehicleNo") == 0) {
			PlayerPrefs.SetInt ("VehicleNo", 1);
			bus.transform.GetComponent<MeshRenderer> ().materials [1].color = Color.green;
		}

	}
	public void right()
	{
		if (PlayerPrefs.GetInt ("VehicleNo") == 1) {
			PlayerPrefs.SetInt ("VehicleNo", 0);
			bus.transform.GetComponent<MeshRenderer> ().materials [1].color = Color.yellow;
		} else if (PlayerPrefs.GetInt ("VehicleNo") == 0) {
			PlayerPrefs.SetInt ("VehicleNo", 1);
			bus.transform.GetComponent<MeshRenderer> ().materials [1].color = Color.green;
		}
	}
}
