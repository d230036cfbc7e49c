using UnityEngine.SceneManagement;
using UnityEngine;

public class splasScreenOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the splash up for 2 s, then loads the main menu.
		Invoke ("splashOff", 2f);
		AudioListener.volume = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void splashOff()
	{
		SceneManager.LoadScene ("mainmenu");
	}
}
