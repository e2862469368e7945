/*
 * Deactivates every object in its deactivator list each time it is enabled.
 */
using UnityEngine;

public class ShieldTruck : MonoBehaviour {
	public GameObject[] deactivator;

	private void OnEnable () {
		foreach (var d in deactivator) {
			d.SetActive(false);
		}
	}
}
