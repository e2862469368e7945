/*
 * Turns its object back off 0.15 seconds after the object is enabled, and restores normal time
 * first.
 */
using UnityEngine;

public class setMeFalse : MonoBehaviour {

	void OnEnable () {
		// Invoke counts scaled time, so at a time scale of 0.05 the delay lasts 3 real seconds.
		Invoke ("off",0.15f);
	}
	
	void off () {
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.0167f;
		gameObject.SetActive (false);
	}
}
