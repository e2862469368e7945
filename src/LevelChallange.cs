/*
 * Sets up and referees a single level or daily event. The static _level and DailyEvent choose
 * which content object Awake enables and which goal Start writes into levelInfo. Start also seeds
 * the targets for that goal: distance, time, score, near-miss count, vehicles to destroy or puzzle
 * letters. Each frame, while CarController.canControl holds, Update compares these targets with
 * HR_PlayerHandler and CollectableControl state. The result goes through callLevelComplete or
 * callLevelFail, which set the shared General flags and stop the car. The public checkPointReward
 * either finishes the level or adds time when a checkpoint is reached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelChallange : MonoBehaviour {
	public AudioSource shieldSound;
	public AudioSource destroyedVehicleSound;
	public AudioSource alphabetSound;
	public AudioSource NosCollectSound;
	/// <summary>
	/// _level and DailyEvent are static, so the selection survives the scene load; LoadingScript
	/// reads the same pair to pick its description.
	/// </summary>
	public static int _level;
	public static int DailyEvent;
	public GameObject levelInfoParent;
	public GameObject timeStats;
	public Text timerTxt;
	public Text levelInfo;
	public GameObject[] levels;
	/// <summary>
	/// Indexed by DailyEvent minus one, so daily event 1 enables DailyEvents[0]; levels, by
	/// contrast, is indexed by _level directly.
	/// </summary>
	public GameObject[] DailyEvents;
	public int level;
	/// <summary>
	/// Compared for equality with the float levelCheckPoint in checkPointReward; an int converts
	/// exactly, so 5 equals 5f.
	/// </summary>
	public int checkpointIndex;
	/// <summary>
	/// Number of HighwayFill slots Start reveals, so it must not exceed HighwayFill.Length.
	/// </summary>
	public int totalPuzzleCharacters;
	/// <summary>
	/// Target count of shield kills; Update shows it minus CollectableControl.instance.shieldCar as
	/// the number still to destroy.
	/// </summary>
	public int destroyedVehicles;

	public Text[] HighwayFill;
	public GameObject highwayLetters2;
	/// <summary>
	/// Seconds left in timed levels, counted down in Update; checkPointReward adds checkpointTime
	/// to it.
	/// </summary>
	public float levelTime;
	public float levelNearMiss;
	public float levelDistance;
	public float levelScore;
	public float levelCheckPoint;
	public float checkpointTime;
	/// <summary>
	/// Levels 10 and 13 only advance their goal while this is true.
	/// </summary>
	public bool isWrongWay;
	public bool isWrongWayLevel;
	public bool isBoosterTruck;
	HR_PlayerHandler _handler;
	public HR_TrafficPooling trafficControler;
	public static LevelChallange instance;

	// Use this for initialization
	void Awake() {
		Debug.Log("输出: " + _level + " 长度: " + levels.Length);
		instance = this;
		// levels[_level] holds the level's own pieces; 0 is free play.
		if (DailyEvent == 0) {
			levels[_level].SetActive(true);
		}
		else {
			// Forcing _level to 0 means no numbered branch in Start or Update matches, so the
			// DailyEvent branches in Start set the goal and Update runs no goal check.
			_level = 0;
			DailyEvents[DailyEvent - 1].SetActive(true);
		}

		if (_level == 10 || _level == 13) {
			isWrongWayLevel = true;
		}
		else {
			isWrongWayLevel = false;
		}

		// Only level 4 sets isBoosterTruck here; any other level keeps its inspector value.
		if (_level == 4) {
			isBoosterTruck = true;
		}
	}

	void Start() {
		levelInfoParent.SetActive(true);
		// Reset so that the reveal loop at the end of Start shows no letters unless a daily event
		// branch sets it to 4.
		totalPuzzleCharacters = 0;
		// This if stands apart from the else-if chain below, so level 1 also runs through that
		// chain, where nothing else matches it.
		if (_level == 1) {
			levelInfo.text = "需要经过的检测点数: 4";
		}

		if (_level == 11) {
			levelInfo.text = "收集盾牌";
			destroyedVehicles = 3;
		}
		else if (_level == 3) {
			levelDistance = 2f;
			// Levels 3 and 14 hide the brake button of the mobile controls for the whole run.
			MobileController._mobile.brake.gameObject.SetActive(false);
			levelInfo.text = "在没有刹车的情况下驾驶2公里";
		}
		else if (_level == 10) {
			levelTime = 20f;
			levelInfo.text = "错误方式驾驶剩余时间: " + levelTime + " s";
			// Levels 10 and 13 store 1 under SelectedModeIndex and level 2 stores 0, before
			// reSetTrafficMode is called; because PlayerPrefs persists, the stored mode outlives
			// this level.
			PlayerPrefs.SetInt("SelectedModeIndex", 1);
			HR_GamePlayHandler.Instance.reSetTrafficMode();
		}
		else if (_level == 5) {
			levelInfo.text = "需要经过的检测点数:5";
		}
		else if (_level == 9) {
			levelInfo.text = "需要经过的检测点数:7";
		}
		else if (_level == 6) {
			levelDistance = 2f;
			levelInfo.text = "在" + levelDistance + "里内不被抓到";
		}
		else if (_level == 7) {
			levelNearMiss = 12f;
			levelInfo.text = levelNearMiss + "次贴身超车";
		}
		else if (_level == 8) {
			levelTime = 90f;
			levelScore = 20000f;
			levelInfo.text = "在" + levelTime + "内获得" + levelScore + "分";
		}
		else if (_level == 4) {
			destroyedVehicles = 4;
			levelInfo.text = "收集助推器盾";
		}
		else if (_level == 2) {
			PlayerPrefs.SetInt("SelectedModeIndex", 0);
			HR_GamePlayHandler.Instance.reSetTrafficMode();
			levelInfo.text = "在2公里内追上红色车辆";
			levelDistance = 2f;
		}
		else if (_level == 12) {
			levelNearMiss = 10f;
			levelTime = 90f;
			levelInfo.text = "在" + levelTime + "时间内完成" + levelNearMiss + "次近身超车!";
		}
		else if (_level == 13) {
			levelScore = 8000f;
			levelInfo.text = "在错误的道路行驶并获得" + levelScore + "分";
			PlayerPrefs.SetInt("SelectedModeIndex", 1);
			HR_GamePlayHandler.Instance.reSetTrafficMode();
		}
		else if (_level == 14) {
			levelScore = 30000f;
			MobileController._mobile.brake.gameObject.SetActive(false);
			levelInfo.text = "在没有刹车的情况获得" + levelScore + "分";
			// Level 14 also raises the traffic pool's density to 10.
			trafficControler.density = 10;
		}
		else if (_level == 15) {
			levelNearMiss = 10f;
			levelInfo.text = "在抓到你前，完成" + levelNearMiss + "次近身超车";
		}
		else if (DailyEvent == 2) {
			// Each daily event writes its word's four letters into HighwayFill slots 0 to 3 in
			// order and sets totalPuzzleCharacters to 4.
			totalPuzzleCharacters = 4;
			levelInfo.text = "收集 'R A C E ' 字符";
			highwayLetters2.SetActive(true);
			HighwayFill[0].text = "R";
			HighwayFill[1].text = "A";
			HighwayFill[2].text = "C";
			HighwayFill[3].text = "E";
		}
		else if (DailyEvent == 1) {
			levelInfo.text = "收集 'H I G H' 字符";
			highwayLetters2.SetActive(true);
			totalPuzzleCharacters = 4;
			HighwayFill[0].text = "H";
			HighwayFill[1].text = "I";
			HighwayFill[2].text = "G";
			HighwayFill[3].text = "H";
		}
		else if (DailyEvent == 3) {
			totalPuzzleCharacters = 4;
			levelInfo.text = "收集 'R O A D' 字符";
			highwayLetters2.SetActive(true);
			HighwayFill[0].text = "R";
			HighwayFill[1].text = "O";
			HighwayFill[2].text = "A";
			HighwayFill[3].text = "D";
		}
		else if (DailyEvent == 4) {
			totalPuzzleCharacters = 4;
			levelInfo.text = "收集 'G L O W' 字符";
			highwayLetters2.SetActive(true);
			HighwayFill[0].text = "G";
			HighwayFill[1].text = "L";
			HighwayFill[2].text = "O";
			HighwayFill[3].text = "W";
		}
		else if (DailyEvent == 5) {
			totalPuzzleCharacters = 4;
			levelInfo.text = "收集 'L O N G' 字符";
			highwayLetters2.SetActive(true);
			HighwayFill[0].text = "L";
			HighwayFill[1].text = "O";
			HighwayFill[2].text = "N";
			HighwayFill[3].text = "G";
		}

		// Shows slots 0 to totalPuzzleCharacters - 1; with 0 nothing is shown, with 4 the first
		// four slots appear.
		for (int i = 0; i < totalPuzzleCharacters; i++) {
			HighwayFill[i].gameObject.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update() {
		// All goal checks pause while the car can't be controlled, including every timer countdown
		// below.
		if (CarController.canControl) {
			if (_level == 11) {
				if (CollectableControl.isShield) {
					// For example, destroyedVehicles 3 and shieldCar 1 shows 2; the text only
					// updates while a shield is active.
					levelInfo.text = "销毁" + (destroyedVehicles - CollectableControl.instance.shieldCar) + "车";
				}
			}
			else if (_level == 3) {
				// Remaining distance with two decimals, for example 2 - 0.75 shows 1.25;
				// completion comes once distance reaches 2.
				levelInfo.text = "在没有刹车的情况下驾驶" +
				                 (levelDistance - HR_PlayerHandler.Instance.distance).ToString("F2") + "公里";
				if (HR_PlayerHandler.Instance.distance >= levelDistance) {
					callLevelComplete();
				}
			}
			else if (_level == 10) {
				// The countdown runs only while driving the wrong way, so returning to the right
				// side pauses it; the gameOver check keeps a failed run from also counting as a
				// win.
				if (isWrongWay) {
					levelInfo.text = "在错误的道路行驶" + levelTime.ToString("F0") + "秒";
					levelTime -= Time.deltaTime;
					if (levelTime < 0 && !General.gameOver) {
						levelTime = 0;
						callLevelComplete();
					}
				}
			}
			else if (_level == 6) {
				// Same remaining-distance pattern as level 3, with one decimal; covering 2 km
				// wins.
				levelInfo.text = "在" + (levelDistance - HR_PlayerHandler.Instance.distance).ToString("F1") +
				                 "公里内不被抓到";
				if (HR_PlayerHandler.Instance.distance >= levelDistance) {
					callLevelComplete();
				}
			}
			else if (_level == 7) {
				levelInfo.text = "完成" + (levelNearMiss - HR_PlayerHandler.Instance.nearMisses) + "次近身超车";
				// A frame that jumps past 12 still completes.
				if (HR_PlayerHandler.Instance.nearMisses >= levelNearMiss) {
					callLevelComplete();
				}
			}
			else if (_level == 8) {
				levelInfo.text = "在" + (levelTime - HR_PlayerHandler.Instance.levelTime).ToString("F0") + "时间内获得" +
				                 (levelScore - HR_PlayerHandler.Instance.score).ToString("F0") + "分";
				levelTime -= Time.deltaTime;
				// Fails only if time is up with the score still under 20000; reaching 20000 wins
				// through the check below, even in the same frame.
				if (levelTime < 0 && HR_PlayerHandler.Instance.score < levelScore) {
					levelTime = 0;
					callLevelFail();
				}

				if (HR_PlayerHandler.Instance.score >= levelScore) {
					callLevelComplete();
				}
			}
			else if (_level == 9) {
				levelInfo.text = "需要经过的检测点数:" +
				                 (CollectableControl.instance.collectables.Length - CollectableControl.CountCollect)
					                 .ToString();
				levelTime -= Time.deltaTime;
				timerTxt.text = levelTime.ToString("F1");
				// Only the timer is checked here; a win comes with the last pickup (showNextCollectable).
				if (levelTime < 0 && checkpointIndex != levelCheckPoint) {
					callLevelFail();
				}
			}
			else if (_level == 4) {
				if (CollectableControl.isShield) {
					levelInfo.text = "销毁" + (destroyedVehicles - CollectableControl.instance.shieldCar) + "辆车";
				}
			}
			else if (_level == 2) {
				// Here reaching the distance is a loss: covering 2 km without catching the red car
				// fails the level.
				levelInfo.text = "在" + (levelDistance - HR_PlayerHandler.Instance.distance).ToString("F1") +
				                 "公里内追上红色车辆";
				if (HR_PlayerHandler.Instance.distance >= levelDistance) {
					callLevelFail();
				}
			}
			else if (_level == 12) {
				levelTime -= Time.deltaTime;
				levelInfo.text = "在" + levelTime.ToString("F0") + "时间内完成" +
				                 (levelNearMiss - HR_PlayerHandler.Instance.nearMisses) + "次近身超车";
				// Near misses are checked before the timer, so reaching 10 in the frame the time
				// runs out still wins.
				if (HR_PlayerHandler.Instance.nearMisses >= levelNearMiss) {
					callLevelComplete();
				}
				else if (levelTime < 0) {
					levelTime = 0;
					callLevelFail();
				}
			}
			else if (_level == 13) {
				if (isWrongWay) {
					levelInfo.text = "在错误的道路行驶并获得" +
					                 (levelScore - HR_PlayerHandler.Instance.score).ToString("F0") + "分";
					// As in level 10, a win needs the player on the wrong way and no game over
					// already set.
					if (HR_PlayerHandler.Instance.score >= levelScore && !General.gameOver) {
						callLevelComplete();
					}
				}
			}
			else if (_level == 14) {
				levelInfo.text = "在没有刹车的情况下收集" +
				                 (levelScore - HR_PlayerHandler.Instance.score).ToString("F0") + "分";
				if (HR_PlayerHandler.Instance.score >= levelScore) {
					callLevelComplete();
				}
			}
			else if (_level == 15) {
				levelInfo.text = "Collect " + (levelNearMiss - HR_PlayerHandler.Instance.nearMisses) +
				                 " Near Miss before police chase you";
				if (HR_PlayerHandler.Instance.nearMisses >= levelNearMiss) {
					callLevelComplete();
				}
			}
			else if (_level == 1 || _level == 5) {
				// Levels 1 and 5 only show how many collectables remain; nothing here completes
				// them.
				levelInfo.text = "需要经过的检测点数:" +
				                 (CollectableControl.instance.collectables.Length - CollectableControl.CountCollect)
					                 .ToString();
			}
		}
	}

	/// <summary>
	/// Unlike callLevelFail, this sets General.levelComplete rather than gameOver, turns on
	/// Exhaust.CompleteNosoff and doesn't call the player's OnGameOver.
	/// </summary>
	public void callLevelComplete() {
		levelInfo.text = "达成目标";
		General.levelComplete = true;
		HR_GamePlayHandler.Instance.stopCar();
		Exhaust.CompleteNosoff = true;
	}

	/// <summary>
	/// Sets General.gameOver, which the level 10 and 13 checks read to block a later win, then
	/// reports game over to the player handler with argument 1.
	/// </summary>
	public void callLevelFail() {
		levelInfo.text = "未达成目标";
		General.gameOver = true;
		HR_GamePlayHandler.Instance.stopCar();
		HR_PlayerHandler.Instance.OnGameOver(1);
	}

	/// <summary>
	/// Reaching levelCheckPoint finishes the level; any other index extends the timer, for example
	/// 8 s left plus a checkpointTime of 5 gives 13.
	/// </summary>
	public void checkPointReward() {
		if (checkpointIndex == levelCheckPoint) {
			callLevelComplete();
		}
		else {
			levelTime += checkpointTime;
		}
	}
}
