/*
 * Lets the player spin the object by dragging the mouse across it, applying torque to its
 * Rigidbody. The Rigidbody is fetched in Start, so one must be on the same object.
 */
using UnityEngine;
using System.Collections;

public class Rotator : MonoBehaviour {

	bool draging;
	public float rotationSpeed = 100.0f;
	Rigidbody rb;
	void Start ()
	{
	 rb = GetComponent<Rigidbody> ();
		
	}
	
	void OnMouseDrag()
	{
		float rotX = Input.GetAxis ("Mouse X") * rotationSpeed* Time.deltaTime;
		// Positive Mouse X gives torque along Vector3.down, so dragging right turns the object the
		// other way around Y.
		rb.AddTorque (Vector3.down * rotX);
	}
	// Update is called once per frame
	void Update () {
		
	}



	void FixedUpdate()
	{
	
		}

	/// <summary>
	/// Slerps from the current rotation to that rotation turned by angle around the local axis,
	/// then snaps to the exact end.
	/// </summary>
	IEnumerator Rotate(Vector3 axis, float angle, float duration = 1.0f)
	{

		Quaternion from = transform.rotation;
		Quaternion to = transform.rotation;
		to *= Quaternion.Euler (axis * angle);

		float elapsed = 0.0f;
		while (elapsed < duration) {
			transform.rotation = Quaternion.Slerp (from, to, elapsed / duration);
			elapsed += Time.deltaTime;
			yield return null;
		}
		transform.rotation = to;

	}
}
