using UnityEngine;

/// <summary>
/// Applies the garage's upgrade levels to the car before CarController.Start saves its figures.
/// </summary>
public class HR_ModApplier : MonoBehaviour {

	void Awake () {
		CarController car = GetComponent<CarController> ();
		CarData data = GetComponent<CarStats> ().data;
		string key = "Car" + data.carPlayerPrefIndex;
		car.maxRPM = upgraded (data.maxRPM, key + "RPM");
		car.speed = upgraded (data.speed, key + "Speed");
		car.normalSpeed = upgraded (data.power, key + "Power");
		car.maxBrakeTorque = upgraded (data.brakePower, key + "Handling");
	}

	/// <summary>
	/// Level n takes entry n; a level past the last entry takes the last.
	/// </summary>
	int upgraded (int[] values, string levelKey) {
		return values [Mathf.Min (PlayerPrefs.GetInt (levelKey), values.Length - 1)];
	}
}
