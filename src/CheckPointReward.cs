/*
 * Awards a checkpoint when the player enters this trigger. On a highway run (highwayNumber above
 * 0) it shows 200 times the current checkpoint index and advances that index. Once the highway
 * distance is complete, it turns on the particles and ignores later entries. Otherwise it shows
 * LevelChallange's time bonus and calls its reward, and this path can fire again on every entry.
 * Start resets the static CP counter.
 */
using System.Collections;
using UnityEngine;

public class CheckPointReward : MonoBehaviour {
    public static int CP;
    public GameObject[] particles;
    bool isComplete;

	// Use this for initialization
	void Start () {
        isComplete = false;
        CP = 0;
	}

	public void OnTriggerEnter(Collider col){
        if (!isComplete)
        {
            if (col.gameObject.tag == "Player")
            {
                if (HR_GamePlayHandler.highwayNumber> 0)
                {
                    // The text uses the index before it is incremented: an index of 3 shows
                    // "+600".
                    General.Instance.checkpointReward.text = "+" + (200 * HR_GamePlayHandler.Instance.checkpointIndex);
                    General.Instance.checkpointReward.gameObject.GetComponent<Animator>().Play(0);
                    HR_GamePlayHandler.Instance.checkpointIndex++;
                    GetComponent<AudioSource>().enabled = true;
                    if (HR_GamePlayHandler.Instance.checkHighwayDistanceComplete())
                    {
                        enableParticles();
                    }
                }
                else
                {
                    Debug.Log("checkpoint achieved");
                    General.Instance.checkpointReward.text = "+" + LevelChallange.instance.checkpointTime + "s";
                    General.Instance.checkpointReward.gameObject.GetComponent<Animator>().Play(0);

                    GetComponent<AudioSource>().enabled = true;
                    LevelChallange.instance.checkpointIndex++;
                    LevelChallange.instance.checkPointReward();
                }
            }
        }
	}

    void enableParticles(){
        isComplete = true;
        foreach (GameObject item in particles)
        {
            item.SetActive(true);

        }
        StartCoroutine(checkForDisable());
    }

    /// <summary>
    /// Checks about once a frame, by starting itself again, until General.levelComplete is set,
    /// then hides the particles.
    /// </summary>
    IEnumerator checkForDisable(){
        if (General.levelComplete)
        {

            foreach (GameObject item in particles)
            {
                item.SetActive(false);

            }
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(0.0001f);
            StartCoroutine(checkForDisable());
        }
    }
}
