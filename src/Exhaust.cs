using UnityEngine;




[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Misc/Exhaust")]

public class Exhaust : MonoBehaviour {

	CarController carController;

	public ParticleSystem flame;
	ParticleSystem.EmissionModule subEmission;
	public GameObject light;
	/// <summary>
	/// Static, so one value is shared by every exhaust, and each Start resets it to false.
	/// </summary>
	public static bool CompleteNosoff;
	void Start () {
		CompleteNosoff = false;
		carController = GetComponentInParent<CarController>();


		if (flame)
			subEmission = flame.emission;
    }

    void Update()
	{

		if (flame && CarController.canControl)
		{
		
			// Flame and light show only while boost input is above 0.1, the nitro bar is above 5%
			// and nitro is usable.
			if ( carController.NOSButton.input > 0.1f && carController.NosImage.fillAmount > 0.05f && carController.canUseNos && !CompleteNosoff )
			{
				subEmission.enabled = true;
				light.SetActive(true);
			}
			else
			{
				subEmission.enabled = false;		
				light.SetActive(false);
			}


		}


		// These checks run even while controls are locked, so they can still turn the flame off
		// then; without a flame there is nothing to turn off.
		if(flame && CompleteNosoff)
        {
			subEmission.enabled = false;
			subEmission.enabled = false;
			light.SetActive(false);

		}

		if(flame && !carController.canUseNos )
		{
			subEmission.enabled = false;
			subEmission.enabled = false;
			light.SetActive(false);

		}

	}
}
