/*
 * Loading screen that picks the chosen level's or daily event's description from MenuScript's
 * data. It then restores normal time scale, waits half a second and starts loading the gameplay
 * scene asynchronously.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour
{
    public static bool first = true;

    public static int leveltoload = 0;
    public  float loadingTimer;

    public Text LevelDescription;
    private string[] Acts;

    string getLevelDescription(int index)
    {
        if (MenuScript.instance != null)
        {
            return MenuScript.instance._description.levelsDescription[index];
        }

        return "";
    }
    string getEventDescription(int index)
    {
        return MenuScript.instance.DailyEventDes.levelsDescription[index];
    }

    // Use this for initialization
    IEnumerator Start()
    {
        if (LevelChallange.DailyEvent == 0)
        {
            // Level numbers are one-based here, so _level 1 reads description index 0.
            LevelDescription.text = getLevelDescription(LevelChallange._level - 1);

        }
        else
        {
            LevelDescription.text = getEventDescription(LevelChallange.DailyEvent - 1);
        }

        // Restored before the wait because WaitForSeconds uses scaled time; at timeScale 0 the
        // coroutine would never resume.
        Time.timeScale = 1;

        yield return new WaitForSeconds(.5f);
        first = false;
        if (leveltoload >= 0) 
        {
            // A non-negative leveltoload maps to build index leveltoload + 4, so 0 loads scene 4;
            // a negative value loads the scene named Main.
            SceneManager.LoadSceneAsync(leveltoload + 3 + 1);
        } 
        else
        {
            SceneManager.LoadSceneAsync("Main");
        }
    }

}
