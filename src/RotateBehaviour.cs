using UnityEngine;

public class RotateBehaviour : MonoBehaviour {

	public Vector3 RotationAmount;

	// Update is called once per frame
	void Update () {
		// RotationAmount is in degrees per second, because it is scaled by frame time.
		transform.Rotate (RotationAmount * Time.deltaTime);
	}
}
