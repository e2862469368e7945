using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Camera that turns half a circle around the vertical axis each time Space is pressed.
/// </summary>
public class OrbitCam : MonoBehaviour {

	public GameObject pos1;
	public GameObject pos2;
	public float speed;
	public Transform target;

	public static OrbitCam ins;
	bool turning;

	// Use this for initialization
	void Start () {
		// Static handle to the latest instance; it stays unset until Start has run.
		ins = this;

	}
	
	// Update is called once per frame
	void Update () {
	
			if(Input.GetKeyDown(KeyCode.Space) && !turning)
		{
						// A press during a turn is ignored, so each turn ends on a half-turn step.
						StartCoroutine (Rotate (Vector3.up, 180, 1));
		}
	}



	IEnumerator Rotate(Vector3 axis, float angle, float duration = 1.0f)
	{
		
		turning = true;
		Quaternion from = transform.rotation;
		Quaternion to = transform.rotation;
		to *= Quaternion.Euler (axis * angle);
		
		float elapsed = 0.0f;
		while (elapsed < duration) {
			transform.rotation = Quaternion.Slerp (from, to, elapsed / duration);
			elapsed += Time.deltaTime;
			yield return null;
		}
		// Snaps to the exact end rotation because the last lerp step stops short of 1.
		transform.rotation = to;
		turning = false;
	}

	public void OnChangeValue()
	{
	}

	public void OnChange()
	{
	}
}
