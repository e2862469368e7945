/*
 * On startup, restores normal time scale, stops the app from running in the background and loads
 * build scene 2 straight away, since Delay does not wait.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using DG.Tweening;

public class StartDelay : MonoBehaviour 
{
	void Start()
	{
		Time.timeScale = 1;
        Application.runInBackground = false;
        Delay ();
	}
	void Delay()
	{

		Application.LoadLevel (2);
	}
}
