/*
 * Handles the parking win. While the vehicle stays in the trigger tagged win, a fill image grows;
 * leaving the trigger drains it again. Once the image is full, the vehicle is snapped onto the
 * spot and frozen, and the passengers for the current level start moving. Six seconds later,
 * completed unlocks the next level, pauses time, mutes audio and shows the win dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class complete : MonoBehaviour {

	public GameObject[] PassengerInBus;
	public GameObject[] PasengerAtParking;
	public GameObject DiaWin;
	public GameObject parkingImg;
	public Camera winCamera;
	/// <summary>
	/// OnTriggerExit sets this and every OnTriggerStay clears it, so the image only drains while
	/// the vehicle is outside the spot.
	/// </summary>
	bool isExit;


	void Awake () {
		
	}
	void Start () {

	}
	void Update () {
		if (isExit) {
			if (parkingImg.GetComponent<Image> ().fillAmount > 0) {
				// Draining at 0.01 per frame is twice the 0.005 fill step, and the image is hidden
				// once it reaches 0.
				parkingImg.GetComponent<Image> ().fillAmount -= 0.01f;
			}else if(parkingImg.GetComponent<Image> ().fillAmount==0){
				parkingImg.SetActive (false);
			}
		}
	}

	void OnTriggerStay(Collider collision)
	{
		// OnTriggerStay runs once per physics step, so filling from 0 takes 200 steps. fillAmount
		// is clamped to the 0 to 1 range, which lets the equality check below reach exactly 1.
		isExit = false;
		if (collision.gameObject.tag == "win") {
			if (parkingImg.GetComponent<Image> ().fillAmount < 1) {
				parkingImg.SetActive (true);
				parkingImg.GetComponent<Image> ().fillAmount += 0.005f;
			}else if(parkingImg.GetComponent<Image> ().fillAmount == 1 && !transform.GetComponent<Rigidbody> ().isKinematic){
				winCamera.enabled = true;
				parkingImg.SetActive (false);
				transform.position = GameObject.FindGameObjectWithTag ("win").transform.position;
				transform.GetComponent<Rigidbody> ().isKinematic = true;
				if (!parkingImg.activeSelf) {
					// Odd levels start the waiting passengers at the spot, and even levels show
					// and move the passengers in the bus. Level n uses the pair at index 2 × ((n −
					// 1) / 2), so level 4 uses PassengerInBus 2 and 3.
					if (lvlSelection.showlevelingameplay == 1) {
						PasengerAtParking [0].GetComponent<translateObj> ().enabled = true;
						PasengerAtParking [1].GetComponent<translateObj> ().enabled = true;
					}else if (lvlSelection.showlevelingameplay == 2) {
						PassengerInBus [0].SetActive (true);
						PassengerInBus [1].SetActive (true);
						PassengerInBus [0].GetComponent<translateObj> ().enabled = true;
						PassengerInBus [1].GetComponent<translateObj> ().enabled = true;
					}else if (lvlSelection.showlevelingameplay == 3) {
						PasengerAtParking [2].GetComponent<translateObj> ().enabled = true;
						PasengerAtParking [3].GetComponent<translateObj> ().enabled = true;
					}else if (lvlSelection.showlevelingameplay == 4) {
						PassengerInBus [2].SetActive (true);
						PassengerInBus [3].SetActive (true);
						PassengerInBus [2].GetComponent<translateObj> ().enabled = true;
						PassengerInBus [3].GetComponent<translateObj> ().enabled = true;
					}else if (lvlSelection.showlevelingameplay == 5) {
						PasengerAtParking [4].GetComponent<translateObj> ().enabled = true;
						PasengerAtParking [5].GetComponent<translateObj> ().enabled = true;
					}else if (lvlSelection.showlevelingameplay == 6) {
						PassengerInBus [4].SetActive (true);
						PassengerInBus [5].SetActive (true);
						PassengerInBus [4].GetComponent<translateObj> ().enabled = true;
						PassengerInBus [5].GetComponent<translateObj> ().enabled = true;
					}else if (lvlSelection.showlevelingameplay == 7) {
						PasengerAtParking [6].GetComponent<translateObj> ().enabled = true;
						PasengerAtParking [7].GetComponent<translateObj> ().enabled = true;
					}else if (lvlSelection.showlevelingameplay == 8) {
						PassengerInBus [6].SetActive (true);
						PassengerInBus [7].SetActive (true);
						PassengerInBus [6].GetComponent<translateObj> ().enabled = true;
						PassengerInBus [7].GetComponent<translateObj> ().enabled = true;
					}else if (lvlSelection.showlevelingameplay == 9) {
						PasengerAtParking [8].GetComponent<translateObj> ().enabled = true;
						PasengerAtParking [9].GetComponent<translateObj> ().enabled = true;
					}else if (lvlSelection.showlevelingameplay == 10) {
						PassengerInBus [8].SetActive (true);
						PassengerInBus [9].SetActive (true);
						PassengerInBus [8].GetComponent<translateObj> ().enabled = true;
						PassengerInBus [9].GetComponent<translateObj> ().enabled = true;
					}
					Invoke ("completed", 6f);
				}
			}
		}
	}
	void OnTriggerExit(Collider collision)
	{
		if (collision.gameObject.tag == "win") {
			isExit = true;
		}
	}
		

	void completed()
	{

		// CurrentLevel is the zero-based index from the level buttons, so finishing index 2 raises
		// UnLockLevels to 3 unless it is already higher.
		if (PlayerPrefs.GetInt("UnLockLevels") < PlayerPrefs.GetInt ("CurrentLevel")+1) {
			PlayerPrefs.SetInt ("UnLockLevels", PlayerPrefs.GetInt ("CurrentLevel")+1);
			Debug.Log ("unlocked levels***" + PlayerPrefs.GetInt ("UnLockLevels"));

		}
		parkingImg.SetActive (false);
		Time.timeScale = 0;
		AudioListener.volume = 0;
		DiaWin.SetActive (true);
		AdsControllerScript.instance.SwitcGameOverAds();

	}
}
