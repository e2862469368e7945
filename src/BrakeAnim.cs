using UnityEngine;

/// <summary>
/// Holds the camera distance that CarController gives back to SmoothFollow after braking.
/// </summary>
public class BrakeAnim : MonoBehaviour {

	public static BrakeAnim instance;
	public float camDistance = 9.5f;

	void Awake () {
		instance = this;
	}
}
