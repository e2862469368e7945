/*
 * Shares a screenshot through an Android send intent when sharing is allowed, and otherwise shows
 * a warning briefly. ButtonShare is the entry point. ShareScreenshot captures the screen, writes a
 * PNG, launches the share chooser and then grants a reward. The isProcessing flag blocks a second
 * capture while one is running.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic; 

public class ShareButtonScript : MonoBehaviour
{
	bool isProcessing;
	public string message = "";

	public GameObject sharebutton;


    public GameObject shareWarning;

	public void ButtonShare()
	{
		// When sharing is not allowed, the warning hides after 1.5 seconds of real time, so a
		// paused timeScale does not keep it on screen.
		if (MenuScript.isShare)
		{
			if (!isProcessing)
				StartCoroutine(ShareScreenshot());
		}
		else
		{
			shareWarning.SetActive(true);
            StartCoroutine(closeShareWarning());
		}
	}
    IEnumerator closeShareWarning()
    {
        yield return new WaitForSecondsRealtime(1.5f);
        shareWarning.SetActive(false);
    }

	public IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		// Waiting for the end of the frame lets ReadPixels read the fully rendered frame.
		yield return new WaitForEndOfFrame();
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);
		// Files go to persistentDataPath, named with the local time down to seconds, so captures
		// made in the same second share a name.
		string destination = Path.Combine(Application.persistentDataPath,
			System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);

		// In the editor only the file is written; no intent is sent and no reward is given.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
		

			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message ?? "");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");

			// This second setType replaces text/plain, so the intent goes out as image/png.
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);

            // The reward is granted once startActivity returns, whether or not the user completes
            // the share. Scene index 0 unlocks CAR5 and ENV5; any other scene adds TEMPSCORE to
            // Currency and hides the button.
            if (Application.loadedLevel != 0)
            {
                PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + PlayerPrefs.GetInt("TEMPSCORE"));
                sharebutton.SetActive(false);
                PlayerPrefs.SetInt("SHARE", 1);
            }
            else
            {
                PlayerPrefs.SetInt("CAR5", 1);
                PlayerPrefs.SetInt("ENV5", 1);
            }
		}

		isProcessing = false;
	}
}
