/*
 * Moves an opponent car straight along world z by setting its Rigidbody velocity on each physics
 * step while the player has control. checkDistance reads the z gap to the player. At 5 or less it
 * completes the level and freezes the body, under 20 it grows a bonus push, and at 250 or more it
 * halts motion. applySteering then applies canMove and the bonus. Thrust is copied to thrustBackup
 * so that CheckRays can raise it and later restore it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarAi : MonoBehaviour {

	private Rigidbody rb;
	
	public float maxRPM = 1400.0f;
	public float normalSpeed = 800.0f;
	public float initialPush = 30f;
	public float Thrust;
	public float thrustBackup;
	[HideInInspector]
	public Slider chasingDistance;
	public bool canMove;
	public float RunigPush = 1f;
	public bool isSlider;
	private GameObject player;
	public bool RuningPush = false;
	private float distance;

	void Start ()
	{
		rb = GetComponent<Rigidbody> ();
		canMove = true;
		player = HR_GamePlayHandler.Instance.player;
		thrustBackup = Thrust;
	}

    void FixedUpdate()
    {
        if(!rb.isKinematic && CarController.canControl)
        {
            checkDistance();
            applySteering();
            Invoke("RuningValue", 5);
        }
    }
	void RuningValue(){
        RuningPush = true;
	}

	void checkDistance(){
		distance = transform.position.z - player.transform.position.z;

		if (distance <= 5) {
			LevelChallange.instance.callLevelComplete();
			rb.isKinematic = true;
			canMove = false;
		}
		// While the flag is set and the gap is under 20, the bonus climbs 1, 6, 11, 16, 21, 26,
		// and then the flag clears.
		if (distance < 20 && RuningPush) {
			if (RunigPush < 25) {
				RunigPush += 5;
			} else {
				RuningPush = false;
			}

		}
		else if (distance >= 250) {
			canMove = false;
		} else {
			canMove = true;
		}
		if (isSlider) {
			chasingDistance.value = chasingDistance.maxValue - distance;
		}
	}

	void applySteering(){
		if (canMove) {
			// Velocity is z only. For example, initialPush 30 with bonus 1 and Thrust 2 gives 62
			// units per second forward.
			rb.velocity = new Vector3 (0, 0, ((initialPush + RunigPush) * Thrust));
		}
	}
}
