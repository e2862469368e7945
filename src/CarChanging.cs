/*
 * Acts as a truck placed ahead of the player. Once the player is 30 units past it, it asks
 * CollectableControl to move the current pickup ahead. When a Player2-tagged collider enters its
 * trigger, it plays the shield sound and runs animateTruck. animateTruck places the particles at
 * the truck's x and z, shows the player's shield truck, sets the global shield flag, hides the
 * deactivator objects, optionally switches the camera and boosts the player's speed.
 */
using UnityEngine;

public class CarChanging : MonoBehaviour
{
    public bool isChangeCamera;
    public GameObject[] deactivator;
    public GameObject[] particleSystem;
    public GameObject activator;
    public float particleYPos;
    GameObject player;

	private void OnEnable ()
	{
        player = HR_GamePlayHandler.Instance.player.gameObject;
		activator = HR_GamePlayHandler.Instance.player.GetComponent<CarStats>().shieldTruck;
	}



	private void Update ()
	{
		if (gameObject.transform.position.z < player.transform.position.z - 30) {
			CollectableControl.instance.reAlignCollectable ();
		}
	}


	void OnTriggerEnter(Collider col){
		
		if (col.CompareTag ("Player2")) {
			if (LevelChallange.instance.shieldSound) {
				LevelChallange.instance.shieldSound.Play ();
			}
			StartCoroutine (animateTruck());

		}
	}

	System.Collections.IEnumerator animateTruck(){
		foreach (GameObject particle in particleSystem) {
			particle.transform.position = new Vector3 (gameObject.transform.position.x, particleYPos, gameObject.transform.position.z + 0.2f);
			particle.SetActive (true);
		}
		// A zero-second wait still resumes on a later frame, so the particles show before the
		// swap.
		yield return new WaitForSeconds (0f);
		activator.SetActive (true);
		CollectableControl.isShield = true;
		foreach (GameObject item in deactivator) {
			item.SetActive (false);
		}

		if (isChangeCamera) {
			SmoothFollow.instance.setTruckCamera ();
		}
		HR_GamePlayHandler.Instance.player.GetComponent<CarController>().boostNormalSpeed();
	}
}
