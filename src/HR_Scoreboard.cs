/*
 * Builds the end-of-race results screen from the player handler's stats, turns each stat into
 * money with a multiplier read from HR_HighwayRacerProperties, and adds that money to the
 * "Currency" PlayerPrefs key. DisplayResults fills every label, keeps the base payout in tempGold
 * and scoretemp, then broadcasts "Animate" and "GetNumber" and deactivates the player. Start must
 * run before DisplayResults, because it sets puzzleReward and the static DingSound. Afterwards,
 * ViewVideoAd's callback and the flags polled in Update each pay tempGold again and can raise it.
 */
using CWSDK;
using UnityEngine;
using UnityEngine.UI;

// Scoreboard at the end of the race.
public class HR_Scoreboard : MonoBehaviour {
    // Double score button.
    public GameObject doubleMoneyButton, doubleScoreLabel;

	[Header("UI Texts On Scoreboard")]
	public Text totalScore;
	public Text subTotalMoney;
	public Text totalMoney;

    // Text variants.
    public Text totalDistance, totalNearMiss, totalOverspeed, totalOppositeDirection, totalPuzzle;
    public Text totalDistanceMoney, totalNearMissMoney, totalOverspeedMoney, totalOppositeDirectionMoney, totalPuzzleMoney;	
    public Text comboCount;
	public Text TotalCombo;
	public Text TotalOppositeDineros;
	public Text TotalOppositeCountDinero;
	public Text TotalDineros;
	public int totalDineroScore;
	private bool heyzaponce;
    private bool hello;

    // Baseline money value.
    public int totalDistanceMoneyMP { get { return HR_HighwayRacerProperties.Instance._totalDistanceMoneyMP; } }
	public int totalNearMissMoneyMP { get { return HR_HighwayRacerProperties.Instance._totalNearMissMoneyMP; } }
	public int totalOverspeedMoneyMP { get { return HR_HighwayRacerProperties.Instance._totalOverspeedMoneyMP; } }
	public int totalOppositeDirectionMP { get { return HR_HighwayRacerProperties.Instance._totalOppositeDirectionMP; } }

    // Total puzzle reward.
    int puzzleReward;

    int scoretemp;
	
    // Displaying results.
	public void DisplayResults (){

		// DingSound is assigned in Start from the object tagged "Menu", so it is only ready once
		// Start has run.
		DingSound.Play ();
		// Getting player scores.
		HR_PlayerHandler player = FindObjectOfType<HR_PlayerHandler>();

		// Setting and displaying final scores.
		if (player != null){
			// The score is floored before F0 formatting, so the label truncates instead of
			// rounding: 1234.7 shows as 1234.
			totalScore.text = Mathf.Floor(player.score).ToString("F0");
			totalDistance.text = player.distance.ToString("F2");
			totalNearMiss.text =player.nearMisses.ToString("F0");
			totalOverspeed.text = player.highSpeedTotal.ToString("F1");
			totalOppositeDirection.text =player.oppositeDirectionTotal.ToString("F1");
		}


		//Lets calculate the LevelCharacter count
        if (LevelChallange.instance)
        {
			

			// puzzleCharacters is refreshed only when DailyEvent is positive; otherwise it keeps
			// its earlier value, which is 0 the first time.
			if(LevelChallange.DailyEvent>0 )
			{
				puzzleCharacters = LevelChallange.instance.totalPuzzleCharacters;
			}
            
        } else
        {
            // No puzzle mode.
            puzzleCharacters = 0;
        }
        // Displaying all results.
        totalPuzzle.text = puzzleCharacters.ToString();
        // Each money label is a stat times its multiplier, floored. For example, a distance of
        // 3.456 km with a multiplier of 100 gives 345.6, shown as 345.
        totalDistanceMoney.text = Mathf.Floor(player.distance * totalDistanceMoneyMP).ToString("F0");
		totalNearMissMoney.text = Mathf.Floor(player.nearMisses * totalNearMissMoneyMP ).ToString("F0");
		totalOverspeedMoney.text = Mathf.Floor(player.highSpeedTotal * totalOverspeedMoneyMP ).ToString("F0");
		totalOppositeDirectionMoney.text = Mathf.Floor(player.oppositeDirectionTotal * totalOppositeDirectionMP ).ToString("F0");

        // Puzzle money is the character count times puzzleReward, which is 100, so 4 characters
        // give 400.
        if (LevelChallange.instance)
            totalPuzzleMoney.text = (puzzleCharacters * puzzleReward).ToString();
        else
            totalPuzzleMoney.text = totalPuzzle.text = puzzleCharacters.ToString();

        // saving gold
		//normal tempGold
		tempGold=Mathf.FloorToInt (Mathf.Floor(player.distance * totalDistanceMoneyMP)+player.nearMisses * totalNearMissMoneyMP + Mathf.Floor(player.highSpeedTotal * totalOverspeedMoneyMP)
			+ Mathf.Floor(player.oppositeDirectionTotal * totalOppositeDirectionMP)+ puzzleCharacters * puzzleReward);		
		// The sum is recomputed here and again below, where it is added to Currency and stored in
		// scoretemp, so any change to the payout formula has to be made in every copy.
		totalMoney.text=(Mathf.Floor(player.distance * totalDistanceMoneyMP)+player.nearMisses * totalNearMissMoneyMP + Mathf.Floor(player.highSpeedTotal * totalOverspeedMoneyMP)
            + Mathf.Floor(player.oppositeDirectionTotal * totalOppositeDirectionMP)+ puzzleCharacters * puzzleReward).ToString("F0");
        PlayerPrefs.SetInt ("Currency", PlayerPrefs.GetInt("Currency",0)+
			Mathf.FloorToInt (Mathf.Floor(player.distance * totalDistanceMoneyMP)+player.nearMisses * totalNearMissMoneyMP + Mathf.Floor(player.highSpeedTotal * totalOverspeedMoneyMP)
				+ Mathf.Floor(player.oppositeDirectionTotal * totalOppositeDirectionMP)+ puzzleCharacters * puzzleReward));
		scoretemp = Mathf.FloorToInt (Mathf.Floor(player.distance * totalDistanceMoneyMP)+player.nearMisses * totalNearMissMoneyMP + Mathf.Floor(player.highSpeedTotal * totalOverspeedMoneyMP)
			+ Mathf.Floor(player.oppositeDirectionTotal * totalOppositeDirectionMP)+ puzzleCharacters * puzzleReward);
		// The combo and wrong-way figures come from the static Instance, not from the handler
		// found above.
		comboCount.text = HR_PlayerHandler.Instance.maxCombo.ToString ("F0");
		TotalCombo.text = HR_PlayerHandler.Instance.maxCombo.ToString ("F0");
		TotalOppositeDineros.text = HR_PlayerHandler.Instance.wrongWayScore.ToString ("F0");
		TotalOppositeCountDinero.text = HR_PlayerHandler.Instance.wrongWayScore.ToString ("F0");
		// Max combo and wrong-way points are added together; for example, 12 and 3 give 15, and
		// that total is added to the running "combo" key.
		totalDineroScore = HR_PlayerHandler.Instance.maxCombo+HR_PlayerHandler.Instance.wrongWayScore;
		TotalDineros.text = totalDineroScore.ToString ("F0");
		// saving combo
		PlayerPrefs.SetInt ("combo", PlayerPrefs.GetInt ("combo") + totalDineroScore);

        #region[2X score option]
        // If player already watched the ad, then give money as a double way.
        if (PlayerPrefs.GetInt("DOUBLESCORE") == 1)
        {
            // When DOUBLESCORE is 1, Currency gets a second payment of only the distance,
            // near-miss and overspeed money, and the double button is hidden.
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency", 0) +
            Mathf.FloorToInt(Mathf.Floor(player.distance * totalDistanceMoneyMP) + player.nearMisses * totalNearMissMoneyMP + Mathf.Floor(player.highSpeedTotal * totalOverspeedMoneyMP) ));
            doubleMoneyButton.SetActive(false);
        }

