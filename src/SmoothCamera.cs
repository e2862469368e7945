/*
 * Sets a fixed 13 degree downward tilt at Start and keeps a camera index that ChangeCamera cycles
 * through 0, 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmoothCamera : MonoBehaviour
{
	public static Transform target;
	public float topDistance = 6.0f;
	public float topHeight = 0.5f;
	public float topWidth = -1.2f;
	bool  fixDistance;
	bool  fixAll;
	int CurrentCamera = 0;
	public Quaternion rot;
    public Transform Hudcam;
    public GameObject Mirrors;

   

    void Start()
    {
       transform.eulerAngles= new Vector3(13, 0, 0);
    }

	public void  ChangeCamera()
	{


		// For example, from 2 the index becomes 3 and then wraps back to 0.
		CurrentCamera++;

		if(CurrentCamera > 2)
			CurrentCamera = 0;

    }




}
