/*
 * Handlers for menu buttons. Each scene loader records day or night in the static day flag before
 * loading its scene. selectcar stores the chosen index on MenuScript, and move and shake set the
 * static anim mode, which Start resets to 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class Environment : MonoBehaviour
{

    public static bool day;
    public static int anim;
    // Use this for initialization
    void Start()
    {
        anim = 1;
    }

    public void desertDay()
    {
        day = true;
        Application.LoadLevel("DesertDay");
    }

    public void desertNight()
    {
        day = false;
        Application.LoadLevel("DesertNight");
    }

    public void snowDay()
    {
        day = true;
        Application.LoadLevel("SnowDay");
    }

    public void snowNight()
    {
        day = false;
        Application.LoadLevel("SnowNight");
    }

    public void selectcar(int index)
    {
        MenuScript.selectedCar = index;
    }

    public void move()
    {
        anim = 1;
    }
    public void shake()
    {
        anim = 2;
    }
}
