/*
 * Main menu: sets full volume, calls the ad scripts, quits on Escape, and opens vehicle selection
 * or a privacy page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainmenu : MonoBehaviour
{
	

	public GameObject loading;
	bool isfar;


	void Start() {
		AudioListener.volume = 1;

		AdmobScript.BannerTC ();

		AdsControllerScript.instance.SwitcMainmenuAds ();
	}


	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	public void play() {
		loading.SetActive (true);
		// Loads the scene by name, so it must be listed in the build settings.
		SceneManager.LoadScene("VehicleSelection");
	}

	public void privacy()
	{
		Application.OpenURL("http://www.game-studio.example/privacy-policy/");
	}
}
