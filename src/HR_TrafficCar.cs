using UnityEngine;

/// <summary>
/// A traffic car: drives along its lane at its own speed and moves to a neighbouring lane when told.
/// Its object is on the "TrafficCarVolume" layer; child 0 is the hit spark and child 1 the part a
/// shield destroys.
/// </summary>
public class HR_TrafficCar : MonoBehaviour {

	public enum ChangingLines { Straight, Right, Left }
	/// <summary>
	/// Set to Left or Right to move the car one lane toward that side.
	/// </summary>
	public ChangingLines changingLines = ChangingLines.Straight;
	/// <summary>
	/// True from ChangeLanes until the car is in its new lane.
	/// </summary>
	public bool changingLanes;
	public bool isAnimating;
	public float speed = 10f;
	public float laneChangeSpeed = 3f;
	// Lane positions on x, handed over by HR_TrafficPooling.
	[HideInInspector]
	public float[] lines;
	float targetX;
	Rigidbody rb;

	void Awake () {
		rb = GetComponent<Rigidbody> ();
		targetX = transform.position.x;
	}

	public void placed () {
		targetX = transform.position.x;
		changingLanes = false;
		changingLines = ChangingLines.Straight;
	}

	public void ChangeLanes () {
		changingLines = Random.Range (0, 2) == 0 ? ChangingLines.Left : ChangingLines.Right;
	}

	void FixedUpdate () {
		if (isAnimating)
			return;
		if (changingLines != ChangingLines.Straight) {
			float x = transform.position.x;
			bool twoWay = HR_GamePlayHandler.Instance.mode == HR_GamePlayHandler.Mode.TwoWay;
			foreach (float line in lines) {
				bool toward = changingLines == ChangingLines.Left ? line < x - 0.5f : line > x + 0.5f;
				// The nearest lane toward that side; in TwoWay mode, on the car's own side of the road.
				if (toward && (!twoWay || (line > 0) == (x > 0)) && (targetX == x || Mathf.Abs (line - x) < Mathf.Abs (targetX - x)))
					targetX = line;
			}
			changingLanes = targetX != x;
			changingLines = ChangingLines.Straight;
		}
		Vector3 position = transform.position;
		position.x = Mathf.MoveTowards (position.x, targetX, laneChangeSpeed * Time.deltaTime);
		transform.position = position;
		if (position.x == targetX)
			changingLanes = false;
		rb.velocity = transform.forward * speed;
	}
}
