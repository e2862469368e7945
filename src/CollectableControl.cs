/*
 * Runs a level's pickup sequence and shield-truck scoring through the static instance. Start
 * registers the instance and resets the counters. 2.5 s later, initializer takes the player and
 * places the first pickup 350 units ahead. Each collected pickup calls showNextCollectable, which
 * colours its HighwayFill text and places the next one, or completes the level after the last.
 * destroyedVehicle counts destroyed vehicles toward the level's target.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class CollectableControl : MonoBehaviour
{
	public GameObject[] collectables;
	public Transform[] lanes;
	int current;
	public GameObject player;
	int lane;
	public static bool isShield;
	public static int CountCollect;
	public int shieldCar;
	public float addYPosition;
	public static CollectableControl instance;
	public bool isCheckCollider;
	public bool isFixedLane;
	float vehicleYPos;
	bool isCollideOnce;

	private void Start ()
	{
		instance = this;
		shieldCar = 0;
		CountCollect = 0;
		Invoke ("initializer", 2.5f);
		
	}

	void initializer ()
	{
        player = HR_GamePlayHandler.Instance.player.gameObject;


		positionedCollectable ();
	}


	public void positionedCollectable ()
	{
		// With lanes assigned, the pickup goes to a random one of the first three, as in
		// reAlignCollectable.
		if (lanes.Length >= 1) {
			// With any lanes set, one of the first three is picked, as in reAlignCollectable.
			lane = UnityEngine.Random.Range (0, 3);
		} else {
			lane = 0;
		}
		if (collectables.Length != 0) {
			collectables [current].SetActive(true);
			collectables [current].GetComponent<BoxCollider> ().enabled = true;
			collectables[current].transform.GetChild (0).gameObject.SetActive (true);
			collectables [current].transform.position = new Vector3 (lanes [lane].transform.position.x, lanes [lane].transform.position.y + addYPosition, player.transform.position.z + 350);
			collectables [current].SetActive (true);
		}
	}

	public void reAlignCollectable ()
	{
		if (isFixedLane) {
			// With a fixed lane only z changes; otherwise x moves to a random one of the first
			// three lanes. The pickup lands 350 ahead, and its collider and child are switched
			// back on.
			collectables [current].transform.position = new Vector3 (collectables [current].transform.position.x, collectables [current].transform.position.y, player.transform.position.z + 350);

		} else {
			int lane = UnityEngine.Random.Range (0, 3);
			collectables [current].transform.position = new Vector3 (lanes [lane].transform.position.x, collectables [current].transform.position.y, player.transform.position.z + 350);
		}
		collectables [current].GetComponent<BoxCollider> ().enabled = true;
		collectables[current].transform.GetChild (0).gameObject.SetActive (true);
	}

	public void showNextCollectable ()
	{
		// For example, with 4 pickups, collecting indices 0, 1 and 2 each colours an entry and
		// advances, and collecting index 3 completes the level. CountCollect therefore ends one
		// below the number collected.
		if (current < collectables.Length-1) {
			if (current < LevelChallange.instance.HighwayFill.Length) {
				LevelChallange.instance.HighwayFill [current].GetComponent<Text> ().color = new Color (0, 255, 255, 255);
			}
			CountCollect++;
			current++;
			positionedCollectable ();
		} else {
			if (current < LevelChallange.instance.HighwayFill.Length) {
				LevelChallange.instance.HighwayFill [current].GetComponent<Text> ().color = new Color (0, 255, 255, 255);
			}
			LevelChallange.instance.callLevelComplete ();

		}
	}

	/// <summary>
	/// Each run counts one destroyed vehicle. Once shieldCar reaches destroyedVehicles, it waits 1
	/// s and completes the level, and so does every later run.
	/// </summary>
	public IEnumerator destroyedVehicle(GameObject destroyed){
		
		if (LevelChallange.instance.destroyedVehicleSound) {
			LevelChallange.instance.destroyedVehicleSound.Play ();
		}
		shieldCar++;
		print (shieldCar + "shieldCar");
		if (shieldCar >= LevelChallange.instance.destroyedVehicles) {
			yield return new WaitForSeconds (1f);
			LevelChallange.instance.callLevelComplete ();
		}


	}
	IEnumerator animateDestroyedVehicle(GameObject vehicle){
		if (vehicle.transform.position.y <= vehicleYPos + 5) {
			vehicle.transform.position = new Vector3 (vehicle.transform.position.x + 10 * Time.deltaTime, vehicle.transform.position.y + 60*Time.deltaTime	, vehicle.transform.position.z);
			vehicle.transform.eulerAngles = new Vector3 (vehicle.transform.eulerAngles.x + 40 * Time.deltaTime, vehicle.transform.eulerAngles.y, vehicle.transform.eulerAngles.z);
			yield return new WaitForSeconds (0.0001f);
			StartCoroutine (animateDestroyedVehicle (vehicle));
		} else {
			Destroy(vehicle);
		}
	}
	/// <summary>
	/// Only when isCheckCollider is set, a traffic volume calls the player's truckCollision, and
	/// further contacts are ignored for 0.5 s.
	/// </summary>
	public void OnTriggerEnter(Collider col){
		print("Trigger Enter object");
		if (isCheckCollider) {
			if (col.gameObject.layer == LayerMask.NameToLayer ("TrafficCarVolume") && !isCollideOnce) {
				HR_GamePlayHandler.Instance.player.GetComponent<CarController> ().truckCollision (col.gameObject);
				isCollideOnce = true;
				Invoke("enableCollisionBool",.5f);
			}
		}
	}
	void enableCollisionBool(){
		isCollideOnce = false;
	}
}
