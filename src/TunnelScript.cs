/*
 * Turns off a checkpoint after it is first hit.
 */
using UnityEngine;

public class TunnelScript : MonoBehaviour {

	

	public void OnTriggerEnter(Collider col)
	{
		if (col.tag == "CheckPoint") 
		{
			// Disabling the collider stops the trigger from firing again, and the checkpoint's
			// first child is hidden, so the checkpoint must have one.
			col.GetComponent<BoxCollider>().enabled = false;
			col.transform.GetChild(0).gameObject.SetActive(false); 
		}
	}
}
