/*
 * Sets up a gameplay scene for one of ten levels and runs its countdown and menu buttons. The
 * level comes from the static lvlSelection.showlevelingameplay. Awake uses it to pick the level's
 * objects, the bus spawn point and the time limit. Start then copies that limit into the
 * countdown, so it relies on Awake having run first. Update drives Timer every frame; when time
 * runs out, Timer shows the fail dialog once, disables the bus's car controller and freezes time.
 * The pause, resume, restart, next and main methods are for UI buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class uiButtons : MonoBehaviour
{
    /// <summary>
    /// Levels, position and levelNoSprite are indexed by level number minus one, so level 10 needs
    /// ten entries in each.
    /// </summary>
    public GameObject[] Levels;
    public GameObject[] passengerInBus;
    public GameObject[] passengerOnStop;
    public GameObject[] position;
    public GameObject[] levelNoSprite;
    public GameObject levelSprites;
    public GameObject diaPause;
    public GameObject bus;
    public GameObject diaFailed;

    /// <summary>
    /// Set when the countdown ends so the fail branch in Timer runs only once.
    /// </summary>
    public bool isFinishedLevel;
    /// <summary>
    /// Overwritten by Start with TotalSeconds before the first Update.
    /// </summary>
    private float timer = 900f;

    public int min;
    public int sec;
    string minsString;
    string secString;
    public Text screenTimer;
    public GameObject ScreenTimerGameObject;
    public GameObject btnNext;


    /// <summary>
    /// Kept at 70 if the level value is outside 1–10; in that case no level is activated and the
    /// bus stays where it is.
    /// </summary>
    public int TotalSeconds=70;           
    void offSprite()
    {
        levelSprites.SetActive(false);
    }
    void Awake()
    {
      
        // Each branch maps level n to index n-1; for example, value 3 uses position[2], Levels[2]
        // and 120 seconds.
        if (lvlSelection.showlevelingameplay == 1)
        {
            TotalSeconds = 70;
            
            levelNoSprite[0].SetActive(true);
            bus.transform.position = position[0].transform.position;
            Levels[0].SetActive(true);
            // After 5 seconds of scaled time, offSprite hides the whole levelSprites parent, which
            // includes the level-number sprite just shown.
            Invoke("offSprite", 5f);
        }
        else if (lvlSelection.showlevelingameplay == 2)
        {
            TotalSeconds = 100;
            
            bus.transform.position = position[1].transform.position;
            bus.transform.rotation = position[1].transform.rotation;
            Levels[1].SetActive(true);
            levelNoSprite[1].SetActive(true);
            Invoke("offSprite", 5f);
        }
        else if (lvlSelection.showlevelingameplay == 3)
        {
            TotalSeconds = 120;
            
            bus.transform.position = position[2].transform.position;
            bus.transform.rotation = position[2].transform.rotation;
            Levels[2].SetActive(true);
            levelNoSprite[2].SetActive(true);
            Invoke("offSprite", 5f);

        }
        else if (lvlSelection.showlevelingameplay == 4)
        {
            TotalSeconds = 150;
            
            bus.transform.position = position[3].transform.position;
            bus.transform.rotation = position[3].transform.rotation;
            Levels[3].SetActive(true);
            levelNoSprite[3].SetActive(true);
            Invoke("offSprite", 5f);

        }
        else if (lvlSelection.showlevelingameplay == 5)
        {
            TotalSeconds = 150;
           
            bus.transform.position = position[4].transform.position;
            bus.transform.rotation = position[4].transform.rotation;
            Levels[4].SetActive(true);
            levelNoSprite[4].SetActive(true);
            Invoke("offSprite", 5f);

        }
        else if (lvlSelection.showlevelingameplay == 6)
        {
            TotalSeconds = 170;
            
            bus.transform.position = position[5].transform.position;
            bus.transform.rotation = position[5].transform.rotation;
            Levels[5].SetActive(true);
            levelNoSprite[5].SetActive(true);
            Invoke("offSprite", 5f);

        }
        else if (lvlSelection.showlevelingameplay == 7)
        {
            TotalSeconds = 170;
            
            bus.transform.position = position[6].transform.position;
            bus.transform.rotation = position[6].transform.rotation;
            Levels[6].SetActive(true);
            levelNoSprite[6].SetActive(true);
            Invoke("offSprite", 5f);

        }
        else if (lvlSelection.showlevelingameplay == 8)
        {
            TotalSeconds = 180;
            
            bus.transform.position = position[7].transform.position;
            bus.transform.rotation = position[7].transform.rotation;
            Levels[7].SetActive(true);
            levelNoSprite[7].SetActive(true);
            Invoke("offSprite", 5f);

        }
        else if (lvlSelection.showlevelingameplay == 9)
        {
            TotalSeconds = 200;
            
            bus.transform.position = position[8].transform.position;
            bus.transform.rotation = position[8].transform.rotation;
            Levels[8].SetActive(true);
            levelNoSprite[8].SetActive(true);
            Invoke("offSprite", 5f);

        }
        else if (lvlSelection.showlevelingameplay == 10)
        {
            // Only the last level hides the next button.
            btnNext.SetActive(false);
            TotalSeconds = 300;
            
            bus.transform.position = position[9].transform.position;
            bus.transform.rotation = position[9].transform.rotation;
            Levels[9].SetActive (true);
            levelNoSprite[9].SetActive(true);
            Invoke("offSprite", 5f);

        }
                	
    }
    // Use this for initialization
    void Start()
    {
         // Because of this copy, changing TotalSeconds after Start has no effect on the countdown.
         timer = TotalSeconds;
     // A pause or a failure leaves timeScale at 0 when the scene is reloaded, and restart does not
     // reset it, so this reset is what unfreezes the new scene.
     if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }

      

    }

    // Update is called once per frame
    void Update()
    {
        Timer();
        if (Input.GetKey(KeyCode.Escape))
        {
           
            // Loads the scene whose build index is one below the current one.
            Application.LoadLevel(Application.loadedLevel - 1);

        }

    }
    public void pause()
    {
        // Freezes gameplay and mutes all audio until resume restores both.
        Time.timeScale = 0;
        AudioListener.volume = 0;
        diaPause.SetActive(true);
        AdsControllerScript.instance.SwitcPauseAds();

    }
    public void resume()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        diaPause.SetActive(false);

    }
    public void restart()
    {
        // Volume is restored here because pause muted it; timeScale is restored by Start in the
        // reloaded scene.
        Application.LoadLevel(Application.loadedLevel);
        AudioListener.volume = 1;

    }
    public void next()
    {
        Application.LoadLevel(3);

    }
    public void main()
    {
        Application.LoadLevel(1);

    }
  /// <summary>
  /// For example, timer 125.7 casts to 125, so min is 2 and sec is 5, and the display shows "02 :
  /// 05".
  /// </summary>
  void Timer()
    {
        Debug.Log("Timeer Calling");
        if (timer > 0f)
        {

            // The cast applies before the division, so this is integer division of the whole
            // seconds.
            min = (int)timer / 60;
            sec = (int)timer % 60;
            
                minsString = min.ToString();
                secString = sec.ToString();
                if (sec < 10)
                {
                    secString = "0" + secString;
                }
                // Only in the final minute below ten seconds is the text turned red.
                if (sec < 10&&min==0)
                {

                    screenTimer.color = Color.red;
                    ScreenTimerGameObject.SetActive(true);
                    screenTimer.text = "  " + secString;
                   

                    ScreenTimerGameObject.GetComponent<Text>().text = "  " + secString;
                    Debug.Log("Time is :" + secString);
                }
                // At 600 seconds or more, min has two digits, e.g. "10 : 00".
                if (min < 10)
                {
                    minsString = "0" + minsString;
                }
                screenTimer.text = minsString + " : " + secString;
            
            // Decrementing after display makes the first frame show the full limit; the value can
            // end below zero, which moves control to the else branch.
            timer -= Time.deltaTime;
        }
        else if (!isFinishedLevel)
        {
            Debug.Log("Fail Dialog");
			// Runs once when time is out; Update keeps calling Timer.
			isFinishedLevel = true;
			AdsControllerScript.instance.SwitcGameOverAds ();
            diaFailed.SetActive(true);
            // Stops the player from driving the bus once the level has failed.
            bus.GetComponent<RCC_CarControllerV3>().enabled = false;
            // Freezes the scene; only a reload through Start sets timeScale back to 1.
            Time.timeScale = 0;

        }
    }
}
