/*
 * Shows the level grid, hides lock overlays up to the saved UnLockLevels value, and starts the
 * chosen level in the next build scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class lvlSelection : MonoBehaviour {

	public GameObject[] Levels;
	public static int showlevelingameplay;
	public GameObject Loading;

	public GameObject[] LockedLevels;

	void Start () {

		AudioListener.volume = 1;
		if (Time.timeScale == 0) {
			Time.timeScale = 1f;
		}
		UnlockLevels ();
	}


	public void back()
	{
		Application.LoadLevel (Application.loadedLevel - 1);
	}

	void UnlockLevels()
	{
		for (int i = 0; i <= PlayerPrefs.GetInt("UnLockLevels"); i++) {

			// A stored value of 10 or more is capped at 9, which hides all ten overlays. After
			// that, i has passed 9, so the outer loop ends.
			if (PlayerPrefs.GetInt ("UnLockLevels") < 10) {
				LockedLevels [i].SetActive (false);	
			} else {
				PlayerPrefs.SetInt ("UnLockLevels", 9);
				i = 0;
				for (; i<= PlayerPrefs.GetInt ("UnLockLevels"); i++) {
					LockedLevels [i].SetActive (false);
				}
			}
		}
	}

	public void LevelButton(int index)
	{
			
		
		// The zero-based index is kept for unlocking, while showlevelingameplay holds the
		// one-based number that complete reads.
		PlayerPrefs.SetInt ("CurrentLevel", index);
		showlevelingameplay = index + 1;
		Loading.SetActive (true);
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +1);
	}



	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (Application.loadedLevel - 1);
		}
	}
}
