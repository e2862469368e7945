/*
 * Handles one pickup placed by CollectableControl. While isRealign is set, it asks the controller
 * to move the current pickup ahead once the player is 30 units past it. On player contact it turns
 * off its particle. On levels 1, 5 and 9 or during a daily event, it plays the alphabet sound,
 * advances to the next pickup and re-shows the particle 10 units ahead of the player. On level 11
 * it grants the shield and a speed boost, then hides itself.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
	public GameObject particleActive;
	public int level;
	public bool isRealign;
	public bool particleOnPlayer;
	GameObject player;
	public bool isMoveForward;
	public static int count;

	private void OnEnable ()
	{
		player = CollectableControl.instance.player;
		// count is static, so enabling any pickup resets it for all of them.
		count = 0;
	}


	private void Update ()
	{
		if(isRealign){
			if (gameObject.transform.position.z < player.transform.position.z - 30) {
				CollectableControl.instance.reAlignCollectable ();
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			particleActive.SetActive (false);
			if (LevelChallange._level == 1 || LevelChallange._level == 5 || LevelChallange._level == 9 || LevelChallange.DailyEvent>0) {
				if(LevelChallange.instance.alphabetSound){
				LevelChallange.instance.alphabetSound.Play ();
				}
				CollectableControl.instance.showNextCollectable ();
				activateParticles ();
                if(LevelChallange.DailyEvent>0)
                {
                    gameObject.SetActive(false);
                }
			} else if (LevelChallange._level == 11) {
				if(LevelChallange.instance.shieldSound){
					LevelChallange.instance.shieldSound.Play ();
				}
				activateParticles ();
				CollectableControl.isShield = true;
				gameObject.SetActive (false);
				HR_GamePlayHandler.Instance.player.GetComponent<CarController>().boostNormalSpeed();
			}
		}
	}
	void activateParticles(){
		if (particleActive) {
			particleActive.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y + 1, player.transform.position.z + 10);
			particleActive.SetActive (true);
		}
		if (particleOnPlayer) {
			player.GetComponent<CarStats> ().shieldParticle.SetActive (true);
		}
	}
}
