/*
 * Nitro pickup that is kept a fixed distance ahead of the player and steps through lanes each time
 * it is placed. Three seconds after Start it finds the player through HR_GamePlayHandler and
 * places itself. From then on, if it falls 30 units behind the player, it is moved forward again.
 * On touching an object tagged Player it plays a collect effect and sound, re-places itself and
 * adds nitro according to its color.
 */
using UnityEngine;

public class NosCollect : MonoBehaviour
{
    public float addYPosition;
    public float AdZPosition;
    public GameObject particleActive;
    public Transform[] lanes;
    public GameObject player;
    bool playerFound = false;

    public string ColorNos;

    /// <summary>
    /// Static, so every pickup shares it and successive placements across all pickups take
    /// successive lanes.
    /// </summary>
    public static int laneIndex;
    void Start()
    {
        Invoke("findPlayer", 3);
    }

    private void findPlayer()
    {
        player = HR_GamePlayHandler.Instance.player.gameObject;
        if (player != null)
        {
            playerFound = true;
            positionedCollectable();
        }
    }
    void Update()
    {
        if (playerFound)
        {
            // The z axis is the direction of travel here.
            if (this.gameObject.transform.position.z < player.transform.position.z - 30)
            {
                reAlignCollectable();
                print("Realin Nos");
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            particleActive.SetActive(false);
            if (LevelChallange.instance.NosCollectSound)
            {
                LevelChallange.instance.NosCollectSound.Play();
            }

            // The effect is moved 0.6 above the pickup's spot before being re-enabled, so it plays
            // where the pickup was.
            particleActive.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.60f, this.gameObject.transform.position.z);
            particleActive.SetActive(true);
            // positionedCollectable sets the pickup active again at once, in its new lane.
            this.gameObject.SetActive(false);
            positionedCollectable();
            reAlignCollectable();
            // Below 100, White adds 75, Blue adds 25 and "Oring" sets 100. For example, 90 plus a
            // White pickup gives 165.
            if (ColorNos == "White" && CarController.ins.NOSValue < 100  ) 
            {
                CarController.ins.NOSValue += 75;
            }
            else if(ColorNos == "Blue"  && CarController.ins.NOSValue < 100)
            {
                CarController.ins.NOSValue += 25;
            }
            else if(ColorNos == "Oring" && CarController.ins.NOSValue < 100)
            {
                CarController.ins.NOSValue = 100;
            }
        }
    }

    public void positionedCollectable()
    {
        // Steps 1, 2, 3, 0, so lanes needs at least four entries; a laneIndex of 3 reads lanes[3].
        if(laneIndex < 3)
        {
            laneIndex++;
        }
        else
        {
            laneIndex = 0;
        }
        int ind = UnityEngine.Random.Range(0, 3);
        this.gameObject.transform.position = new Vector3(lanes[laneIndex].transform.position.x,lanes[laneIndex].transform.position.y + addYPosition , player.transform.position.z + AdZPosition);
        this.gameObject.SetActive(true);
    }

    public void reAlignCollectable()
    {
        // Keeps the current lane and height, and only moves z ahead of the player.
        this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, player.transform.position.z + AdZPosition);
    }
}
