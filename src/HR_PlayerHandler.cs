using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// Required components to use this script.
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(HR_ModApplier))]
// Player handler, including scores, near misses, bomb health etc.
public class HR_PlayerHandler : MonoBehaviour {
    // Only one instance of this script, we're not going to use more than one player.
    public static HR_PlayerHandler Instance;
    // Player's car controller script - Again, we have used Realistic Car Controller here.
    private CarController carController;
    // Time left in time attack mode.
    internal float timeLeft=100;
    /// <summary>
    /// Once true, Update returns at its first check, so no scoring, timers or game-over calls run
    /// again.
    /// </summary>
    private bool gameOver;
    // Final Score.
    public float score;
    // Current near miss combo.
    internal int combo;
    /// <summary>
    /// Counts completed 10-second stretches of wrong-way driving; the scoreboard adds it to
    /// maxCombo for the saved combo total.
    /// </summary>
    internal int wrongWayScore;
    // Max Score Per Ride
    internal int maxCombo;
    internal float speed;
    internal float speedOriginal;
    // Already finished race distance in kilometer.
    internal float distance;
    // Current high speed time.
    internal float highSpeedCurrent;
    // Total high speed time.
    internal float highSpeedTotal;
    // Current wrong way time.
    internal float oppositeDirectionCurrent;
    // Total wrong way time.
    internal float oppositeDirectionTotal;
    // Level time after a countdown.
    [HideInInspector]	public float levelTime;
    private int laneChangeRequests;
    private Vector3 previousPosition;
    int Collide= 1000000000;
    private string currentTrafficCarNameLeft;
    private string currentTrafficCarNameRight;
    public GameObject nearMissText;
    // Total near miss count.
    public int nearMisses;
    // Combo.
    public static float comboTime = 0f;

    // If bomb mode triggered?
    internal bool bombTriggered;
    // Health of bomb.
    internal float bombHealth = 100;
    // Wrong way timer
    public float timer_WrongWay;
    /// <summary>
    /// Latch that lets wrongWayScore rise only once per 10-second stretch.
    /// </summary>
    public bool Isonce;
    /// <summary>
    /// Stays true until ChangeLanes has issued 15 lane-change requests or the game ends; Update
    /// calls ChangeLanes only while it is true.
    /// </summary>
    bool changeTrafficLanes = true;
    // Speed normalizer.
    private Coroutine speedRoutine;
    /// <summary>
    /// Update does nothing until the gameplay handler reports the race as started.
    /// </summary>
    private bool gameStarted
    {
        get { return HR_GamePlayHandler.Instance.gameStarted; }
    }
    private int minimumSpeedForGainScore
    {
        get { return HR_HighwayRacerProperties.Instance._minimumSpeedForGainScore; }
    }
    private int minimumSpeedForHighSpeed
    {
        get { return HR_HighwayRacerProperties.Instance._minimumSpeedForHighSpeed; }
    }

	/// <summary>
	/// The NearMiss-tagged object must be active at scene load, because the tag lookup finds only
	/// active objects; Awake then hides it until the first near miss.
	/// </summary>
	void Awake () {

		// Getting car controller component.
		carController = GetComponentInParent<CarController>();
		nearMissText = GameObject.FindGameObjectWithTag ("NearMiss");
		nearMissText.gameObject.SetActive (false);
		Instance=this;

	}
	