        #endregion
        // Saving temp score.
        PlayerPrefs.SetInt("TEMPSCORE", scoretemp);
        // Animating numbers and breaking fonts in the scene.
        gameObject.BroadcastMessage("Animate");
        gameObject.BroadcastMessage("GetNumber");
        // Disabling player.
        player.gameObject.SetActive(false);

    }

	public void ViewVideoAd()
	{
		// On a completed rewarded video, the callback adds tempGold to Currency once more and
		// shows that amount in a tip.
		CWSDKManager.Instance.ShowRewardedVideoAd (RewardVideoADType.DoubleCoin, () => {

			GameTools.ShowTip("恭喜您获得"+tempGold+"金币");
			int currencyCount = PlayerPrefs.GetInt("Currency") + tempGold;
			PlayerPrefs.SetInt("Currency", currencyCount);
			}, true);
    }

    // Showing ad or not.
    public void ShowAD(string zone = "rewardedVideoZone"){

    }

	void Start (){
		// Puzzle money is computed from this value, so DisplayResults relies on Start having set
		// it.
		puzzleReward = 100;
		
		DingSound = GameObject.FindGameObjectWithTag ("Menu").GetComponent<AudioSource> ();
	}

	public static AudioSource DingSound;


	int tempGold;

	public bool isVideoWatched;



	void Update(){
		// While SHARE is 1, Currency gains twice tempGold and then tempGold doubles; SHARE is
		// reset to 0 so this pays once each time the flag is set. For example, with tempGold at
		// 500, Currency gains 1000 and tempGold becomes 1000.
		if(PlayerPrefs.GetInt("SHARE")==1)
		{
			
			totalMoney.text=(tempGold+tempGold).ToString();
			PlayerPrefs.SetInt ("Currency", PlayerPrefs.GetInt ("Currency")+tempGold+ tempGold);
			tempGold = tempGold + tempGold;
			PlayerPrefs.SetInt ("SHARE", 0);
		}
		// The label shows double tempGold, but Currency gains only one tempGold before tempGold
		// doubles; for example, 500 adds 500 and leaves tempGold at 1000.
		if (isVideoWatched) {
			
			isVideoWatched = false;
			totalMoney.text= Mathf.Floor(tempGold + tempGold).ToString();

			PlayerPrefs.SetInt ("Currency", PlayerPrefs.GetInt ("Currency") + tempGold);
			tempGold = tempGold + tempGold;
		}
	}
    #region ad
    public GameObject AdButton;


    #endregion
    #region for puzzle mode
    // Total character count in puzzle mode.
    int puzzleCharacters;
	#endregion

	void endAudio(){

		// Stops the shared clip that DisplayResults started.
		DingSound.Stop ();
	}
}
