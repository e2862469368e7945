/*
 * Senses the space around an opponent car with four rays cast each physics step from its x and z
 * at height 1. The right and left rays have length origin, the forward ray frontorigin, and the
 * back ray origin plus 30. A player hit raises the sibling CarAi's Thrust, and most other hits
 * restore thrustBackup. A forward hit on a TrafficCar sends it to the left lane. Where a lane move
 * is allowed, rand picks moveOpponentRight or moveOpponentLeft. canMove also toggles on its own
 * every 2 s.
 */
using UnityEngine;

public class CheckRays : MonoBehaviour
{
    /// <summary>
    /// Counts boost rounds. Raises stop once it passes 2.
    /// </summary>
    int thrustIndex;
    bool checkThrust;
    public float origin;
    public float frontorigin;
    public bool canMove;
    public int rand;
    public bool isonce;
    public float sidewaysForce = 100;
    public Rigidbody rb;
    bool movement;

	void Start()
    {
        TurnMoveOff();
        rand = Random.Range(1, 3);
        rb = GetComponent<Rigidbody>();
        thrustIndex = 0;
        checkThrust = true;
    }
    /// <summary>
    /// Counts at most one round per 2 s. The first call clears checkThrust and increments the
    /// index, and later calls do nothing until enableCheckThrust runs. For example, player contact
    /// at 0, 2 and 4 s gives index 1, 2 and 3. At 3 Thrust is forced to 1, and checkThrust is never
    /// set again.
    /// </summary>
    void checkThrustIndex(){
        if (checkThrust)
        {
            checkThrust = false;
            thrustIndex++;
            if (thrustIndex > 2)
            {
                gameObject.GetComponent<CarAi>().Thrust = 1;
            }
            else
            {
                Invoke("enableCheckThrust", 2);
            }
        }

    }
    void enableCheckThrust(){
        checkThrust = true;
    }
	void FixedUpdate ()
    {
        if(CarController.canControl)
        {
            RaycastHit hit;

            // Rays always start at y = 1, whatever the car's height.
            Vector3 pos = new Vector3(transform.position.x, 1, transform.position.z);

            Debug.DrawRay(pos, Vector3.forward * frontorigin);
            Debug.DrawRay(pos, Vector3.right * origin);
            Debug.DrawRay(pos, -Vector3.right * origin);
            Debug.DrawRay(pos, -Vector3.forward * origin);

            if (Physics.Raycast(pos, Vector3.right, out hit, origin))
            {
                if (hit.collider.tag == "Player")
                {
                    if (thrustIndex <= 2)
                    {
                        // Adds 1.9 per second of contact. Each ray adds on its own, so a player
                        // seen by two rays adds twice.
                        gameObject.GetComponent<CarAi>().Thrust += 1.9f * Time.deltaTime;
                    }
                    checkThrustIndex();
                    // A player beside the car blocks lane moves; a player ahead or behind allows
                    // them.
                    canMove = false;
                }
                else if (hit.collider.tag == "RightWall")
                {
                    canMove = true;
                }
                else
                {
                    // Any other side hit drops Thrust back to thrustBackup and, if allowed, runs a
                    // lane move.
                    gameObject.GetComponent<CarAi>().Thrust = gameObject.GetComponent<CarAi>().thrustBackup;
                    if (canMove)
                    {
                        if (!movement)
                        {
                            // range rolls a new side only when no roll is held, so a side stays
                            // for the full 5 s.
                            range();
                        }
                        switch (rand)
                        {
                            case 1:
                                {
                                    moveOpponentRight();
                                    break;
                                }
                            case 2:
                                {
                                    moveOpponentLeft();
                                    break;
                                }


                        }
                    }
                }
            }
            if (Physics.Raycast(pos, -Vector3.right, out hit, origin))
            {
                if (hit.collider.tag == "Player")
                {
                    if (thrustIndex <= 2)
                    {
                        gameObject.GetComponent<CarAi>().Thrust += 1.9f * Time.deltaTime;
                    }
                    checkThrustIndex();
                    canMove = false;
                }
                else if (hit.collider.tag == "LeftWall")
                {
                    canMove = true;
                }
                else
                {
                    gameObject.GetComponent<CarAi>().Thrust = gameObject.GetComponent<CarAi>().thrustBackup;
                    if (canMove)
                    {
                        if (!movement)
                        {
                            range();
                        }
                        switch (rand)
                        {
                            case 1:
                                {
                                    moveOpponentRight();
                                    break;
                                }
                            case 2:
                                {
                                    moveOpponentLeft();
                                    break;
                                }


                        }
                    }
                }
            }

            if (Physics.Raycast(pos, Vector3.forward, out hit, frontorigin))
            {

                if (hit.collider.tag == "Player")
                {
                    if (thrustIndex <= 2)
                    {
                        gameObject.GetComponent<CarAi>().Thrust += 1.9f * Time.deltaTime;
                    }
                    checkThrustIndex();
                    canMove = true;
                }
                else if (hit.collider.tag == "hurdle")
                {

                    if (canMove)
                    {

                        if (!movement)
                        {
                            range();
                        }
                        switch (rand)
                        {
                            case 1:
                                {
                                    moveOpponentRight();
                                    break;
                                }
                            case 2:
                                {
                                    moveOpponentLeft();
                                    break;
                                }


                        }
                    }
                }
                // Runs on every forward hit; any hit but traffic or the player restores
                // thrustBackup here, so the player-ahead boost above stays.
                if (hit.collider.gameObject.tag == "TrafficCar")
                {
                    // Sends the traffic car ahead into the left lane and blocks this car's own
                    // lane move.
                    hit.collider.gameObject.GetComponent<HR_TrafficCar>().changingLines = HR_TrafficCar.ChangingLines.Left;
                    canMove = false;
                }
                else
                {
                    // Hurdle hits also reach this branch, so a hurdle can run a lane move twice in
                    // one step.
                    if (hit.collider.tag != "Player")
                        gameObject.GetComponent<CarAi>().Thrust = gameObject.GetComponent<CarAi>().thrustBackup;
                    if (canMove)
                    {
                        if (!movement)
                        {
                            range();
                        }
                        switch (rand)
                        {
                            case 1:
                                {
                                    moveOpponentRight();
                                    break;
                                }
                            case 2:
                                {
                                    moveOpponentLeft();
                                    break;
                                }


                        }
                    }

                }
            }
            // The back ray reaches 30 units further than the side rays, so a trailing player is
            // seen earlier.
            if (Physics.Raycast(pos, -Vector3.forward, out hit, origin + 30))
            {
                if (hit.collider.tag == "Player")
                {
                    if (thrustIndex <= 2)
                    {
                        gameObject.GetComponent<CarAi>().Thrust += 1.9f * Time.deltaTime;
                    }
                    checkThrustIndex();
                    canMove = true;
                }
                else
                {
                    gameObject.GetComponent<CarAi>().Thrust = gameObject.GetComponent<CarAi>().thrustBackup;
                    if (canMove)
                    {
                        if (!movement)
                        {
                            range();
                        }
                        switch (rand)
                        {
                            case 1:
                                {
                                    moveOpponentRight();
                                    break;
                                }
                            case 2:
                                {
                                    moveOpponentLeft();
                                    break;
                                }


                        }
                    }

                }
            }
        }


    }
	#region Random Range
	/// <summary>
	/// Random.Range excludes the upper bound, so rand is 1 or 2. movement holds the choice for 5 s
	/// until range_off clears it.
	/// </summary>
	void range()
	{


		rand = Random.Range (1,3);
        movement = true;
        Invoke("range_off",5);
	}
    void range_off(){
        movement = false;
    }
	#endregion
	#region Opp Movement
	void moveOpponentRight()
	{
        
	}

	void moveOpponentLeft()
	{
		
	}
	#endregion

	/// <summary>
	/// TurnMoveOn and TurnMoveOff invoke each other after 2 s, so from Start canMove alternates
	/// every 2 s, off first. Ray hits can override it in between.
	/// </summary>
	public void TurnMoveOn()
	{
        canMove = true;
		
		isonce = false;
        Invoke("TurnMoveOff", 2);
	}

	public void TurnMoveOff()
	{

		canMove = false;
		Invoke("TurnMoveOn",2);
	}
}