	// Use this for initialization
	void Start () {

		// Speed routine.
		speedRoutine = null;

		// Setting previous position.
		previousPosition = transform.position;
        Isonce = false;
        wrongWayScore = 0;
        combo = 0;
        maxCombo = 0;



	}
	/// <summary>
	/// Asks every traffic car not already changing lanes to change. laneChangeRequests is never
	/// reset, so requests add up across calls; once 15 have been issued, changeTrafficLanes goes
	/// false and Update stops calling this.
	/// </summary>
	void ChangeLanes()
	{


        HR_TrafficCar[] trafficCar=FindObjectsOfType<HR_TrafficCar>();
        for (int i = 0; i < trafficCar.Length; i++)
        {
            if (trafficCar[i].changingLanes == false)
            {
                trafficCar[i].ChangeLanes();
                laneChangeRequests += 1;
            }
        }

        if (laneChangeRequests >=15)
        {
            changeTrafficLanes = false;

        }


    }
	// Speed normalizer.
	IEnumerator normalizeSpeed(){
		if (carController.currentSpeed < 100) {
			speed = 50;
		} else if (carController.currentSpeed > 100 && carController.currentSpeed <= 800) {

		} else if (carController.currentSpeed > 800 && carController.currentSpeed <= 1200) {
			speed = 100;
		} else if (carController.currentSpeed > 1200 && carController.currentSpeed <= 1600) {
			speed = 110;
		} else if (carController.currentSpeed > 1600 && carController.currentSpeed <= 2000) {
			speed = 120;
		} else if (carController.currentSpeed > 2000 && carController.currentSpeed <= 2400) {
			speed = 130;
		} else if (carController.currentSpeed > 2400 && carController.currentSpeed <= 2800) {
			speed = 140;
		} else if (carController.currentSpeed > 2800 && carController.currentSpeed <= 3200) {
			speed = 150;
		} else if (carController.currentSpeed > 3200 && carController.currentSpeed <= 3600) {
			speed = 160;
		} else if (carController.currentSpeed > 3600 && carController.currentSpeed <= 4000) {
			speed = 170;
		} else if (carController.currentSpeed > 4000 && carController.currentSpeed <= 4400) {
			speed = 180;
		} else if (carController.currentSpeed > 4400 && carController.currentSpeed <= 4800) {
			speed = 190;
		} else if (carController.currentSpeed > 5200 && carController.currentSpeed <= 5600) {
			speed = 200;
		} else if (carController.currentSpeed > 5600 && carController.currentSpeed <= 6000) {
			speed = 210;
		} else {
			speed = 220;
		}

		yield return new WaitForSeconds (.3f);
		speedRoutine = null;

	}
	
