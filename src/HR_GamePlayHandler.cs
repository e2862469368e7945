using System.Collections;
using UnityEngine;

/// <summary>
/// One per race scene: spawns the selected car, counts down to the start, and ends the race by
/// storing the best results and showing the scoreboard.
/// </summary>
public class HR_GamePlayHandler : MonoBehaviour {

	public static HR_GamePlayHandler _instance;
	public static HR_GamePlayHandler Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<HR_GamePlayHandler> ();
			return _instance;
		}
	}

	/// <summary>
	/// Highway index + 1 in free play, 0 in level and event play.
	/// </summary>
	public static int highwayNumber;

	// The race scene's own: day in DesertDay and SnowDay, night in DesertNight and SnowNight.
	public enum DayOrNight { Day, Night }
	public DayOrNight dayOrNight;

	// Set from the traffic-mode buttons' "SelectedModeIndex".
	public enum Mode { OneWay, TwoWay, TimeAttack, Bomb }
	public Mode mode;

	public GameObject[] selectableCars;
	public Transform spawnLocation;
	public GameObject player;
	public GameObject camera;
	// The highway lengths the menu shows.
	public LevelsData highways;
	public float countdown = 3f;
	public bool gameStarted;
	public int checkpointIndex;

	void Awake () {
		_instance = this;
		mode = (Mode)PlayerPrefs.GetInt ("SelectedModeIndex");
		player = Instantiate (selectableCars [MenuScript.selectedCar], spawnLocation.position, spawnLocation.rotation);
		SmoothFollow.hoodCam = player.GetComponent<CarStats> ().hoodCam;
	}

	IEnumerator Start () {
		yield return new WaitForSeconds (countdown);
		gameStarted = true;
		CarController.GameStart = true;
	}

	public void reSetTrafficMode () {
		mode = (Mode)PlayerPrefs.GetInt ("SelectedModeIndex");
		FindObjectOfType<HR_TrafficPooling> ().reAlignAll ();
	}

	public void stopCar () {
		player.GetComponent<CarController> ().stopOnComplete ();
	}

	/// <summary>
	/// Completes the race once the driven distance reaches the highway's length.
	/// </summary>
	public bool checkHighwayDistanceComplete () {
		if (HR_PlayerHandler.Instance.distance < highways.highwayDistance [highwayNumber - 1])
			return false;
		General.Instance.completed ();
		General.Instance.highwayCompleted ();
		return true;
	}

	IEnumerator OnGameOver (float delayTime) {
		yield return new WaitForSeconds (delayTime);
		HR_PlayerHandler handler = HR_PlayerHandler.Instance;
		string[] bestScores = { "bestScoreOneWay", "bestScoreTwoWay", "bestScoreTimeAttack" };
		if ((int)mode < bestScores.Length && handler.score > PlayerPrefs.GetInt (bestScores [(int)mode]))
			PlayerPrefs.SetInt (bestScores [(int)mode], (int)handler.score);
		if (highwayNumber > 0 && handler.distance > PlayerPrefs.GetFloat ("HighWay" + highwayNumber + "Stats"))
			PlayerPrefs.SetFloat ("HighWay" + highwayNumber + "Stats", handler.distance);
		FindObjectOfType<HR_Scoreboard> ().DisplayResults ();
	}
}
