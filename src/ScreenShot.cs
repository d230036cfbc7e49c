/*
 * Saves numbered PNG screenshots while C is held, with resolution multiplied by quality.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenShot : MonoBehaviour {

	private int count;
	public int quality = 2;


	GameObject Canvas;
	Image[] canvasImages;
	Text[] canvasTexts;


	void Start () {

		Canvas = GameObject.Find ("Canvas");
		canvasImages = Canvas.GetComponentsInChildren<Image> ();
		canvasTexts = Canvas.GetComponentsInChildren<Text>();
		
	}
	
	void Update () {

		// GetKey is true on every frame the key is down, so holding C writes ScreenShot1.png,
		// ScreenShot2.png and so on.
		if (Input.GetKey (KeyCode.C)) {
			count++;
			Debug.Log ("ScreenShot" + count + "created");
			string s = "ScreenShot" + count + ".png";
			Application.CaptureScreenshot (s, quality);
		}
		
	}
}
