using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps density traffic cars on the lanes ahead of the player, moving each car the player has left
/// behind (or that has run far ahead) to a free place ahead. In TwoWay mode the cars on the lanes at
/// x &lt;= 0 come toward the player.
/// </summary>
public class HR_TrafficPooling : MonoBehaviour {

	public Transform[] lines;
	public GameObject[] trafficCars;
	public int density = 15;
	public float minimumDistance = 60f;
	public float maximumDistance = 400f;
	public float minimumSpeed = 8f;
	public float maximumSpeed = 14f;
	List<HR_TrafficCar> cars = new List<HR_TrafficCar> ();
	Transform player;

	void Start () {
		player = HR_GamePlayHandler.Instance.player.transform;
		Update ();
	}

	void Update () {
		while (cars.Count < density) {
			GameObject car = Instantiate (trafficCars [cars.Count % trafficCars.Length]);
			car.transform.SetParent (transform);
			cars.Add (car.GetComponent<HR_TrafficCar> ());
			reAlign (cars [cars.Count - 1], minimumDistance);
		}
		while (cars.Count > density) {
			Destroy (cars [cars.Count - 1].gameObject);
			cars.RemoveAt (cars.Count - 1);
		}
		foreach (HR_TrafficCar car in cars) {
			float z = car.transform.position.z - player.position.z;
			if (z < -30f || z > maximumDistance + 100f)
				reAlign (car, maximumDistance * 0.5f);
		}
	}

	public void reAlignAll () {
		foreach (HR_TrafficCar car in cars)
			reAlign (car, minimumDistance);
	}

	/// <summary>
	/// Puts the car back on the road in a random lane ahead, at least 15 units from the others in it.
	/// </summary>
	void reAlign (HR_TrafficCar car, float nearest) {
		Vector3 position = Vector3.zero;
		for (int tries = 0; tries < 10; tries++) {
			Transform line = lines [Random.Range (0, lines.Length)];
			position = new Vector3 (line.position.x, line.position.y, player.position.z + Random.Range (nearest, maximumDistance));
			if (!cars.Exists (c => c != car && Mathf.Abs (c.transform.position.x - position.x) < 1f && Mathf.Abs (c.transform.position.z - position.z) < 15f))
				break;
		}
		bool oncoming = HR_GamePlayHandler.Instance.mode == HR_GamePlayHandler.Mode.TwoWay && position.x <= 0;
		car.gameObject.SetActive (true);
		car.transform.position = position;
		car.transform.rotation = Quaternion.Euler (0, oncoming ? 180 : 0, 0);
		car.transform.GetChild (0).gameObject.SetActive (false);
		car.transform.GetChild (1).gameObject.SetActive (true);
		Rigidbody rb = car.GetComponent<Rigidbody> ();
		rb.isKinematic = false;
		rb.velocity = Vector3.zero;
		car.lines = System.Array.ConvertAll (lines, l => l.position.x);
		car.speed = Random.Range (minimumSpeed, maximumSpeed);
		car.isAnimating = false;
		car.enabled = true;
		car.placed ();
	}
}
