/*
 * Three seconds after Start, sets the character's local position to yPosition and 50 beyond the
 * player's z, then shows it.
 */
using UnityEngine;

public class CarChangingController : MonoBehaviour
{
	public GameObject character;
	public float yPosition;

	private void Start ()
	{
		Invoke ("enableCharacter", 3);
	}
	void enableCharacter(){
        GameObject player = HR_GamePlayHandler.Instance.player;
        character.transform.localPosition = new Vector3 (character.transform.localPosition.x, yPosition, player.transform.position.z + 50);
		character.SetActive (true);
	}
}
