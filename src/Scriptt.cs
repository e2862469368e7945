/*
 * Raises the static levelDone flag once General.levelComplete becomes true. Start clears the flag
 * for each new instance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Scriptt : MonoBehaviour
{
  
    public GameObject NextLevel;
    public GameObject Restart;
    public Sprite B_menu;
    public Sprite B_restart;
    bool once;


    public static bool levelDone;

    void Start()
    {
        once = true;
        levelDone = false;
    }

    void Update()
    {
        if (General.levelComplete && once)
        {
			levelDone = true;
        }
    }
   
}