	/// <summary>
	/// Scoring and mode checks need gameStarted, no game over and CarController.canControl. The
	/// combo reset and the level-complete check run even without control.
	/// </summary>
	void Update(){
		if (gameOver || !gameStarted)
			return;

		if (CarController.canControl) {


			// Original speed.
			speedOriginal = carController.currentSpeed;
			// Getting distance.
			distance += (Vector3.Distance (previousPosition, transform.position) / 2200f);
			// Distance is the sum of per-frame steps at 2200 units per kilometer, so a 22-unit
			// step adds 0.01.
			previousPosition = transform.position;
			CheckNearMiss();


			// Past 6.8 km, traffic is asked to change lanes every frame until ChangeLanes clears
			// changeTrafficLanes.
			if(distance>=6.8f){
				if(changeTrafficLanes==true){
					ChangeLanes();
				}

			}

			#region INcrease Score
			// Getting score regarding on speed.
			if (speedOriginal >= minimumSpeedForGainScore) {
                // Speed score applies only below level 13, and on wrong-way levels only while
                // driving the wrong way. At speed 100 for one second this adds 100 × 0.15 × 1.5 =
                // 22.5.
                if (LevelChallange._level<13)
                {
                    if (LevelChallange.instance)
                    {
                        if (LevelChallange.instance.isWrongWayLevel)
                        {
                            if (LevelChallange.instance.isWrongWay == true)
                            {
                                score += (carController.currentSpeed * (Time.deltaTime * .15f) * 1.5f);
                            }
                        }
                        else
                        {
                            score += (carController.currentSpeed * (Time.deltaTime * .15f) * 1.5f);
                        }
                    }
                    else
                    {
                        score += (carController.currentSpeed * (Time.deltaTime * .15f) * 1.5f);
                    }
                }
                
			}



			// Getting high speed time.
			if (speedOriginal >= minimumSpeedForHighSpeed) {
				// The current run resets below the threshold; the total keeps growing for the
				// scoreboard.
				highSpeedCurrent += Time.deltaTime;
				highSpeedTotal += Time.deltaTime;
			} else {
				highSpeedCurrent = 0;
			}
			// Getting opposite time.
			if (transform.position.x <= 0 && HR_GamePlayHandler.Instance.mode == HR_GamePlayHandler.Mode.TwoWay) {
				{
					// In TwoWay mode, x at or below zero counts as the opposite side, and
					// LevelChallange is told so wrong-way levels can gate scoring.
					if (LevelChallange.instance) {
						LevelChallange.instance.isWrongWay = true;
					}
				}
				timer_WrongWay+=Time.deltaTime;
				oppositeDirectionCurrent += Time.deltaTime;
				oppositeDirectionTotal += Time.deltaTime;

				// After 10 s the point is awarded, latched and the timer restarted. The next
				// wrong-way frame clears the latch, so each further point needs another 10 s.
				if (timer_WrongWay >= 10 && !Isonce) {

					wrongWayScore++;
					Isonce = true;
					timer_WrongWay = 0;
				}


				else if (Isonce) {
					Isonce = false;
					timer_WrongWay = 0;
				}
			} else {
				oppositeDirectionCurrent = 0;
				if (LevelChallange.instance) {
					LevelChallange.instance.isWrongWay = false;
				}
				Isonce = false;
			}
			#endregion
			#region TimeAttackMode
			// Time attack ends with no delay once the countdown drops below zero. gameOver then
			// stops Update, so OnGameOver fires only once here.
			if (HR_GamePlayHandler.Instance.mode == HR_GamePlayHandler.Mode.TimeAttack) {
				timeLeft -= Time.deltaTime;
				if (timeLeft < 0) {
					timeLeft = 0;
					OnGameOver(0);
				}
			}
			#endregion
			// Near miss combo.
			comboTime += Time.deltaTime;

			#region Bomb
			// The first frame above 80 arms the bomb. After that, health rises 5 per second above
			// 80 and falls 10 per second at or below 80. From 100, ten slow seconds reach zero.
			if (HR_GamePlayHandler.Instance.mode == HR_GamePlayHandler.Mode.Bomb) {
				if (speedOriginal > 80) {
					if (!bombTriggered) {
						bombTriggered = true;
					} else {
						bombHealth += Time.deltaTime * 5f;
					}
				} else {
					if (bombTriggered)
						bombHealth -= Time.deltaTime * 10f;
				}

				bombHealth = Mathf.Clamp (bombHealth, 0f, 100f);


				// The explosion is detached from the player so it stays in place. The kinematic
				// body stops the car, and the game ends after a 2 s delay.
				if (bombHealth <= 0) {
					// Instantiating explosion.
					Instantiate (HR_HighwayRacerProperties.Instance.explosionEffect, transform.position, transform.rotation).transform.SetParent(null);
					// Making player rigidbody kinematic.
					GetComponent<Rigidbody> ().isKinematic = true;
					OnGameOver(2);
				}


			}
			#endregion
		}



		#region comboTimer

		// comboTime is reset by each near miss, so five seconds without one resets the combo.
		if (comboTime >= 5f )
        {
            combo = 0;
        }
		#endregion

        // Level completion ends the race with a 1 s delay; the gameOver check at the top stops
        // repeat calls.
        if (General.levelComplete == true)
        {
            OnGameOver(1);
        }

    }
    /// <summary>
    /// Public near-miss entry. Its bonus is 100 × combo clamped to 1..200, e.g. combo 3 gives 300
    /// and the cap is 20000.
    /// </summary>
    public void AnimateNearMiss()
    {

        nearMisses++;
		combo++;
		comboTime =0f;

        if (maxCombo <= combo)
        {
           maxCombo = combo;
        }
        // Instantiating near miss clip.
        RCC_CreateAudioSource.NewAudioSource(gameObject, HR_HighwayRacerProperties.Instance.nearMissAudioClip.name, 0f, 0f, 1f, HR_HighwayRacerProperties.Instance.nearMissAudioClip, false, true, true);
        // Animating near miss text.
        nearMissText.SetActive(true);
        nearMissText.GetComponentInChildren <Animator>().Play(0);

        if (LevelChallange.instance)
        {
            if (LevelChallange.instance.isWrongWayLevel)
            {
                if (LevelChallange.instance.isWrongWay == true)
                {
                    score += (100 * Mathf.Clamp(combo, 1, 200));
                    print (" WRONG WAY" + score);
                }
            }
            else
            {
                score += (100 * Mathf.Clamp(combo, 1, 200));
            }
            
        }
        else
        {
            score += (100 * Mathf.Clamp(combo, 1, 200));
        }
        nearMissText.transform.GetChild(0).GetComponent<Text>().text = "分数 +" +((100 * Mathf.Clamp(combo, 1, 200))).ToString("F0"); 

        // Only an exact combo of 50 or 100 triggers these. The PlayerPrefs flag keeps each
        // achievement to a single grant per save.
        if (combo == 50)
        {
			if (PlayerPrefs.GetInt ("Achievement20") != 1) 
			{
				General.Instance.callAchievement (20);
				PlayerPrefs.SetInt ("Achievement20", 1);
			}
		}
		if (combo == 100)
        {
			if (PlayerPrefs.GetInt ("Achievement21") != 1)
            {
				General.Instance.callAchievement (21);
				PlayerPrefs.SetInt ("Achievement21", 1);
			}
		}
	}
	#region Near Miss Check
	// Near miss check.
	void CheckNearMiss(){
		// A near miss counts when a traffic car seen within 2 units on one side is no longer seen
		// and speed exceeds the score threshold. The left bonus is 100 × combo capped at 2000; the
		// right uses combo / 1.5, e.g. combo 3 gives 200.
		RaycastHit hit;
		
		// Left check.
		if (Physics.Raycast (carController.centreofmass.position, -transform.right, out hit, 2f, HR_HighwayRacerProperties.Instance.trafficCarsLayer) && !hit.collider.isTrigger){
			// Updating name
            currentTrafficCarNameLeft = hit.transform.name;
		} else {

			// If a car was beside us before, then this is a near miss.
			if (currentTrafficCarNameLeft!=null && speedOriginal > HR_HighwayRacerProperties.Instance._minimumSpeedForGainScore) {
				
				nearMisses ++;
				combo ++;
				comboTime =0f;

				if (maxCombo <= combo) {
					maxCombo = combo;
				}
				// Instantiating near miss clip.
				RCC_CreateAudioSource.NewAudioSource (gameObject, HR_HighwayRacerProperties.Instance.nearMissAudioClip.name, 0f, 0f, 1f, HR_HighwayRacerProperties.Instance.nearMissAudioClip, false, true, true);
				// Animating near miss text.
				nearMissText.SetActive (true);
				nearMissText.GetComponentInChildren <Animator> ().Play (0);

				if (LevelChallange.instance)
				{
					if (LevelChallange.instance.isWrongWayLevel)
					{
						if (LevelChallange.instance.isWrongWay == true)
						{
							score += (100 * Mathf.Clamp(combo,1, 20) );
							Debug.Log("13");
						}
					}
					else
					{
						score += (100 * Mathf.Clamp(combo, 1, 20) );
						Debug.Log("12");
					}

				}
				else
				{
					score += (100 * Mathf.Clamp(combo, 1, 20) );
					Debug.Log ("11");
				}
				nearMissText.GetComponentInChildren<Text>().text = "分数 +" + ((100 * Mathf.Clamp(combo, 1, 20)) ).ToString("F0");

			}
			// Clearing the name makes one pass-by count once, not every frame after.
			currentTrafficCarNameLeft = null;
		}

		// Right check.
		if (Physics.Raycast (carController.centreofmass.position, transform.right, out hit, 2f, HR_HighwayRacerProperties.Instance.trafficCarsLayer) && !hit.collider.isTrigger){
			// Updating name
            currentTrafficCarNameRight = hit.transform.name;

		} else {
			
			// If a car was beside us before, then this is a near miss.
			if (currentTrafficCarNameRight != null && speedOriginal > HR_HighwayRacerProperties.Instance._minimumSpeedForGainScore) {
				
				nearMisses ++;
				combo ++;
				comboTime =0f;

				if (maxCombo <= combo) {
					maxCombo = combo;
				}
				// Instantiating near miss clip.
				RCC_CreateAudioSource.NewAudioSource (gameObject, HR_HighwayRacerProperties.Instance.nearMissAudioClip.name, 0f, 0f, 1f, HR_HighwayRacerProperties.Instance.nearMissAudioClip, false, true, true);
				// Animating near miss text.
				nearMissText.SetActive (true);
				nearMissText.GetComponentInChildren <Animator> ().Play (0);

				if (LevelChallange.instance)
				{
					if (LevelChallange.instance.isWrongWayLevel)
					{
						if (LevelChallange.instance.isWrongWay == true)
						{
							score += (100 * Mathf.Clamp(combo/1.5f,1 , 20));
						}
					}
					else
					{
						score += (100 * Mathf.Clamp(combo/1.5f, 1, 20));
					}
					
				}
				else
				{
					score += (100 * Mathf.Clamp(combo/1.5f, 1, 20));
				}
				nearMissText.GetComponentInChildren<Text>().text = "分数 +" + ((100 * Mathf.Clamp (combo/ 1.5f, 1, 20))).ToString("F0");

			}

			currentTrafficCarNameRight = null;

		}


		// Forward Near Miss
		if (Physics.Raycast (carController.centreofmass.position, transform.forward, out hit, 40f, HR_HighwayRacerProperties.Instance.trafficCarsLayer) && !hit.collider.isTrigger) {
        }
	}
	#endregion
	void Hit()
    {
        Collide = 0;
    }
    /// <summary>
    /// The delay in seconds goes to the gameplay handler's coroutine, started by the name
    /// OnGameOver. Clearing changeTrafficLanes stops the lane-change requests.
    /// </summary>
    public void OnGameOver(float delayTime){
		changeTrafficLanes = false;
			gameOver=true;
		HR_GamePlayHandler.Instance.StartCoroutine("OnGameOver", delayTime);

	}
}
