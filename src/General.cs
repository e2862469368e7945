/*
 * Runs the in-level game flow and its menus. Update watches the static gameOver and levelComplete
 * flags and, once per scene, shows the fail or complete result, plays a sound and stores progress
 * in PlayerPrefs. The public methods are button handlers for pause, resume, restart, main menu,
 * quit, sound, respawn and store links, and many of them also call ad methods on
 * CWSDK.CWSDKManager. Instance is set in Awake so that other scripts, including IAPManager, can
 * reach the live object. Static flags outlive a scene load, which is why Start resets them each
 * time a level begins.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;


public class General : MonoBehaviour
{
    public AudioSource failSound;
    public AudioSource completeSound;
    /// <summary>
    /// Set in Awake to the General that woke most recently; IAPManager reads it to hide the
    /// remove-ads button.
    /// </summary>
    public static General Instance;
    public GameObject respawnButton;
    public GameObject respawnAnim;
    public GameObject restartBtn;
    public GameObject nextBtn;
    public GameObject quitPanel;
    public float waitTime = 30f;
    public GameObject highwayCompletePanel;
    public GameObject highwayCompleteImage; 
    /// <summary>
    /// Set from outside or through completed(); Update reacts to whichever becomes true first.
    /// </summary>
    public static bool gameOver, levelComplete;
    public Text levelcompleteLabel;
    /// <summary>
    /// Latch that lets the result logic in Update run only once; this class never clears it, so the
    /// first outcome shown stays for the rest of the scene.
    /// </summary>
    bool once;
    public static bool ISPaused, nextlevel;
    public Image NosValue;
    public static bool NextLevelAd;
    public LeaderboardManager leader;
    bool ShareBool;
    int pauseCount;
    public Slider soundBar;
    public Text checkpointReward;
    public Text CarshCarText;
    public GameObject Sound_On, Sound_off;
    public AudioSource clickSound;
    public GameObject removeAdBtn;



    private void Awake()
    {
        // Switches the vehicle controller settings to mobile input in Awake, which runs before
        // Start on the scene's objects.
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
        Instance = this;
    }

    void Start()
    {
        // Statics and time settings carry over across scene loads, so a level entered after a
        // pause at timeScale 0 would stay frozen and keep old flags without these resets.
        Time.timeScale = 1f;
        // 0.0167 seconds gives about 60 physics steps per second.
        Time.fixedDeltaTime = .0167f;
        nextlevel = false;
        gameOver = false;
        levelComplete = false;
        ISPaused = false;
        NextLevelAd = false;
        ShareBool = false;
        pauseCount = 1;

        // Uses 0.5 when no volume has been saved yet; the call below writes the same value back
        // and syncs the toggle visuals.
        AudioListener.volume = PlayerPrefs.GetFloat("SOUND", 0.5f);
        ValueChangedSlider(PlayerPrefs.GetFloat("SOUND", 0.5f));
    }





    public void completed()
    {
        levelComplete = true;
    }

    public void highwayCompleted()
    {
        // The half-second delay runs on scaled time, so it does not elapse while timeScale is 0.
        Invoke("enableHighwayCompletePanel", 0.5f);
    }
    void enableHighwayCompletePanel()
    {
        highwayCompletePanel.SetActive(true);
        highwayCompleteImage.GetComponent<DOTweenAnimation>().DOPlay();
    }

    /// <summary>
    /// Treats a reward as a level completion; the result screen appears on the next Update.
    /// </summary>
    public void getReward()
    {
        completed();
    }

    /// <summary>
    /// Saves and applies the volume, then restyles the on/off buttons only at the exact ends of the
    /// range: 1 marks On as selected, 0 marks Off, and any value in between, such as the 0.5
    /// default, leaves the button colors unchanged.
    /// </summary>
    public void ValueChangedSlider(float value)
    {
        PlayerPrefs.SetFloat("SOUND", value);
        AudioListener.volume = value;

        if (value == 1)
        {
            Sound_off.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Sound_off.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            Sound_On.transform.GetChild(0).GetComponent<Text>().color = Color.black;
            Sound_On.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else if (value == 0)
        {
            Sound_off.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            Sound_On.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Sound_off.transform.GetChild(0).GetComponent<Text>().color = Color.black;
            Sound_On.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }
    }
    void Update()
    {

        // Reads the shared car controller every frame and divides by 100 to map its value onto the
        // image's fill range.
        NosValue.fillAmount = CarController.ins.NOSValue / 100;

        // If both flags turn true in the same frame, this branch runs first and sets once, so the
        // completion branch is skipped.
        if (gameOver && !once)
        {
          
            // Scores are posted only when highwayNumber is positive.
            if (HR_GamePlayHandler.highwayNumber > 0)
                leader.PostScores();
            if (failSound)
            {
                failSound.Play();
            }
           
            restartBtn.SetActive(true);
            nextBtn.SetActive(false);
            levelcompleteLabel.text = "FAIL";
            once = true;


        }
        if (levelComplete && !once)
        {
 
            if (completeSound)
            {
                completeSound.Play();
            }
            
            nextBtn.SetActive(true);
 
            // Marks the level done under a per-level key; for example, level 3 writes
            // LevelCompleted3 = 1.
            PlayerPrefs.SetInt("LevelCompleted" + LevelChallange._level, 1);
          
            levelcompleteLabel.text = "LEVEL COMPLETE";
         
            // An EnvetToEnv value of 2 hides the next button again right after it was shown above.
            if (PlayerPrefs.GetInt("EnvetToEnv") == 2)
            {
                nextBtn.SetActive(false);
            }
            
            if (LevelChallange.DailyEvent > 0)
            {
                // Stores 2 for the running daily event under its own key; for example, event 2
                // writes currentEvnt2.
                PlayerPrefs.SetInt("currentEvnt" + LevelChallange.DailyEvent, 2);
            }
          
            // Level 15 also hides the restart button.
            if(LevelChallange._level == 15)
            {
                restartBtn.SetActive(false);
            }
            once = true;

        }
       

    }

    void levelCompleteAchievements()
    {
        // HasKey makes each level's achievement reveal happen once per device; later calls for the
        // same level change nothing.
        if (!PlayerPrefs.HasKey("Achievement" + LevelChallange._level))
        {
            PlayerPrefs.SetInt("Achievement" + LevelChallange._level, 1);
            LeaderboardManager.currentAchievement = LevelChallange._level;
            leader.revealAcheivements();
        }  
    }

    /// <summary>
    /// Uses the same one-time guard for an explicit index; for example, index 4 checks and then
    /// sets Achievement4.
    /// </summary>
    public void callAchievement(int index)
    {
        if (!PlayerPrefs.HasKey("Achievement" + index))
        {
            PlayerPrefs.SetInt("Achievement" + index, 1);
            LeaderboardManager.currentAchievement = index;
            leader.revealAcheivements();
        } 
    }

   IEnumerator  ShowAd()
    {
        yield return new WaitForSecondsRealtime(5);
    }


    public void pradoAd()
    {
        playClickSound();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroad.rally.truck&hl=en");
    } 
    
    public void ImpossibleTracksAd()
    {
        playClickSound();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.impossible.tracks.real.race.games&referrer=utm_source=modern_car");
    }

    public void Ad1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.modern.car.parking&referrer=utm_source=modern_car");
    }
    
    public void Ad2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.police.car.driver&referrer=utm_source=modern_car");
    }

    public void Ad3()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.crazy.speed.curve.traffic.race&referrer=utm_source=modern_car");
    }



    public void PauseGame()
    {
        // These ad calls happen even when the pause below is skipped.
        CWSDK.CWSDKManager.Instance.ShowNativeInterstitial();
        CWSDK.CWSDKManager.Instance.HideHelperBanner();
       
        // The game pauses only after the race has started; before that, this method makes only the
        // ad calls.
        if (CarController.GameStart == true)
        {
            playClickSound();
            AudioSource[] sounds = FindObjectsOfType<AudioSource>();
            foreach (AudioSource s in sounds)
            {
                // Menu-tagged sources stay audible at 0.3 so pause-menu sounds still play, while
                // every other source is muted.
                if (s.transform.tag == "Menu")
                {
                    s.volume = 0.3f;
                }
                else
                {
                    s.volume = 0;
                }
            }

            ISPaused = true;
            // timeScale 0 stops physics, scaled timers and Invoke until Resume or QuitGameNo sets
            // it back to 1.
            Time.timeScale = 0f;
            // Counts actual pauses, starting from the 1 set in Start.
            pauseCount++;
            
        }

    }
 

    public void RestartGame()
    {
        playClickSound();
        CWSDK.CWSDKManager.Instance.ShowHelperFullscreenAd();
        CWSDK.CWSDKManager.Instance.ShowHelperBannerView();
    }
    public void MainMenu()
    {
        
        CWSDK.CWSDKManager.Instance.ShowNativeInterstitial();
        CWSDK.CWSDKManager.Instance.HideHelperBanner();
        playClickSound();
        // leveltoload, NextLevelAd and the checkpoint flag are statics, so values set before the
        // scene change carry into the loading scene.
        LoadingScript.leveltoload = -1;
        NextLevelAd = true;
        MenuScript.check = false;
        LevelManager.isCheckpointLevel = false;
        Application.LoadLevel("LoadingScreen");
    }
    public void Resume()
    {
        playClickSound();
        CWSDK.CWSDKManager.Instance.ShowHelperBannerView();
        // Sets every audio source to 0.2, including the ones PauseGame muted.
        AudioSource[] sounds = FindObjectsOfType<AudioSource>();
        foreach (AudioSource s in sounds)
        {
            if (s.transform.tag == "Menu")
            {
                s.volume = 0.2f;
            }
            else
            {
                s.volume = 0.2f;
            }
        }
        ISPaused = false;
        Time.timeScale = 1f;
    }
    public void QuitGameYes()
    {
        Application.Quit();
    }
    public void QuitGameNo()
    {
        Time.timeScale = 1.0f;
        quitPanel.SetActive(false);
    }



    public void ClickBanner()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racing.ferocity&referrer=utm_source=modren_highway");
    }

    public void playClickSound()
    {
        // clickSound must be assigned in the inspector; this version has no null check.
        clickSound.Play();
    }

    public void activeRespawnOption()
    {
        respawnPlayer();
    }

    public void respawnPlayer()
    {
        // Hides the button first, then restores the player's movement through HR_GamePlayHandler
        // and resets the follow camera.
        respawnButton.SetActive(false);
        HR_GamePlayHandler.Instance.player.GetComponent<CarController>().enableMovement();
        SmoothFollow.instance.respawnCamera();
    }

    public void removeAdIap()
    {
        // Called by IAPManager after the remove-ads purchase; it only hides the button, because
        // the caller has already stored ADSUNLOCK.
        removeAdBtn.SetActive(false);
    }
}
