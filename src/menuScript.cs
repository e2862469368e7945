/*
 * Runs the main menu scene: button handlers switch UI panels on and off, and progress, currency,
 * unlocks, sound, daily bonus and timed-event data are read from and written to PlayerPrefs. Start
 * runs once in a fixed order, seeding first-run keys before the level, garage, setting, reward,
 * event and daily-bonus checks read them. Update then refreshes the event countdown and currency
 * labels every frame. The garage browses the cars array through the static carcounter and hands
 * each car's data to CarUpgradation. Rewarded videos go through CWSDKManager, whose callbacks
 * apply the reward, and Invoke chains time the panel delays and toggles.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


/// <summary>
/// Awake publishes this component through the static instance. Most public methods are wired to UI
/// buttons, and Start and Update keep the panels in step with the saved PlayerPrefs values.
/// </summary>
public class MenuScript : MonoBehaviour
{

    [Header ("Main Menu")]
    [Space(5)]
    public GameObject mainPanel;
    [Header ("Main Menu")]
    [Space(5)]
    public GameObject topBar;
    /// <summary>
    /// CheckRewardLocks writes this label, and Update overwrites it every frame with an hours :
    /// minutes : seconds countdown to the end of the current event band.
    /// </summary>
    public Text RewminigTimeReward;
    public GameObject getFreeCashPanel;
    public GameObject maincamera;
    public AudioSource LoadingSound;


    private float errortimer=2f;
    
    private bool thisOnce = true;

   [Header("Rewards")]
   [Space(5)]
   public GameObject firstTimeCashSprite;

  
    public GameObject dailyBonusPanel;
    public GameObject dailyRewardSubPanel;
    /// <summary>
    /// Parallel to dailyRewardDays and indexed by bonus day minus one. dayCheck indexes both arrays
    /// with the same index, so they must have the same length, with at least six entries so every
    /// "BONUSDAY" value from 1 to 6 has a slot.
    /// </summary>
    public Image[] dailyRewardBoundary;
    public Button[] dailyRewardDays;
    /// <summary>
    /// Tints applied to dailyRewardBoundary images: dayEnabled marks the one claimable day, and
    /// dayDisabled marks every other day.
    /// </summary>
    public Color dayEnabled;
    public Color dayDisabled;
    public Text dailyRewardUserName;
    [Header("Links")]
    [Space(5)]
    public LeaderboardManager leader;
    public string privacyLink;
    public GameObject shareWarning;

    [Header("Setting/Quit")]
    [Space(5)]
    public float soundBar;
    public GameObject quitgamePanel;
    public GameObject quitAnimPanel;
    public GameObject settingsSprite;
    public GameObject settingAnimSprite;
    public GameObject NotiDailyEvent;
    public GameObject SettingNoti;
    public GameObject UpdateNoti;
    public GameObject Optionpanal;
    public GameObject CreditsPanal;
    public GameObject DailyEventTime;
    public GameObject AboutPanal;
    public GameObject UpdatePanal;

    [Header("Inapp Buttons")]
    [Space(5)]
    public Button fullUnlockButon;
    
   
     public GameObject freePradoAd;
     public GameObject freeImpossibleAd;
     public GameObject bundle;
     public GameObject Gold;
    public GameObject Denerio;
    public GameObject freeCash;
    public GameObject MoveBtns;
    public GameObject youtubeAd;
    public GameObject YoutubeText;
    public GameObject facebookAd;
     public GameObject facebookText;
     
    
    [Header("Level Selection")]
    [Space(5)]
    public GameObject challangesSelection;

    [Header("Level Selection")]
    [Space(5)]
    public GameObject RewardgesSelection;
    public GameObject descriptionBox;
    /// <summary>
    /// LevelLocks and levelParent are parallel by level index. CheckLevelLocks walks LevelLocks and
    /// indexes levelParent with the same index, so levelParent must be at least as long.
    /// </summary>
    public GameObject[] LevelLocks;
    /// <summary>
    /// Indexed by event number 0 to 4. Start reads RewardlevelParent[0..4] and the first five
    /// children of each RewardedStar entry, so each array needs five entries and each star holder
    /// needs five Image children.
    /// </summary>
    public GameObject[] RewardLevelLocks;
    public GameObject[] RewardedStar;
    public Button[] levelParent;
    public Button[] RewardlevelParent;
    public Text LevelsDescText;
    public Button LevelNextButton;
    public Button RewardLevelNextButton;
    public ScrollRect LevelSlider;
    float lastUnlocked;
    /// <summary>
    /// Supplies levelsDescription for SelectLevel and highwayDistance for RemoveHighwayLocks. The
    /// latter reads entries 0 to 3, so at least four distances are needed.
    /// </summary>
    public LevelsData _description;
    /// <summary>
    /// Its levelsDescription is indexed by event number and read by SelectRewardLevel through
    /// getEventDescription.
    /// </summary>
    public LevelsData DailyEventDes;


    [Header("Environment Selection")]
    [Space(5)]
    public GameObject envSelectionPanel;
    [Header("Environment Selection")]
    [Space(5)]
    public GameObject onewayImage;
    /// <summary>
    /// envLocks[0..2] match the "ENV1" to "ENV3" keys checked in RemoveEnvLocks.
    /// </summary>
    public GameObject[] envLocks;
    /// <summary>
    /// highWayLocks and highwayUnlock use indexes 0 to 2, and highwayUnlockText uses 0 to 3. Entry
    /// k of the first two matches key "ENV" + (k + 1).
    /// </summary>
    public GameObject[] highWayLocks;
    public GameObject[] highwayUnlock;
    public Text currencyEnv;
    public Text DineroCurrency;
    public Text[] highwayUnlockText;

    [Header("HighWay Selection")]
    [Space(5)]
    public GameObject highwaySelection;
    public GameObject[] highwayLocks;

    [Header("Mode Selection")]
    [Space(5)]
    public GameObject levelModeSelection;
    public GameObject trafficModeSelection;
    public Text bestScoreOneWay;
    public Text bestScoreTwoWay;
    public Text bestScoreTimeTrail;

    [Header("Car Selection")]
    [Space(5)]
    public GameObject nextBtn, PrevBtn;
	public GameObject carsSelectionPanel;
	public GameObject unlockCarBtn;
	/// <summary>
	/// Start copies each car's starting rotation and position into carStartPos and carPos at the
	/// same index, so both arrays must be at least as long as cars. Browsing restores a car's pose
	/// from them before showing it.
	/// </summary>
	public GameObject[] cars;
    public Vector3[] carStartPos;
    public Vector3[] carPos;
	public Text carNameLabel;
    public Text carPriceLabel;
	public GameObject upgradeBtn;
	public GameObject paintBtn;
	public GameObject cannotApplyColor;

	public Text customizePriceLabel;
	public Image lockSprite,lockSpriteSub;
    public GameObject carSelectionCamera;
	public GameObject colorPanel;
	public GameObject colorAnim;
	public GameObject upgradePanel;
	public GameObject upgraderAnim;
    public GameObject unlockButton;

    /// <summary>
    /// carcounter is the car being browsed in the garage, and selectedCar is the car committed by
    /// SelectCarButton and saved as "LASTSELECTEDCAR". Both are static, so they keep their values
    /// across scene loads while the app runs.
    /// </summary>
    public static int selectedCar = 0;
    public static int carcounter = 0;


    int colorNumber;
	bool upgradeBool, customizeBool;

	[Header("Static variables")]
	public static bool isLoadingAd;
	/// <summary>
	/// Counts showMegaPack calls. Because it is static, it keeps counting across reloads of this
	/// scene.
	/// </summary>
	public static int menuLoaded = 0;
	/// <summary>
	/// When true at Start, initializeLevelPanel opens the challenge list in place of the main panel
	/// and then clears it.
	/// </summary>
	public static bool check;
    public static bool isShare = false;


    public static string userName;

	public GameObject purchaseCashSprite;

    /// <summary>
    /// Set by selectEnvironment and selectHighway: true for index 0 or 2, false otherwise.
    /// </summary>
    public static bool day;
    public static int totalLevels;
    /// <summary>
    /// Index of the single event that CheckRewardLocks left unlocked. SelectRewardLevel accepts
    /// only this index.
    /// </summary>
    public static int currentevent;
    public static int x = 1;



    /// <summary>
    /// Trial flags for cars 1 to 4, set after a watched video in TryCarBtnListener. They are never
    /// saved to PlayerPrefs, so a trial lasts only while these static fields keep their values.
    /// </summary>
    private static bool canUseCar1 = false;
    private static bool canUseCar2 = false;
    private static bool canUseCar3 = false;
    private static bool canUseCar4 = false;

    [SerializeField]
    public GameObject TryCarBtn;
    /// <summary>
    /// Last colour chosen through changeCarColor(int), which ClickBuyCarColor passes on once its
    /// rewarded video completes.
    /// </summary>
    int colorIndex;

    public GameObject Sound_On;
    public GameObject Sound_off;
    public GameObject[] envAd;
    public static MenuScript instance;
    static bool first=true;

    /// <summary>
    /// These flags are flipped by the settingQuitAds, modeAds and environmentAd timer chains.
    /// Setting a flag to false before an Invoke restarts the alternation from a known state.
    /// </summary>
    bool settingAdFlag = false;
    bool modeAdFlag=false;
     bool envAdFlag = false;

    public GameObject megaPack;
    public AudioSource clickSound;

    public GameObject ratePanel;
    public GameObject dummyColor;
    public GameObject rateBtn;
    public GameObject thankuBtn;
    public GameObject rateWarning;
    public GameObject[] stars;
    // Methods
   
    void Awake()
    {
        // Assigned in Awake so the reference exists before any Start in the scene runs.
        instance = this;
        // Unity ignores targetFrameRate while vSync is on, so vSync is switched off first for the
        // 30 fps cap to take effect.
        QualitySettings.vSyncCount = 0;

        QualitySettings.SetQualityLevel(0);
        Application.targetFrameRate = 30;
    }






    void Start()
    {
        isLoadingAd = true;
        Time.timeScale = 1;
        // Level 0 is always written as completed, so the first level can never be locked.
        PlayerPrefs.SetInt("LevelCompleted" + 0 , 1);
        totalLevels = levelParent.Length;
       //Initialize Levels Details.
         for (int i = 0; i < levelParent.Length; i++)
        {
            // Every index is written as completed immediately before it is read back. The check
            // therefore always passes, every level button gets the 1.1 scale, and CheckLevelLocks
            // later unlocks them all.
            PlayerPrefs.SetInt("LevelCompleted" + i , 1);
            if(PlayerPrefs.GetInt("LevelCompleted" + i) == 1)
            {
                levelParent[i].GetComponent<RectTransform>().localScale = new Vector3(1.1f,1.1f,1.1f);
            }
        } 
        //Garage Code
        if(!PlayerPrefs.HasKey("colorIdex")){

      PlayerPrefs.SetInt("colorIdex",1);
      PlayerPrefs.SetInt("CarIdex", 0);
      PlayerPrefs.SetInt("currentEvnt" + 1,1);
        }
        // settingOption writes "SettingNotification" once the update panel has been viewed. Until
        // then, the update badge stays visible.
        if(!PlayerPrefs.HasKey("SettingNotification")){
            SettingNoti.SetActive(false);
            UpdateNoti.SetActive(true);
        }else{
            SettingNoti.SetActive(false);
            UpdateNoti.SetActive(false);
        }

        // These calls run in this order because later steps read keys set earlier, such as the
        // first-run defaults above. initializeSetting reads "FIRSTTIME" before the first-cash
        // claim can set it.
        initializeLevelPanel();
        initializeGarage();
        initializeSetting();
        checkJoiningReward();

        //Traffic Mode initialize
        initializeTrafficMode();

        //MANAGE LOCKS AND UNLOCKS


        CheckLevelLocks();
        dayCheck();
        setIAPButtons();
        detectAndroidVersion();
        PlayerPrefs.SetInt("GameOverAd",1);
        // The starting pose of each car is captured once here. NextCarButton and PreviousCarButton
        // restore it whenever a car is shown again.
        for (int i = 0; i < cars.Length; i++)
        {
            carStartPos[i] = cars[i].transform.eulerAngles;
            carPos[i] = cars[i].transform.position;
        }
        // Event keys 1 to 5 map to RewardlevelParent[0..4]. A value of 2 disables the button and
        // turns all five stars yellow, a value of 1 enables it, and any other value leaves it as
        // it is. NotiDailyEvent ends up reflecting the last key in the loop that is 1 or 2.
        for(int i=1;i<6;i++)
        {
            if( PlayerPrefs.GetInt("currentEvnt" + i) == 2)
            {
                RewardlevelParent[i - 1].GetComponent<Button>().interactable = false;
                NotiDailyEvent.SetActive(false);
                for (int j = 0; j < 5; j++)
                {
                    RewardedStar[i - 1].transform.GetChild(j).GetComponent<Image>().color = Color.yellow;
                 }
                 }
                 else if( PlayerPrefs.GetInt("currentEvnt" + i) == 1)
                 {
                           RewardlevelParent[i - 1].GetComponent<Button>().interactable = true;
                           NotiDailyEvent.SetActive(true);
                           print("event false");
                 }
        }
        // "GotoLevels" is a one-shot request: when it is 1, the level list opens here and the flag
        // is reset so the next menu load does not repeat it.
        if(PlayerPrefs.GetInt("GotoLevels",0)==1)
        {
            SelectLevelsMode();
            PlayerPrefs.SetInt("GotoLevels",0);
        }
        AudioListener.volume = PlayerPrefs.GetFloat("SOUND");
	// Convert.ToInt32 rounds the stored float to the nearest integer, so 1.0 becomes 1 and selects
	// the "on" styling in ValueChangedSlider.
	var value = System.Convert.ToInt32(PlayerPrefs.GetFloat("SOUND"));
	ValueChangedSlider (value);

    }

    public void CheckLevelLocks()
    {
        // A level is unlocked exactly when its "LevelCompleted" key is 1. Missing keys read as 0,
        // so those levels stay locked with their buttons disabled.
        for (int i = 0; i < LevelLocks.Length; i++)
        {

            if(PlayerPrefs.GetInt("LevelCompleted" + i) == 1)
            {
                LevelLocks[i].SetActive(false);
                levelParent[i].interactable = true;
            }
            else
            {
                LevelLocks[i].SetActive(true);
                levelParent[i].interactable = false;
            }
        }
    }
    
    /// <summary>
    /// Accumulates hours of elapsed wall-clock time across launches in PlayerPrefs and opens the
    /// one event whose 12-hour band contains that total. "SpintTime" holds the total carried over
    /// at day changes, and "CurrentSpintTime" holds the running total that the bands are read from.
    /// </summary>
    public void CheckRewardLocks()
    {
       int eventIndex=0;
       int currentHour=System.DateTime.Now.Hour;
       int currentDay = System.DateTime.Now.Day;
       // The first call stores the current hour and day as the reference, so the same-day branch
       // below adds 0.
       if(!PlayerPrefs.HasKey("StarttHour")){

        PlayerPrefs.SetInt("StarttHour",currentHour);
        PlayerPrefs.SetInt("StartDay",currentDay);

       }
       if(PlayerPrefs.GetInt("StartDay")==currentDay){

      // On the same calendar day, the hours since "StarttHour" are added to the running total.
      // Example: a start hour of 10 and a current hour of 14 add 4. "StarttHour" then moves to
      // the current hour, so calling this again on the same day adds only the hours since.
      PlayerPrefs.SetInt("CurrentSpintTime",(PlayerPrefs.GetInt("CurrentSpintTime")+(currentHour-PlayerPrefs.GetInt("StarttHour"))));
      PlayerPrefs.SetInt("StarttHour",currentHour);
       }else{

      // The day difference compares only the day of the month; a start day in the month before
      // adds that month's length. Example: the 31st of a 31-day month followed by the 1st gives 1.
      var dayDiff=currentDay-PlayerPrefs.GetInt("StartDay");
      if(dayDiff<0) dayDiff+=System.DateTime.DaysInMonth(System.DateTime.Now.AddMonths(-1).Year,System.DateTime.Now.AddMonths(-1).Month);
      // On the next calendar day, the hours left before midnight are added to the hours since
      // midnight. Example: a start hour of 20 and a current hour of 3 add 3 + 24 - 20 = 7.
      if(dayDiff==1){

          var num1= currentHour+24-PlayerPrefs.GetInt("StarttHour");
         PlayerPrefs.SetInt("SpintTime",(PlayerPrefs.GetInt("SpintTime")+num1));
      }else{

         // For a gap of two days or more, only the current hour plus whole days is added, and the
         // hours of the start day are not counted. Example: a gap of 2 at hour 5 adds 5 + 48 = 53.
         var num2=currentHour+(dayDiff*24);
         PlayerPrefs.SetInt("SpintTime",(PlayerPrefs.GetInt("SpintTime")+num2));

      }
         // After a day change, the running total is reset to the carried-over total and the
         // reference moves to now.
         PlayerPrefs.SetInt("CurrentSpintTime",PlayerPrefs.GetInt("SpintTime"));
         PlayerPrefs.SetInt("StarttHour",currentHour);

	     PlayerPrefs.SetInt("StartDay",currentDay);


       }
       Debug.Log("Today Tart Time == "+PlayerPrefs.GetInt("StarttHour")+"Time SpintTotal = "+PlayerPrefs.GetInt("CurrentSpintTime"));
       // The total is split into 12-hour bands: up to 12 opens event 0, 13–24 opens 1, 25–36 opens
       // 2, 37–48 opens 3, and above 48 opens 4 and clears both counters so the cycle starts again.
       if(12>=PlayerPrefs.GetInt("CurrentSpintTime")){
           eventIndex=0;
          // "RemainingTime" holds the upper limit of the current band (11, 24, 36 or 48), and
          // Update subtracts the total from it for the countdown.
          PlayerPrefs.SetInt("RemainingTime",11);
           }else if(24>=PlayerPrefs.GetInt("CurrentSpintTime")){
               
               eventIndex=1;
              
          PlayerPrefs.SetInt("RemainingTime",24);

           }else if(36>=PlayerPrefs.GetInt("CurrentSpintTime")){
               eventIndex=2;
             
          
            PlayerPrefs.SetInt("RemainingTime",36);
               
           }else if(48>=PlayerPrefs.GetInt("CurrentSpintTime")){
               eventIndex=3;
           
          
            PlayerPrefs.SetInt("RemainingTime",48);
               
           }else{
               eventIndex=4;
               
               // Deleting both keys makes them read as 0, so the next call starts again in band 0.
               // "RemainingTime" is left at its previous value here.
               PlayerPrefs.DeleteKey("SpintTime");
               PlayerPrefs.DeleteKey("CurrentSpintTime");
           
            
               
           }
        print("remaining time = "+(PlayerPrefs.GetInt("CurrentSpintTime")-PlayerPrefs.GetInt("RemainingTime")));
       // Update rewrites this label on the next frame, so this text is only shown briefly.
       RewminigTimeReward.text = (PlayerPrefs.GetInt("CurrentSpintTime")-PlayerPrefs.GetInt("RemainingTime")).ToString()+(":0:20").ToString();
       // Only the lock of event eventIndex is removed, and currentevent records it.
       // SelectRewardLevel compares against that value. DailyEventTime is hidden while that
       // event's key is 1, meaning it is open.
       for (int i = 0; i < RewardLevelLocks.Length; i++)
        {
            if(eventIndex==i)
            {
                RewardLevelLocks[i].SetActive(false);
                currentevent=i;
                if(PlayerPrefs.GetInt("currentEvnt"+(i+1))==1){
                     DailyEventTime.SetActive(false);

                }else{
                      DailyEventTime.SetActive(true);

                }
            }
            else
            {
                RewardLevelLocks[i].SetActive(true);
                // Every event other than the open one is locked, but its button is still left
                // interactable. SelectRewardLevel ignores taps on them by comparing against
                // currentevent.
                RewardlevelParent[i].GetComponent<Button>().interactable = true;
            }
        }
    }

    private void detectAndroidVersion()
    {
    }




    void Update()
    {
        var min=System.DateTime.Now.Minute;
        var sec=System.DateTime.Now.Second;

        // Example: with "RemainingTime" 24 and a total of 20 hours, 4 hours are left. Minutes and
        // seconds count down to the next full minute and hour of the wall clock, and a started hour
        // is taken off the hours. At 10 minutes and 15 seconds past the hour, the label shows 3, 50
        // and 45.
        var hrs = PlayerPrefs.GetInt("RemainingTime")-PlayerPrefs.GetInt("CurrentSpintTime");
        sec=60-sec;
        // At exactly minute 0, the hour is not reduced and min shows as 60. For example, at 0
        // minutes and 20 seconds, hrs stays as it is and the label shows 60 and 40. At second 0,
        // sec shows 60.
        if(min != 0)
        {
            hrs--;
        }
        min=60-min;
        RewminigTimeReward.text = hrs + " : " + min + " : " + sec.ToString();

        // Both balances are read from PlayerPrefs every frame, so any handler that writes "combo"
        // or "Currency" shows up on the next frame without further calls.
        DineroCurrency.text = PlayerPrefs.GetInt("combo").ToString();
        currencyEnv.text = PlayerPrefs.GetInt("Currency").ToString();
        // FreepradoAd sets "changeAdd" and FreeImpossibleTracksAd sets "changeAdd1". The second
        // check runs after the first, so once "changeAdd1" is set, both buttons stay hidden
        // whatever "changeAdd" holds.
        if (PlayerPrefs.GetInt("changeAdd") == 1)
        {
            freePradoAd.SetActive(false);
            freeImpossibleAd.SetActive(true);
        }
        if (PlayerPrefs.GetInt("changeAdd1") == 1)
        {
            freePradoAd.SetActive(false);
            freeImpossibleAd.SetActive(false);
            MoveBtns.GetComponent<Animator>().enabled = true;
        }
        // "AD" and "AD1" are set by YoutubeAdFree and FaceBookAdFree. Once set, their buttons stay
        // disabled on every later frame.
        if (PlayerPrefs.GetInt("AD") == 1)
        {
            youtubeAd.GetComponent<Button>().enabled = false;
            YoutubeText.SetActive(true);
        }
        if (PlayerPrefs.GetInt("AD1") == 1)
        {
            facebookAd.GetComponent<Button>().enabled = false;
            facebookText.SetActive(true);
        }
       
    }

	/// <summary>
	/// Second step of a car switch: 0.1 s after the first OrbitCam call, it is called again and the
	/// arrows are re-enabled 0.1 s later. Taps are therefore blocked for about 0.2 s.
	/// </summary>
	void OnSecondRotate()
	{
		OrbitCam.ins.OnChangeValue ();
		Invoke ("activeBtns", 0.1f);
	}
	void OnSecond(){
		OrbitCam.ins.OnChange ();
		Invoke ("activeBtns", 0.1f);
	}
	void activeBtns()
	{
		nextBtn.GetComponent<Button>().enabled = true;
		PrevBtn.GetComponent<Button>().enabled = true;
	}

    /// <summary>
    /// Because menuLoaded is static and only grows, the mega pack can open only on the second call,
    /// and only while "UNLOCKFULLGAME" is not 1.
    /// </summary>
    private void showMegaPack()
    {
       
       
        menuLoaded++;
        if (menuLoaded == 2)
        {

            if (!PlayerPrefs.GetInt("UNLOCKFULLGAME").Equals(1))
            {
                openMegaPack();
            }
        }

       
    }

    #region Daily Reward
    public void checkJoiningReward()
    {
		// "FIRSTTIME" stays unset until ClaimCashButton runs, so the first-cash offer reappears on
		// every menu load until it is claimed.
		if (PlayerPrefs.GetInt ("FIRSTTIME") != 1) {
			firstTimeCashSprite.SetActive (true);
		}
    }

    public void ClaimCashButton()
    {
        // Adds 500 coins and sets the flag that both checkJoiningReward and initializeSetting read
        // as "not a first run".
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 500);
        PlayerPrefs.SetInt("FIRSTTIME", 1);
        firstTimeCashSprite.SetActive(false);
    }

    /// <summary>
    /// Decides which daily bonus is claimable from the time since "PlayDate". TimeSpan.Days counts
    /// whole 24-hour periods, not calendar days: a stored 23:00 followed by 22:00 the next day
    /// gives 0, and nothing is shown. "PlayDate" is written with the current culture's format and
    /// parsed back the same way.
    /// </summary>
    public void dayCheck()
    {
        if (PlayerPrefs.HasKey("PlayDate"))
        {
            System.DateTime oldDate = System.Convert.ToDateTime(PlayerPrefs.GetString("PlayDate"));
            System.DateTime currentDate = System.DateTime.Now;
            System.TimeSpan diff = currentDate.Subtract(oldDate);

            // Exactly one full day since the last shown bonus continues the streak at "BONUSDAY".
            // A gap of zero days changes nothing and keeps the stored date.
            if (diff.Days == 1)
            {
                dailyBonusPanel.SetActive(true);
                int dayNumber = PlayerPrefs.GetInt("BONUSDAY", 1);
                // "BONUSDAY" counts from 1 and is used as dayNumber - 1 to pick the button.
                // DailyBonus stores 7 after the sixth claim, and that wraps back to day 1 here. A
                // missing key means day 1.
                if (dayNumber != 7) 
                {
                    // Every day is disabled first, so only the day at dayNumber - 1 ends up tinted
                    // and interactable. dayNumber must lie between 1 and the array length.
                    for (int j = 0; j < dailyRewardBoundary.Length; j++)
                    {
                        dailyRewardBoundary[j].color = dayDisabled;
                        dailyRewardDays[j].interactable = false;
                    }
                    print("day reward Name" + dailyRewardBoundary[dayNumber - 1].transform.GetChild(0).gameObject.name);
                    // The first child of the chosen day's boundary is hidden, and the same is done
                    // for day 0 in the other branches.
                    dailyRewardBoundary[dayNumber - 1].transform.GetChild(0).gameObject.SetActive(false);
                    dailyRewardBoundary[dayNumber - 1].color = dayEnabled;
                    dailyRewardDays[dayNumber - 1].interactable = true;
                    string d = System.Convert.ToString(currentDate);
                    PlayerPrefs.SetString("PlayDate", d);
                }
                else
                {
                    Debug.Log("Relajfhsdhf");
                    string d = System.Convert.ToString(System.DateTime.Now);
                    PlayerPrefs.SetString("PlayDate", d);

                    dailyBonusPanel.SetActive(true);
                    // The loop starts at index 1 because index 0 is enabled straight after it.
                    // This restarts the visible streak at day 1 without changing "BONUSDAY", which
                    // only DailyBonus writes.
                    for (int j = 1; j < dailyRewardBoundary.Length; j++)
                    {
                        dailyRewardBoundary[j].color = dayDisabled;
                        dailyRewardDays[j].interactable = false;
                    }
                    dailyRewardBoundary[0].color = dayEnabled;
                    dailyRewardDays[0].interactable = true;
                    print("day reward Name 2 " + dailyRewardBoundary[0].transform.GetChild(0).gameObject.name);
                    dailyRewardBoundary[0].transform.GetChild(0).gameObject.SetActive(false);
                }
            }

            else if(diff.Days > 1)
            {
                // A gap of more than one day shows the bonus panel again with only day 1
                // claimable.
                dailyBonusPanel.SetActive(true);
                for (int j = 1; j < dailyRewardBoundary.Length; j++)
                {
                    dailyRewardBoundary[j].color = dayDisabled;
                    dailyRewardDays[j].interactable = false;
                }
                dailyRewardBoundary[0].color = dayEnabled;
                dailyRewardDays[0].interactable = true;
                print("day reward Name 1 " + dailyRewardBoundary[0].transform.GetChild(0).gameObject.name);
                dailyRewardBoundary[0].transform.GetChild(0).gameObject.SetActive(false);
                string d = System.Convert.ToString(currentDate);
                PlayerPrefs.SetString("PlayDate", d);
            }
        }
        else
        {
            // With no saved date, the first launch stores now and offers day 1.
            string d = System.Convert.ToString(System.DateTime.Now);
            PlayerPrefs.SetString("PlayDate", d);

            dailyBonusPanel.SetActive(true);
            for (int j = 1; j < dailyRewardBoundary.Length; j++)
            {
                dailyRewardBoundary[j].color = dayDisabled;
                dailyRewardDays[j].interactable = false;
            }
            dailyRewardBoundary[0].color = dayEnabled;
            dailyRewardDays[0].interactable = true;
            print("day reward Name 0 " + dailyRewardBoundary[0].transform.GetChild(0).gameObject.name);
            dailyRewardBoundary[0].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    int dailyRewardValue(int index)
    {
        // Six rewards indexed by day minus one: day 1 pays 50 and day 6 pays 1000. An index
        // outside 0 to 5 throws.
        int[] rewards = { 50, 100, 200, 500, 800, 1000 };
        return rewards[index];
    }

    /// <summary>
    /// The day parameter is 1-based. Example: day 3 pays 200 coins and stores "BONUSDAY" as 4,
    /// which dayCheck offers next time exactly one day has passed. Claiming day 6 stores 7, which
    /// dayCheck wraps back to day 1.
    /// </summary>
    public void DailyBonus(int day)
    {
        int reward = dailyRewardValue(day - 1);
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + reward);
        PlayerPrefs.SetInt("BONUSDAY", day + 1);
        // The greeting line is only filled in when the static userName has been set.
        if (userName != null)
        {
            dailyRewardUserName.text = "Hey! " + userName;
        }
        dailyRewardDays[day - 1].interactable = false;
        dailyRewardSubPanel.SetActive(true);
    }

    public void CloseDailyRewardPanel()
    {
        playClickSound();
        dailyRewardSubPanel.SetActive(false);
        dailyBonusPanel.SetActive(false);
    }
    #endregion

    #region VisualElements

    public void RateUsButton()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moderncar.traffic&hl=en");
    }

    public void MoreGamesButton()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void PrivacyPolicyLink()
    {
        playClickSound();
        Application.OpenURL(privacyLink);
    }
	/// <summary>
	/// Opens whatever address the button passes in, so each button can point at its own page.
	/// </summary>
	public void LINKS(string LINK)
	{
		playClickSound();
		Application.OpenURL(LINK);
	}
    public void GetFreeCashButton()
    {
        playClickSound();
        getFreeCashPanel.SetActive(true);
    }
    public void CloseButtonGetFreeCash()
    {
        playClickSound();
        getFreeCashPanel.SetActive(false);
    }


    #endregion

     void  initializeTrafficMode(){
      
       // Missing best-score keys read as 0 and show as "0".
       bestScoreOneWay.text = PlayerPrefs.GetInt("bestScoreOneWay").ToString();
       bestScoreTwoWay.text = PlayerPrefs.GetInt("bestScoreTwoWay").ToString();
       bestScoreTimeTrail.text = PlayerPrefs.GetInt("bestScoreTimeAttack").ToString();
        
   }
    public void selectFreeTrafficMode(int index){


      // The chosen mode index is saved before the loading scene is requested, so the saved value
      // is in place whatever runs after the load.
      PlayerPrefs.SetInt("SelectedModeIndex", index);
      topBar.SetActive(false);
      Application.LoadLevel("LoadingScreen");
    }
    public void RaceBtn()
    {

     // Loading is delayed by 0.5 s through Invoke.
     Invoke("LoadScene", 0.5f);
    }
     void LoadScene()
    {
        Application.LoadLevel("LoadingScreen");
    }

	public void BackFromLevelTraffic()
	{
		playClickSound ();
		envSelectionPanel.SetActive (true);
		levelModeSelection.SetActive (false);
	}
    /// <summary>
    /// Works as a two-step back: if the description box is open, only that box and its Next button
    /// close. Otherwise the view returns to environment selection.
    /// </summary>
    public void BackFromTrafficeFree(){
        playClickSound();
		if (descriptionBox.activeSelf) {
			descriptionBox.SetActive (false);
			LevelNextButton.gameObject.SetActive (false);
       } else{
			envSelectionPanel.SetActive (true);
			trafficModeSelection.SetActive (false);
         envAdFlag = false;
		}
    }


    #region Purchase Cash
    public void PurchaseCashButton()
    {
        playClickSound();
        purchaseCashSprite.SetActive(true);
    }
    public void PurchaseCashBackButton()
    {
        playClickSound();
        purchaseCashSprite.SetActive(false);
    }

    public void WatchVideoGetCashBtn()
    {
        // The callback runs only when the rewarded video reports completion. It reads the balance
        // at that moment and adds 100.
        CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.WatchGetCoin, () => {
            int cash = PlayerPrefs.GetInt("Currency");
            GameTools.ShowTip("恭喜您获得" + 100 + "金币!");
            PlayerPrefs.SetInt("Currency", cash + 100);
        }, true);
    }


    #endregion

    #region Garage Implementation
    void initializeGarage()
    {
        // Garage browsing starts on the last committed car, or on car 0 when none was saved.
        if (PlayerPrefs.HasKey("LASTSELECTEDCAR"))
        {
            selectedCar = PlayerPrefs.GetInt("LASTSELECTEDCAR");
            carcounter = selectedCar;
        }
        else
        {
            selectedCar = 0;
            carcounter = 0;
        }

        // Car 0 is always marked as owned.
        PlayerPrefs.SetInt("CAR0", 1);
    }


    public void GarageButton()
    {
        CWSDK.CWSDKManager.Instance.HideBanner();
        playClickSound();
        // openUnlockCarPanel is scheduled only when the main panel is already hidden and at least
        // one "CAR" key is not 1. SelectCarButton cancels the pending call.
        if (!mainPanel.activeInHierarchy && isUnlockCarAvailable())
        {
            Invoke("openUnlockCarPanel", 2);
        }
        mainPanel.SetActive(false);
        carsSelectionPanel.SetActive(true);

        maincamera.SetActive(false);
        // The shown car is activated before currentCarStatus so that its CarStats data can be read
        // for the labels and the upgrade UI.
        cars[carcounter].SetActive(true);
        carSelectionCamera.SetActive(true);

        currentCarStatus();
        checkUnlockCarStatus();

        CarUpgradation.instance.setCurrentUpgradeUI(cars[carcounter].GetComponent<CarStats>().data, carcounter);

        // "unlockcar" is set on entry and cleared by the first next or previous tap.
        PlayerPrefs.SetInt("unlockcar", 1);
        // Re-applies the saved colour index ("colorIdex") to the car stored at "CarIdex".
        changeCarColor(PlayerPrefs.GetInt("colorIdex"), PlayerPrefs.GetInt("CarIdex"));
        print("Open Grage");
    }

    public void GarageBacktoMainButton()
    {


        playClickSound();
        mainPanel.SetActive(true);
        carsSelectionPanel.SetActive(false);

        maincamera.SetActive(true);
        carSelectionCamera.SetActive(false);
    }

    public void SelectCarButton()
    {
        CWSDK.CWSDKManager.Instance.ShowBannerView();
        playClickSound();
        carsSelectionPanel.SetActive(false);
        carSelectionCamera.SetActive(false);
        maincamera.SetActive(true);

        CancelInvoke("openUnlockCarPanel");
        // Commits the browsed car: selectedCar takes carcounter and is saved as "LASTSELECTEDCAR"
        // for the next initializeGarage.
        selectedCar = carcounter;
        PlayerPrefs.SetInt("LASTSELECTEDCAR", selectedCar);

        modeAdFlag = false;

        // Restarts the mode timer chain, which keeps running only while the main panel is active.
        Invoke("modeAds", 5f);
    }

    public void NextCarButton()
    {


        playClickSound();

        // Side panels are closed so they never show data from the previous car.
        colorPanel.SetActive(false);
        upgradePanel.SetActive(false);
        cannotApplyColor.SetActive(false);


        OrbitCam.ins.OnChange();
        nextBtn.GetComponent<Button>().enabled = false;
        PrevBtn.GetComponent<Button>().enabled = false;
        Invoke("OnSecond", 0.1f);
            // Wraps around: with five cars, index 4 goes to 0. PreviousCarButton wraps the other
            // way, from 0 to cars.Length - 1.
            if (carcounter == cars.Length - 1)
            {
                carcounter = 0;
            }
            else
            {
                carcounter = carcounter + 1;
            }
        
        // The new car's saved pose is restored while it is still inactive. delayCarActive then
        // hides every car and shows only this one 0.1 s later, in step with the camera.
        cars[carcounter].transform.eulerAngles = carStartPos[carcounter];
        cars[carcounter].transform.position = carPos[carcounter];
        Invoke("delayCarActive", 0.1f);
        
       

         // Labels update immediately with the new index, before the car becomes visible.
         currentCarStatus();

        if (PlayerPrefs.GetInt("unlockcar") == 1)
        {
            PlayerPrefs.SetInt("unlockcar", 0);
        }
        changeCarColor(PlayerPrefs.GetInt("colorIdex"), PlayerPrefs.GetInt("CarIdex"));
    }

    void delayCarActive()
    {
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(false);
        }
        cars[carcounter].SetActive(true);
    }
    public void PreviousCarButton()
    {

        playClickSound();
        colorPanel.SetActive(false);
        upgradePanel.SetActive(false);
        cannotApplyColor.SetActive(false);
        OrbitCam.ins.OnChangeValue();

        nextBtn.GetComponent<Button>().enabled = false;
        PrevBtn.GetComponent<Button>().enabled = false;
        Invoke("OnSecondRotate", 0.1f);
		if (carcounter == 0)
        {
            carcounter = cars.Length - 1;
        }
        else
        {
            carcounter = carcounter - 1;
        }

        cars[carcounter].transform.eulerAngles = carStartPos[carcounter];
        cars[carcounter].transform.position = carPos[carcounter];
        Invoke("delayCarActive", 0.1f);
        
      

        currentCarStatus();
        if (PlayerPrefs.GetInt("unlockcar") == 1)
        {
            PlayerPrefs.SetInt("unlockcar", 0);
        }
        changeCarColor(PlayerPrefs.GetInt("colorIdex"), PlayerPrefs.GetInt("CarIdex"));
    }

    /// <summary>
    /// Names are indexed directly by carcounter, so there are five entries for indexes 0 to 4.
    /// </summary>
    string getCarName()
    {
        string[] names = { "MINI", "罗孚", "兰博基尼", "雪佛兰", "布加迪" };
        return names[carcounter];
    }

    /// <summary>
    /// Callers pass carcounter - 1 because car 0 is free. For example, car 1 costs 8000 and car 4
    /// costs 30000.
    /// </summary>
    int getCarPrice(int index)
    {
       int[] carPricesArray = { 8000, 12000, 20000, 30000, 45000 };
        return carPricesArray[index];
    }
    public void TryCarBtnListener()
    {
        // After a completed video, only cars 1 to 4 get a trial flag, and car 0 has no case. The
        // trial then goes through checkCarAchi, so it advances the same achievement counters as a
        // purchase.
        CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.TryCar, () => {
            switch (carcounter)
            {
                case 1:
                    canUseCar1 = true;
                    break;
                case 2:
                    canUseCar2 = true;
                    break;
                case 3:
                    canUseCar3 = true;
                    break;
                case 4:
                    canUseCar4 = true;
                    break;

            }
            checkCarAchi();
            currentCarStatus();

        }, true);
    }
    public void UnlockCar()//Buying Model of Car
    {
		// Buys the shown car. Example: with a balance of 10000, car 2 costs 12000, so only the tip
		// is shown and nothing is saved. With a balance of 15000, 12000 is deducted and "CAR2" is
		// set to 1.
		int price = getCarPrice (carcounter - 1);
		if (PlayerPrefs.GetInt ("Currency") >= price) {
			PlayerPrefs.SetInt ("Currency", PlayerPrefs.GetInt ("Currency") - price);
			PlayerPrefs.SetInt ("CAR" + carcounter, 1);
			checkCarAchi ();
			currentCarStatus ();
		} else {
			GameTools.ShowTip ("金币不足!");
		}
    }
   

    /// <summary>
    /// Returns the trial flag for cars 1 to 4. Any other id, including 0, gives false.
    /// </summary>
    bool GetCanTryStatus(int carID)
    {
        switch (carID)
        {
            case 1:

                if (canUseCar1)
                    return true;
                return false;
            case 2:
                if (canUseCar2)
                    return true;
                return false;
            case 3:
                if (canUseCar3)
                    return true;
                return false;
            case 4:
                if (canUseCar4)
                    return true;
                return false;
        }
        return false;
    }



    void currentCarStatus()
    {
		carNameLabel.text = getCarName ();
		// Car 0 is always treated as owned, so its lock, price, buy and try controls are hidden.
		if (carcounter == 0) {
			carPriceLabel.text = "";
			unlockButton.SetActive (false);
			TryCarBtn.SetActive (false);
			lockSprite.enabled =false;
			lockSpriteSub.enabled = false;
			upgradeBtn.SetActive (true);
			paintBtn.SetActive (true);
		} else {
			bool canTry = GetCanTryStatus (carcounter);
			// A car counts as locked only when it is neither bought ("CAR" key 1) nor on trial. A
			// locked car shows the price and the buy and try buttons, and hides upgrade and paint.
			if (PlayerPrefs.GetInt ("CAR" + carcounter) != 1 && !canTry) {
				carPriceLabel.text = "花费 $" + getCarPrice (carcounter - 1) + "购买";
				unlockButton.SetActive (true);
				TryCarBtn.SetActive (true);
				lockSprite.enabled =true;
				lockSpriteSub.enabled = true;
				upgradeBtn.SetActive (false);
				paintBtn.SetActive (false);
			} else {
				unlockButton.SetActive (false);
				TryCarBtn.SetActive (false);
				lockSprite.enabled =false;
				lockSpriteSub.enabled = false;
				carPriceLabel.text = "";
				upgradeBtn.SetActive (true);
				paintBtn.SetActive (true);
			}
		}
        // When the car allows colour changes, CarUpgradation is given colour 0 for it before the
        // upgrade UI is refreshed.
        if (cars[carcounter].GetComponent<CarStats>().data.canChangeColor)
        {
            CarUpgradation.instance.changeCarColor(0, cars[carcounter].GetComponent<CarStats>().data);
        }


        CarUpgradation.instance.setCurrentUpgradeUI(cars[carcounter].GetComponent<CarStats>().data, carcounter);
    }

    public void UpgradeCarButton()
    {
        playClickSound();
        upgradePanel.SetActive(true);
        upgraderAnim.GetComponent<DOTweenAnimation>().DORestart(false);
cannotApplyColor.SetActive(false);
    }

    public void closeUpgradeCarButton()
    {
        playClickSound();
        upgradePanel.SetActive(false);
    }

    /// <summary>
    /// Opens the colour panel only for cars whose data allows colour changes. Otherwise it shows
    /// the warning for 2 s through noColorWarning. In both cases the saved colour is re-applied
    /// afterwards.
    /// </summary>
    public void paintCarButton()
    {
        playClickSound();


		if (cars[carcounter].GetComponent<CarStats>().data.canChangeColor)
        {
			CarUpgradation.instance.setCurrentCarColorUI(cars[carcounter].GetComponent<CarStats>().data);
           
            colorPanel.SetActive(true);
            colorAnim.GetComponent<DOTweenAnimation>().DORestart(false);
cannotApplyColor.SetActive(false);
        }
        else
        {
            StartCoroutine(noColorWarning());
        }

        changeCarColor(PlayerPrefs.GetInt("colorIdex"), PlayerPrefs.GetInt("CarIdex"));
		CarUpgradation.instance.check ();

    }

    public void closePaintPanel()
    {
        playClickSound();
        colorPanel.SetActive(false);
    }

    /// <summary>
    /// Previews a colour through ClickColor and remembers it in colorIndex. Nothing is bought until
    /// ClickBuyCarColor completes its video.
    /// </summary>
    public void changeCarColor(int index)
    {
        playClickSound();
		CarUpgradation.instance.ClickColor(index, cars[carcounter].GetComponent<CarStats>().data);
		colorIndex = index;
    }
    public void ClickBuyCarColor()
    {
        playClickSound();
        CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.UnLockSkin, () => {
            CarUpgradation.instance.purchaseColor(colorIndex, cars[carcounter].GetComponent<CarStats>().data, carcounter);

        }, true);
    }
    /// <summary>
    /// Takes the car data from carIndex but passes carcounter as the car index to purchaseColor.
    /// </summary>
    public void changeCarColor(int index,int carIndex)
    {
        CarUpgradation.instance.purchaseColor(index, cars[carIndex].GetComponent<CarStats>().data, carcounter);
    }

    IEnumerator noColorWarning()
    {
        cannotApplyColor.SetActive(true);
        yield return new WaitForSeconds(2f);
        cannotApplyColor.SetActive(false);
    }

    /// <summary>
    /// Each of the six upgrade handlers works the same way: the callback runs after a completed
    /// video and reads carcounter at that moment, so the upgrade goes to the car shown when the ad
    /// ends.
    /// </summary>
    public void turbineUpgradation()
    {
        CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.UpGradeCar, () => {
            CarUpgradation.instance.turbineUpgradation(cars[carcounter].GetComponent<CarStats>().data);

        }, true);
    }
    public void pistonUpgradation()
    {
        CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.UpGradeCar, () => {
            CarUpgradation.instance.pistonsUpgradation(cars[carcounter].GetComponent<CarStats>().data);

        }, true);
    }
    public void tuningUpgradation()
    {
        CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.UpGradeCar, () => {
            CarUpgradation.instance.tuningUpgradation(cars[carcounter].GetComponent<CarStats>().data);

        }, true);
    }
    public void gearboxUpgradation()
    {
        CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.UpGradeCar, () => {
            CarUpgradation.instance.gearboxUpgradation(cars[carcounter].GetComponent<CarStats>().data);

        }, true);
    }
    public void shockUpgradation()
    {
        CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.UpGradeCar, () => {
            CarUpgradation.instance.shocksUpgradation(cars[carcounter].GetComponent<CarStats>().data);

        }, true);
    }
    public void wheelUpgradation()
    {

        CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.UpGradeCar, () => {
            CarUpgradation.instance.wheelsUpgradation(cars[carcounter].GetComponent<CarStats>().data);

        }, true);
    }
    #endregion


    #region Settings

    void initializeSetting()
    {

		// Before the first-cash claim, sound is forced to full volume and saved. After the claim,
		// the saved "SOUND" value is used.
		if (PlayerPrefs.GetInt ("FIRSTTIME") != 1) {

			AudioListener.volume = 1;
			soundBar=1;
			PlayerPrefs.SetFloat ("SOUND", 1);
		} else {
			AudioListener.volume=PlayerPrefs.GetFloat("SOUND");

			soundBar=PlayerPrefs.GetFloat("SOUND");

		}
        }

    

    public void SettingsButton()
        {
			
        playClickSound();
            settingsSprite.SetActive(true);
        settingAdFlag = false;
        // Starts a 4-second self-renewing timer. settingQuitAds keeps it going only while the
        // settings or quit panel is active, and SettingsBackButton cancels it.
        Invoke("settingQuitAds",4f);
        }

    public void SettingsBackButton()
        {
        playClickSound();
        CancelInvoke("settingQuitAds");
        settingsSprite.SetActive(false);
    }


    /// <summary>
    /// The value is saved to "SOUND" and set as the listener volume. Only 0 and 1 swap the on/off
    /// button styles. Any other value changes the volume but leaves the styles as they were.
    /// </summary>
    public void ValueChangedSlider(int VALUE)
    {
        soundBar = VALUE;
        PlayerPrefs.SetFloat ("SOUND", VALUE);
        AudioListener.volume = VALUE;

		if (VALUE == 1) {
			Sound_off.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
			Sound_off.transform.GetChild (0).GetComponent<Text> ().color = Color.white;
			Sound_On.transform.GetChild (0).GetComponent<Text> ().color = Color.black;
			Sound_On.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		}
		if (VALUE == 0) {
			Sound_off.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			Sound_On.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
			Sound_off.transform.GetChild (0).GetComponent<Text> ().color = Color.black;
			Sound_On.transform.GetChild (0).GetComponent<Text> ().color = Color.white;
		}
    }

    #endregion

    public void QuitGameYesButton()
    {
        playClickSound();
        Application.Quit();
    }
    public void QuitGameNoButton()
    {
        playClickSound();
        mainPanel.SetActive(true);
        CancelInvoke("settingQuitAds");
        quitgamePanel.SetActive(false);
		
    }
    public void QuitButton()
    {
        playClickSound();
        mainPanel.SetActive(false);
        quitgamePanel.SetActive(true);

        // Starts the same 4-second chain as the settings panel. QuitGameNoButton cancels it.
        settingAdFlag = false;
        Invoke("settingQuitAds",4f);
    }

    #region New Gameplay Implementation
    public void SelectFreeMode()
    {
        playClickSound();
        // A level number of 0 marks free drive, and "RespawnExtra" 1 is its respawn setting.
        // LevelNext writes 2 for the level route.
        LevelManager.levelNumber = 0;
        LevelChallange._level = 0;
        PlayerPrefs.SetInt("RespawnExtra", 1);
        mainPanel.SetActive(false);
        highwaySelection.SetActive(true);
        RemoveHighwayLocks();
    }
    public void backFromLongDrive()
    {
        highwaySelection.SetActive(false);
        mainPanel.SetActive(true);
    }
    public void backFromEnvironment()
    {
        playClickSound();

		print (" other levels");
        
        highwaySelection.SetActive(false);
        envSelectionPanel.SetActive(false);

		// "EnvetToEnv" records the route: SelectRewardLevel writes 2 and SelectLevel writes 1. The
		// value decides which list the back button returns to.
		if(PlayerPrefs.GetInt("EnvetToEnv")==2)	{
				RewardgesSelection.gameObject.SetActive(true);
				challangesSelection.SetActive (false);
		}else{
				RewardgesSelection.gameObject.SetActive(false);
				challangesSelection.SetActive (true);
		
		} modeAdFlag = false;
        Invoke("modeAds",5f);
	}
    public void backFromHighway()
    {
        playClickSound();
        highwaySelection.SetActive(false);
        envSelectionPanel.SetActive(false);

        if (PlayerPrefs.GetInt("EnvetToEnv") == 2)
        {
            RewardgesSelection.gameObject.SetActive(true);
            challangesSelection.SetActive(false);
        }
        else
        {
            RewardgesSelection.gameObject.SetActive(false);
            challangesSelection.SetActive(true);

        }
        modeAdFlag = false;
        Invoke("modeAds", 5f);
    }

    public void BackToMainEnvSelection()
    {
        playClickSound();
        mainPanel.SetActive(true);
        envSelectionPanel.SetActive(false);
    }

    public void selectEnvironment(int index)
    {
		
        // The level to load is set before the lock check, so a tap on a locked environment still
        // changes it.
        LoadingScript.leveltoload = index;
        if (LevelManager.levelNumber == 10)
        {
            onewayImage.GetComponent<Button>().interactable = false;
        }
        else
        {
            onewayImage.GetComponent<Button>().interactable = true;
        }
        if (index != 0)
        {
            if (PlayerPrefs.GetInt("ENV" + index) != 1)
            {
                // A locked environment is unlocked by a completed rewarded video, but the view
                // does not advance, so the player taps again to continue. The first unlock also
                // reveals achievement 17.
                CWSDK.CWSDKManager.Instance.ShowRewardedVideoAd(RewardVideoADType.UnLockEnv, () => {
                    PlayerPrefs.SetInt("ENV" + index, 1);
                    RemoveEnvLocks();
                    if (!PlayerPrefs.HasKey("firstEnvBought"))
                    {
                        PlayerPrefs.SetInt("firstEnvBought", 1);
                        LeaderboardManager.currentAchievement = 17;
                        leader.revealAcheivements();
                    }
                }, true);
               
            }
            else
            {
                envSelectionPanel.SetActive(false);
				// The mode panel opens only after the first play. On the first play,
				// SelectLevelsMode calls this and then loads the game directly.
				if (PlayerPrefs.GetInt ("FristPlay") == 1) {
					trafficModeSelection.SetActive (true);

				}
            }
        }
        else
        {
            envSelectionPanel.SetActive(false);
			if (PlayerPrefs.GetInt ("FristPlay") == 1) {
				trafficModeSelection.SetActive (true);

			}
        }
        if(index == 0 || index== 2)
        {
            day = true;
        }
        else
        {
            day = false;
        }
		PlayerPrefs.SetInt ("FristPlay", 1);
    }

    /// <summary>
    /// Highway counterpart of selectEnvironment: a locked highway costs 500 coins instead of a
    /// video, and a short balance opens the purchase-cash panel. The stored highway number is
    /// 1-based (index + 1), while the level and event routes set it to 0.
    /// </summary>
    public void selectHighway(int index)
    {
        playClickSound();
        LoadingScript.leveltoload = index;
        if (index != 0)
        {
            if (PlayerPrefs.GetInt("ENV" + index) != 1)
            {
                if (PlayerPrefs.GetInt("Currency") >= 500)
                {
                    PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") - 500);
                    PlayerPrefs.SetInt("ENV" + index, 1);
                    RemoveHighwayLocks();
                    if (!PlayerPrefs.HasKey("firstEnvBought"))
                    {
                        PlayerPrefs.SetInt("firstEnvBought", 1);
                        LeaderboardManager.currentAchievement = 17;
                        leader.revealAcheivements();
                    }
                }
                else
                {
                    PurchaseCashButton();
                }
            }
            else
            {
                highwaySelection.SetActive(false);
                trafficModeSelection.SetActive(true);
            }
        }
        else
        {
            highwaySelection.SetActive(false);
            trafficModeSelection.SetActive(true);
        }
        if (index == 0 || index == 2)
        {
            day = true;
        }
        else
        {
            day = false;
        }
        HR_GamePlayHandler.highwayNumber = index+1;
    }
    public void RemoveEnvLocks()
    {
        // Locks are only ever removed here, never shown again.
        if (PlayerPrefs.GetInt("ENV1") == 1)
        {
            envLocks[0].SetActive(false);
        }
        if (PlayerPrefs.GetInt("ENV2") == 1)
        {
            envLocks[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("ENV3") == 1)
        {
            envLocks[2].SetActive(false);
        }
    }

    /// <summary>
    /// Lock k (k = 0 to 2) opens when "ENV" + (k + 1) is owned or when "HighWay" + (k + 1) +
    /// "Stats" reaches highwayDistance[k]. Progress text k + 1 is refreshed only after lock k
    /// opens, and text 0 always is. With F2, 3.5 and a distance of 5 show as "3.50/5KM".
    /// </summary>
    public void RemoveHighwayLocks()
    {
        highwayUnlockText[0].text = PlayerPrefs.GetFloat("HighWay1Stats").ToString("F2") + "/" + _description.highwayDistance[0] + "KM";
             if (PlayerPrefs.GetInt("ENV1") == 1 || PlayerPrefs.GetFloat("HighWay1Stats") >= _description.highwayDistance[0])
        {
            highWayLocks[0].SetActive(false);

          highwayUnlock[0].SetActive(true);
          highwayUnlockText[1].text = PlayerPrefs.GetFloat("HighWay2Stats").ToString("F2") + "/" + _description.highwayDistance[1] + "KM";
        }
        else
        {
            highWayLocks[0].SetActive(true);
            highwayUnlock[0].SetActive(false);
        }
        if (PlayerPrefs.GetInt("ENV2") == 1 || PlayerPrefs.GetFloat("HighWay2Stats") >= _description.highwayDistance[1])
        {
            highWayLocks[1].SetActive(false);
            highwayUnlock[1].SetActive(true);
            highwayUnlockText[2].text = PlayerPrefs.GetFloat("HighWay3Stats").ToString("F2") + "/" + _description.highwayDistance[2] + "KM";
        }
        else
        {
            highWayLocks[1].SetActive(true);
            highwayUnlock[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("ENV3") == 1 || PlayerPrefs.GetFloat("HighWay3Stats") >= _description.highwayDistance[2])
        {
            highWayLocks[2].SetActive(false);
            highwayUnlock[2].SetActive(true);
            highwayUnlockText[3].text = PlayerPrefs.GetFloat("HighWay4Stats").ToString("F2") + "/" + _description.highwayDistance[3] + "KM";
        }
        else
        {
            highWayLocks[2].SetActive(true);
            highwayUnlock[2].SetActive(false);
        }
    }

    public void GameModeSelectionBackButton()
    {
        playClickSound();
    }
    #endregion

    #region LEVEL SELECTION.
    void initializeLevelPanel()
    {
        // A one-shot request to open the challenge list directly, cleared as soon as it is used.
        if (check)
        {
            mainPanel.SetActive(false);
            challangesSelection.SetActive(true);
            check = false;
        }
    }

    string getLevelDescription(int index)
    {
        return _description.levelsDescription[index];
    }
    string getEventDescription(int index)
    {
        return DailyEventDes.levelsDescription[index];
    }

    public void SelectLevelsMode()
    {
		// After the first play, the challenge list opens as usual. On the very first play, the
		// menu is skipped: level 0, environment 0 and mode 0 are chosen and the loading scene
		// starts.
		if (PlayerPrefs.GetInt ("FristPlay", 0) == 1) {
			playClickSound ();
			challangesSelection.SetActive (true);
			mainPanel.SetActive (false);
		} else {
			LoadingSound.Play ();
		
			trafficModeSelection.SetActive(false);

			SelectLevel(0);
			selectEnvironment(0);
			PlayerPrefs.SetInt("SelectedModeIndex", 0);

            LoadScene();
		}
    }
    public void SelectRewardMode()
    {
        playClickSound();
        RewardgesSelection.SetActive(true);
        descriptionBox.SetActive(false);
        RewardLevelNextButton.gameObject.SetActive(false);
    }
    public void RewarModeBackButton()
    {
        playClickSound();
        RewardgesSelection.SetActive(false);
        mainPanel.SetActive(true);
        modeAdFlag = false;
        Invoke("modeAds",5f);
    }
    public void LevelsModeBackButton()
    {
        playClickSound();
        challangesSelection.SetActive(false);
        RewardgesSelection.SetActive(false);
        mainPanel.SetActive(true);
        modeAdFlag = false;
        Invoke("modeAds",5f);
    }
    public void LevelNext()
    {
        playClickSound();
        RewardgesSelection.SetActive(false);
        challangesSelection.SetActive(false);
        envSelectionPanel.SetActive(true);
        RemoveEnvLocks();
        PlayerPrefs.SetInt("RespawnExtra", 2);
    }



    /// <summary>
    /// Only the event that CheckRewardLocks left open is accepted, and other indexes do nothing.
    /// The event's key is set to 1, the level numbers are cleared and DailyEvent becomes the
    /// 1-based event number before the environment panel opens.
    /// </summary>
    public void SelectRewardLevel(int i)//for reward level
    {
        playClickSound();
		print (i + " =i = reward= " + currentevent);
        if(i == currentevent)
        {
			
			PlayerPrefs.SetInt("currentEvnt" + (i + 1),1);
            LevelsDescText.text = getEventDescription(i);
            LevelManager.levelNumber = 0;
            LevelChallange._level = 0;
            LevelChallange.DailyEvent = i + 1;
            LevelNext();
            PlayerPrefs.SetInt("EnvetToEnv", 2);
            HR_GamePlayHandler.highwayNumber = 0;

        }
    }
    /// <summary>
    /// Level numbers are 1-based here because 0 means free drive. Example: i = 2 sets levelNumber
    /// to 3. LevelNext runs even when the level is locked, but the Next button is then hidden.
    /// </summary>
    public void SelectLevel(int i)
    {
        playClickSound();
        LevelsDescText.text = getLevelDescription(i);
        if (PlayerPrefs.GetInt("LevelCompleted" + i) == 1)
        {
            LevelChallange.DailyEvent = 0;
            LevelManager.levelNumber = i + 1;
            LevelChallange._level = i + 1;
            LevelNextButton.gameObject.SetActive(true);
        }
        else
        {
            LevelNextButton.gameObject.SetActive(false);
        }
        HR_GamePlayHandler.highwayNumber = 0;
        PlayerPrefs.SetInt("EnvetToEnv", 1);
        LevelNext();
    }
    #endregion
    
	public void thankuClicked(){
		PlayerPrefs.SetInt ("Rate", 1);
		closeRatePanel ();
	}
	public void closeRatePanel(){
		if (rateWarning.activeInHierarchy) {
			rateWarning.SetActive (false);
		}
		ratePanel.SetActive (false);
	}

    #region ADS MANAGEMENT
    /// <summary>
    /// Flips settingAdFlag every 4 s while the settings or quit panel is active. When neither panel
    /// is active, it stops rescheduling itself and the chain ends.
    /// </summary>
    void settingQuitAds()
    {
        if (settingsSprite.activeInHierarchy)
        {
            if (settingAdFlag == true)
            {
                settingAdFlag = false; 
            }
            else
            {
                settingAdFlag = true;
            }
            Invoke("settingQuitAds", 4f);
        }
        else if (quitgamePanel.activeInHierarchy)
        {
            if (settingAdFlag == true)
            {
                settingAdFlag = false;
            }
            else
            {
                settingAdFlag = true;
            }
            Invoke("settingQuitAds", 4f);
        }
    }

    /// <summary>
    /// Flips modeAdFlag every 5 s while the main panel is active, and ends the chain otherwise.
    /// </summary>
    void modeAds()
    {
        if (mainPanel.activeInHierarchy)
        {
            if (modeAdFlag == true)
            {
                modeAdFlag = false;
            }
            else
            {
                modeAdFlag = true;
            }
            Invoke("modeAds", 5f);
        }
    }

    /// <summary>
    /// Alternates envAd[0] and envAd[1] every 5 s while environment selection is open. envAdFlag
    /// decides which one is visible next.
    /// </summary>
    void environmentAd()
    {
        if (envSelectionPanel.activeInHierarchy)
        {
            if (envAdFlag == true)
            {
                envAdFlag = false;
                envAd[0].SetActive(true);
                envAd[1].SetActive(false);
            }
            else
            {
                envAdFlag = true;
                envAd[0].SetActive(false);
                envAd[1].SetActive(true);
            }
 

            Invoke("environmentAd", 5f);
        }
    }

    public void pradoAd()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroad.rally.truck&hl=en");
    }

    public void ImpossibleTracksAd()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.impossible.tracks&referrer=utm_source=modern_car");
    }

    public void waterStuntAd()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.water.park.stunt&referrer=utm_source=modern_car");
    }

   
    public void mainADDClick()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.speed.curve.traffic&referrer=utm_source=modern_car");
    }
    public void mainADDClick2()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bicycle.rider&referrer=utm_source=modern_car");
    }

    public void Ad1()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.modern.car.parking&referrer=utm_source=modern_car");
    }
    #endregion

    public void unlockCarIap()
    {
        // The button reference is optional, so it is checked for null before it is hidden.
        if (unlockCarBtn != null)
        {
            unlockCarBtn.SetActive(false); 
        }
        currentCarStatus();
    }
    

    /// <summary>
    /// Checks the keys "CAR1" through "CAR" + cars.Length and returns true at the first one that is
    /// not 1.
    /// </summary>
    bool isUnlockCarAvailable()
    {
        for (int i = 1; i <= cars.Length; i++)
        {
            if (PlayerPrefs.GetInt("CAR" + i) != 1)
            {
                return true;
            }
        }
        return false;
    }
    void checkUnlockCarStatus()
    {
        for (int i = 1; i <= cars.Length; i++)
        {
            if (PlayerPrefs.GetInt("CAR" + i) != 1)
            {
                return;
            }
        }
    }
    public void setIAPButtons()
    {
        // Once "UNLOCKFULLGAME" is 1, the full-unlock purchase button is disabled.
        if (PlayerPrefs.GetInt("UNLOCKFULLGAME").Equals(1))
        {
            fullUnlockButon.interactable = false;
        }

    }


    public void CreditsButton()
    {
        // Loads the scene at build index 8.
        Application.LoadLevel(8);
    }

    /// <summary>
    /// The first call reveals achievement 18 and starts the counter at 1. Each later call adds 1,
    /// and when the counter reaches 5 achievement 19 is revealed once, guarded by
    /// "firstFiveClaimed". Example: the fifth call makes the counter 5 and triggers the reveal.
    /// </summary>
    void checkCarAchi()
    {
        if (!PlayerPrefs.HasKey("firstCarBought"))
        {
            PlayerPrefs.SetInt("firstCarBought", 1);

            PlayerPrefs.SetInt("firstFiveBought", 1);
            LeaderboardManager.currentAchievement = 18;
            leader.revealAcheivements();
        }
        else
        {
            PlayerPrefs.SetInt("firstFiveBought", (PlayerPrefs.GetInt("firstFiveBought") + 1));
            if (PlayerPrefs.GetInt("firstFiveBought") == 5 && !PlayerPrefs.HasKey("firstFiveClaimed"))
            {
                PlayerPrefs.SetInt("firstFiveClaimed", 1);
                LeaderboardManager.currentAchievement = 19;
                leader.revealAcheivements();
            }
        }
    }

    void openMegaPack()
    {
        megaPack.SetActive(true);
    }
    public void closeMegaPack()
    {
        playClickSound();
        megaPack.SetActive(false);
    }


    void openUnlockCarPanel()
    {
    }
    public void closeUnlockCarPanel()
    {
        playClickSound();
    }
    /// <summary>
    /// Closes the mega pack if it is showing, and otherwise does nothing.
    /// </summary>
    public void closePanelsOnReward()
    {
        if (megaPack.activeInHierarchy)
        {
            megaPack.SetActive(false);
        }
    }

    public void playClickSound()
    {
        clickSound.Play();
    }
    #region star rating
    public void showRatePanel()
    {
        ratePanel.SetActive(true);
        setStarColors(-1);
    }

    public void starClicked(int starNumber)
    {
        setStarColors(starNumber);
    }
    /// <summary>
    /// starNumber is 0-based. All stars are first reset to dummyColor, and then stars 0 to
    /// starNumber turn yellow. Example: 2 lights three stars and shows the thank-you button, and 3
    /// or more shows the rate button. A value of -1 lights nothing and hides both buttons.
    /// </summary>
    void setStarColors(int starNumber)
    {
        foreach (GameObject starObject in stars)
        {
            starObject.GetComponent<Image>().color = dummyColor.GetComponent<Image>().color;
        }
        if (starNumber >= 0)
        {
            for (int i = 0; i <= starNumber; i++)
            {
                stars[i].GetComponent<Image>().color = Color.yellow;
            }
            if (starNumber >= 3)
            {
                rateBtn.SetActive(true);
                thankuBtn.SetActive(false);
            }
            else
            {
                rateBtn.SetActive(false);
                thankuBtn.SetActive(true);
            }
        }
        else
        {
            rateBtn.SetActive(false);
            thankuBtn.SetActive(false);
        }
    }

    public void rateClicked()
    {
		// With a connection, the store page opens, "Rate" is saved and the panel closes after 0.2
		// s. Offline, a warning shows and the panel closes after 1.5 s.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.moderncar.traffic&hl=en");
			PlayerPrefs.SetInt ("Rate", 1);
			Invoke ("closeRatePanel", 0.2f);
		} else {
			rateWarning.SetActive (true);
			Invoke ("closeRatePanel", 1.5f);
		}
    }
    #endregion

    /// <summary>
    /// Shows exactly one of the four settings tabs. Opening the update tab sets
    /// "SettingNotification", which Start reads to hide the update badge on later loads.
    /// </summary>
    public void settingOption(GameObject current)
    {
        Optionpanal.SetActive(false);
        CreditsPanal.SetActive(false);
        AboutPanal.SetActive(false);
        UpdatePanal.SetActive(false);
        current.SetActive(true);
        if (UpdatePanal.activeSelf)
        {
            PlayerPrefs.SetInt("SettingNotification", 1);
        }
    }

    /// <summary>
    /// Hides all four shop tabs, then shows the one passed in.
    /// </summary>
    public void InappSetting(GameObject current)
    {
        bundle.SetActive(false);
        Gold.SetActive(false);
        Denerio.SetActive(false);
        freeCash.SetActive(false);
        current.SetActive(true);
    }

    /// <summary>
    /// Each call credits 100 coins and sets "changeAdd", and Update swaps the button on the next
    /// frame.
    /// </summary>
    public void FreepradoAd()
    {
        playClickSound();
        PlayerPrefs.SetInt("changeAdd", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.jeep.parking&referrer=utm_source=modern_car");
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 100);
    }

    public void FreeImpossibleTracksAd()
    {
        playClickSound();
        PlayerPrefs.SetInt("changeAdd1", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.impossible.tracks&referrer=utm_source=modern_car");
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 100);
    }

    /// <summary>
    /// Adds 6 to "combo", the balance shown in DineroCurrency, and sets "AD" so that Update
    /// disables this button from the next frame on.
    /// </summary>
    public void YoutubeAdFree()
    {
        playClickSound();
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
        PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 6);
        PlayerPrefs.SetInt("AD", 1);
    }

    /// <summary>
    /// Adds 50 coins and sets "AD1", which Update uses to disable the button.
    /// </summary>
    public void FaceBookAdFree()
    {
        playClickSound();
        Application.OpenURL("https://www.facebook.com/ExampleStudio");
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 50);
        PlayerPrefs.SetInt("AD1", 1);
    }
}
