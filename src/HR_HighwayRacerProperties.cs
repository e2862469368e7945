using UnityEngine;

/// <summary>
/// The game's settings for scoring, money and near misses.
/// </summary>
public class HR_HighwayRacerProperties : ScriptableObject {

	static HR_HighwayRacerProperties instance;
	public static HR_HighwayRacerProperties Instance {
		get {
			if (instance == null) {
				instance = CreateInstance<HR_HighwayRacerProperties> ();
				instance.trafficCarsLayer = 1 << LayerMask.NameToLayer ("TrafficCarVolume");
				instance.nearMissAudioClip = AudioClip.Create ("NearMiss", 44100, 1, 44100, false);
				instance.explosionEffect = new GameObject ("Explosion");
				DontDestroyOnLoad (instance.explosionEffect);
			}
			return instance;
		}
	}

	// Speed (as CarController.currentSpeed) needed to gain score and to count high speed time.
	public int _minimumSpeedForGainScore = 80;
	public int _minimumSpeedForHighSpeed = 3000;

	// Money per km, per near miss, per second of high speed and per second on the wrong side.
	public int _totalDistanceMoneyMP = 360;
	public int _totalNearMissMoneyMP = 30;
	public int _totalOverspeedMoneyMP = 20;
	public int _totalOppositeDirectionMP = 20;

	public LayerMask trafficCarsLayer;
	public AudioClip nearMissAudioClip;
	public GameObject explosionEffect;
}
