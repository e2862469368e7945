/*
 * Each frame, reads the AutoRace preference. When it is 1, the control's input and button are
 * enabled and its image shows only while the game is not paused. Any other value, including a
 * missing key, which reads as 0, disables all three.
 */
using UnityEngine;

public class SecondaryBrake : MonoBehaviour {
	
	void Update () {
		if (PlayerPrefs.GetInt("AutoRace") == 1)
		{
			gameObject.GetComponent<UIInput>().enabled = true;
			gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
			if (!General.ISPaused)
			{
				gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
			}
			else
			{
				gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
			}
		}
		else
		{
			gameObject.GetComponent<UIInput>().enabled = false;
			gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
			gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
		}
	}
}
