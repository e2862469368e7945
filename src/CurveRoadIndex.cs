/*
 * Sets the static curve-road flag when the player's trigger box collider enters.
 */
using UnityEngine;

public class CurveRoadIndex : MonoBehaviour
{
    public void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && col.GetComponent<BoxCollider>().isTrigger)
        {
            HR_RoadPooling.isChangeCurveRoad = true;
        }
    }
}
