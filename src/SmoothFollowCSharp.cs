using UnityEngine;

/// <summary>
/// Chase camera that trails the target at a set distance and height, eased each frame.
/// </summary>
public class SmoothFollowCSharp : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	void Start()
	{

	}


	void LateUpdate()
	{
		if (!target)
			target = GameObject.FindGameObjectWithTag("Player").transform; 
		// Aims 30 degrees to the left of the target's heading, so the camera sits off its rear.
		var wantedRotationAngle = target.eulerAngles.y-30;
		var wantedHeight = target.position.y + height;

		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// Damping times deltaTime is the fraction of the gap closed per frame, so 3 at 60 fps
		// closes 5% each frame.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Position follows the target at once; only yaw and height are eased.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		// Always look at the target
		transform.LookAt(target);
	}
}
