/*
 * Moves a police car that chases the player and drives the chase meter, the distance label and the
 * siren. Update works only while challenged, controllable and unpaused. The car drives forward
 * until it is 10 or more units ahead of the player, then homes toward the player until the player
 * draws level or ahead. Touching the player fails the level, and traffic volumes pause the chase
 * while the car is inside them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChasingCar : MonoBehaviour
{
	public float speed = 0.2f;
	public Transform Character;
	Vector3 directionOfCharacter;
	public bool challenged;
	public bool normalMove;
	public Slider chasingDistance;
	public AudioSource siren;
	float distance;
	float speedbackup;
	public GameObject[] sirenImages;
	/// <summary>
	/// These are static, so every ChasingCar shares them, and Start resets them to zero.
	/// </summary>
	public static int hitcount;
	public static int chaseCount;
	public bool ischase;
	public Text Distance;
	bool targetReached;
    bool once;

	void Start ()
	{
        Distance.enabled=true;
        hitcount = 0;
		chaseCount = 0;
		ischase = true;
		
		Invoke ("activeChallange", 4);
		chasingDistance.maxValue = 50;
	}
    
   /// <summary>
   /// Flips the meter fill (the first child of the second child) on or off. It runs every 0.2 s
   /// while the meter is above 30.
   /// </summary>
   void blinkMeterFill()
    {
        
        if(chasingDistance.transform.GetChild(1).transform.GetChild(0).gameObject.activeSelf==true)
        {
         chasingDistance.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            chasingDistance.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
        }
       
    }
	void Update ()
	{
		if (challenged && CarController.canControl) {
			if (Time.timeScale > 0) {

				directionOfCharacter = Character.transform.position - transform.position;
				directionOfCharacter = directionOfCharacter.normalized;
                    
                if (Character.transform.position.z+10 <= transform.position.z)
                {
                    targetReached = true;
                    
                }
                if (targetReached)
                {
                    // Steps are per frame at the game's 30 fps cap, scaled by deltaTime so the
                    // speed is the same at any frame rate.
                    transform.Translate(directionOfCharacter *0.7f * 30f * Time.deltaTime, Space.World);
                }
                else if (!targetReached)
                {
                    transform.Translate(Vector3.forward * speed * 30f * Time.deltaTime, Space.World);
                }
				if (Character.transform.position.z >= transform.position.z) {
					targetReached = false;
				}

				distance = Vector3.Distance (transform.position, Character.transform.position);
				float chasedistance = Character.transform.position.z - transform.position.z;

                Distance.text = (int)chasedistance + " M";
                // once makes sure the blink is started a single time per entry into the red zone.
                // Leaving the zone cancels the blink and re-shows the fill, so it is not left
                // hidden.
                if (chasingDistance.value>30)
                {
                    if(!once)
                    {
                        InvokeRepeating("blinkMeterFill", 0, 0.2f);
                        once = true;
                        print("once call");
                    }
                    chasingDistance.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = new Color(0.75f,0.1f,0, 1);
                }
                else
                {
                    if (once)
                    {
                        CancelInvoke("blinkMeterFill");
                        once = false;
                        print("once ");
                    chasingDistance.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
                    }
                    chasingDistance.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = new Color(0, 0.75f, 0.1f, 1);
                }
				// Meter is maxValue (50) minus the gap, clamped to 0 past it; e.g. a gap of 15 gives
				// 35, which is above 30 and triggers the red blinking.
				if (chasedistance > chasingDistance.maxValue) {
					chasingDistance.value = 0;
				} else {
					chasedistance = chasingDistance.maxValue - chasedistance;
					chasingDistance.value = chasedistance;
				}
				calculateChasingDistance ();
				
				// Speed climbs by 0.4 per second while it is below 2.6 and the player leads by 30
				// or more. Otherwise, when it is above 2, it drops at the same rate. From the 0.2
				// default, climbing to 2.6 takes about 6 s.
				if (speed < 2.6 && Character.transform.position.z - 30 >= transform.position.z) {
                        speed += 0.4f * Time.deltaTime;
				}
				else if(speed > 2){
					speed -= 0.4f * Time.deltaTime;
				
				}
			}
		
		}
		
		if (CarController.canControl == false) {
			siren.volume = 0;
		}
	}
    private void activeChallange()
    {
        challenged = true;
        normalMove = false;
    }
    float getSpeed(){
		return Random.Range(speed,1);
	}

	/// <summary>
	/// Only the first player contact bumps chaseCount. Every contact stops the chase, switches the
	/// camera and fails the level.
	/// </summary>
	void OnTriggerEnter(Collider other){

		if (other.CompareTag ("Player")) {
			if (ischase == true) {
				chaseCount++;
				ischase = false;
			}
			challenged = false;
			SmoothFollow.instance.enableChasedCamera ();
			LevelChallange.instance.callLevelFail ();
		}
		if (other.gameObject.layer == LayerMask.NameToLayer ("TrafficCarVolume")) {
			challenged = false;
		}
			
	}
	void OnTriggerExit(Collider other){
		if (other.gameObject.layer == LayerMask.NameToLayer ("TrafficCarVolume")) {
			challenged = true;
		}
		hitcount++;
	}
	/// <summary>
	/// Uses the straight-line distance from Update. With maxValue 50, a distance under 25 gives
	/// volume 0.4; a distance of 25 or more gives 0.2 and shows both siren images.
	/// </summary>
	void calculateChasingDistance(){
		if (chasingDistance.maxValue - distance > (chasingDistance.maxValue / 2)) {
			siren.volume = 0.4f;
		}else{
			siren.volume = 0.2f;
			sirenImages [0].SetActive (true);

			sirenImages [1].SetActive (true);

		}


	}

}
