using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the road piece the player has left behind to the front, so the highway goes on with the
/// checkpoints, tunnels and curve markers on its pieces.
/// </summary>
public class HR_RoadPooling : MonoBehaviour {

	/// <summary>
	/// Set by CurveRoadIndex: the next piece brought to the front is the curve piece.
	/// </summary>
	public static bool isChangeCurveRoad;
	public List<GameObject> roads;
	public GameObject curveRoad;
	public float roadLength = 100f;

	void Start () {
		isChangeCurveRoad = false;
	}

	void Update () {
		Transform player = HR_GamePlayHandler.Instance.player.transform;
		GameObject behind = roads [0];
		if (player.position.z < behind.transform.position.z + roadLength * 1.5f)
			return;
		roads.RemoveAt (0);
		GameObject front = behind;
		if (isChangeCurveRoad && curveRoad) {
			front = curveRoad;
			curveRoad = behind;
			behind.SetActive (false);
			front.SetActive (true);
			isChangeCurveRoad = false;
		}
		front.transform.position = roads [roads.Count - 1].transform.position + Vector3.forward * roadLength;
		roads.Add (front);
	}
}
