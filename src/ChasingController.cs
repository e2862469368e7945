/*
 * Four seconds after Start, brings in one chaser. With policeChasing, it is a ChasingCar placed 20
 * behind the player and given the player transform and the slider. Otherwise, with playerChasing,
 * it is a CarAi car placed 7 to the right and 20 ahead, given the slider and isSlider.
 * policeChasing wins when both flags are set, and with neither set no chaser appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChasingController : MonoBehaviour
{
	public GameObject chasingCar;
	public GameObject chasingImage;
	public Slider chasingDistance;
	public bool playerChasing;
	public bool policeChasing;
	public bool isSlider;
	public float yPosition;
	private void Start(){
		if (policeChasing) {
			Invoke ("enablePoliceChasing", 4);
		} else if (playerChasing) {
			Invoke ("enablePlayerChasing", 4);
		}
	}
	void enablePoliceChasing(){
		chasingImage.SetActive (true);
		chasingCar.GetComponent<ChasingCar> ().Character = HR_GamePlayHandler.Instance.player.transform;
		chasingCar.transform.position = new Vector3 (HR_GamePlayHandler.Instance.player.transform.position.x, HR_GamePlayHandler.Instance.player.transform.position.y, HR_GamePlayHandler.Instance.player.transform.position.z -20);
		chasingCar.GetComponent<ChasingCar> ().normalMove = true;
		chasingCar.GetComponent<ChasingCar> ().chasingDistance = chasingDistance;
		chasingCar.SetActive (true);
	}
	void enablePlayerChasing(){
		chasingImage.SetActive (true);
		chasingCar.transform.localPosition = new Vector3 (HR_GamePlayHandler.Instance.player.transform.position.x + 7, yPosition, HR_GamePlayHandler.Instance.player.transform.position.z + 20);
		chasingCar.GetComponent<CarAi> ().chasingDistance = chasingDistance;
		chasingCar.GetComponent<CarAi> ().isSlider = isSlider;
		chasingCar.SetActive (true);
	}
}
