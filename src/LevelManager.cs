/*
 * Sets up the targets of a level. Start marks checkpoint levels from the static levelNumber and
 * the daily event, and schedules TimeSt to flag the timer start five seconds later. Each frame,
 * Update finds the HR_PlayerHandler if it is missing, runs the three-second swap of the intro
 * label, and copies the player's near misses, speed, distance and score into the target fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public HR_PlayerHandler handler;
    public int targetcloseCalls;
    public float targetspeed;
    public float targetDistance;
    public float targetpoints;
    public LeaderboardManager leader;
    public Text targetLabel;
    public Text targetLabel2;
    public float timer = 3;
    public Text timeLeft;
    public static int levelNumber;
    public float ElsapsedTime;
    private float tempCalls;
    private bool TimeStart;
    public static float timeRemaining;
    public Renderer[] Check;
    public Texture FinishTexture;
    public Texture CPTexture;

    /// <summary>
    /// Static so other scripts can read it; General.MainMenu clears it when leaving for the menu.
    /// </summary>
    public static bool isCheckpointLevel;

    // Use this for initialization
    void Start()
    {
        handler = FindObjectOfType<HR_PlayerHandler>();
        targetLabel.enabled = false;
        // Levels 1, 5, 9 and 13, or any active daily event, use checkpoints; for example, level 5
        // sets the flag and level 6 clears it.
        if (levelNumber == 1 || levelNumber == 5 || levelNumber == 9 || levelNumber == 13 || LevelChallange.DailyEvent > 0)
        {
            isCheckpointLevel = true;
            print("Level Number = " + levelNumber);
        }
        else
        {
            isCheckpointLevel = false;
        }
        // TimeSt runs after 5 seconds of scaled time.
        Invoke("TimeSt", 5);
        print("lEVEL mANAGER Conected = " + levelNumber);
    }
    // Update is called once per frame
    void Update()
    {


        // The player may spawn after this Start, so the search repeats each frame until a handler
        // is found.
        if (!handler)
        {
            handler = FindObjectOfType<HR_PlayerHandler>();
        }


        // While the second label shows, timer counts down from 3; once it reaches zero the labels
        // swap, and timer stays at or below zero afterwards.
        if (targetLabel2.enabled)
        {
            if (timer >= 0)
            {
                timer -= Time.deltaTime;
            }
            if (timer <= 0)
            {
                targetLabel2.enabled = false;
                targetLabel.enabled = true;
            }
        }


        // Copied every frame so both labels show the same text, whichever one is visible.
        targetLabel2.text = targetLabel.text;

        // The targets follow the player handler once it has spawned.
        if (handler)
        {
            targetcloseCalls = handler.nearMisses;
            targetspeed = handler.speed;
            targetDistance = handler.distance;
            targetpoints = handler.score;
        }


    }

    private void FinishCheck()
    {
        foreach (Renderer FinishLines in Check)
        {
            // sharedMaterial changes the material used by every renderer that shares it, not a
            // per-object copy.
            FinishLines.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", FinishTexture);
        }
    }
    private void TimeSt()
    {
        TimeStart = true;
    }
}
