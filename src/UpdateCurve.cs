/*
 * Each time another script sets move, the next FixedUpdate picks one random randY between
 * minimumCurve and maximumCurve and clears move, so each request gives exactly one pick.
 */
using UnityEngine;

public class UpdateCurve : MonoBehaviour 
{
	private float curveTimer;
	public float randY;
    public static bool move;
	bool setCurve; 
	public float minimumCurve;
	public float maximumCurve;
	public GameObject curveController;
	void Start () 
	{
		curveTimer = 12; 
		move = false; 
		setCurve = false; 
	}
	
	void FixedUpdate () 
	{
		if (move) 
		{
			randY = Random.Range(minimumCurve, maximumCurve); 
			setCurve = true; 
			move = false;
		}
	}
}
