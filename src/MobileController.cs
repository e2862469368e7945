/*
 * Singleton that shows the on-screen driving controls matching the static mode flags in
 * CarControllerSettings, cycles and saves the mode, reloads the scene for replay or car change,
 * and fades the nitro button. Awake registers _mobile, copies the platform flag into
 * CarController.isMobile and schedules selectControl 0.01 s later rather than at once.
 * pointerenter resets the nitro fade, and pointerup starts NosAlpha repeating until the faded
 * child is swapped for the other.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MobileController : MonoBehaviour {

	public static MobileController _mobile;

	public UIInput gas,brake,leftNavigation,rightNavigation,NosButton;
	public SteeringWheelControllerUI  steering;
	public Transform brakeStartPos,brakeLeftPos;

	public SettingDatabase setting;

	public Scrollbar slider;
	public Text sliderValues;

    void Awake()
	{
		_mobile = this;

		if(setting.isMobilePlatform)
		{
			CarController.isMobile = true;
		}
		else
		{
			CarController.isMobile = false;
		}

		Invoke("selectControl", 0.01f);
	}


	public void selectControl()
	{
		// If no flag is set, no control is changed.
		if (CarControllerSettings.isButtonsControl)
		{
            leftNavigation.gameObject.SetActive (true);
            rightNavigation.gameObject.SetActive (true);
            steering.gameObject.SetActive (false);

			// Buttons and steering modes keep the brake at brakeStartPos; only tilt mode moves it
			// to brakeLeftPos.
			brake.GetComponent <RectTransform>().localPosition = brakeStartPos.GetComponent <RectTransform>().localPosition;
        }
        else if (CarControllerSettings.isSteeringControl)
		{
			leftNavigation.gameObject.SetActive (false);
			rightNavigation.gameObject.SetActive (false);		
			steering.gameObject.SetActive (true);
			brake.GetComponent <RectTransform>().localPosition = brakeStartPos.GetComponent <RectTransform>().localPosition;
        }
        else if (CarControllerSettings.isTiltControl)
		{
            brake.GetComponent <RectTransform>().localPosition = brakeLeftPos.GetComponent <RectTransform>().localPosition;
            leftNavigation.gameObject.SetActive (false);
            rightNavigation.gameObject.SetActive (false);
			steering.gameObject.SetActive (false);
        }


	}


	public void replay()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}

	public void changeControl()
	{
		// Stored values cycle 0 to 2 to 1 to 0, where 0 is tilt, 1 buttons and 2 steering. For
		// example, stored 1 (buttons) becomes tilt and 0 is saved. A missing key reads as 0 and
		// becomes steering; any other value matches no case, so selectControl just re-applies the
		// current flags.
		switch (PlayerPrefs.GetInt("Control")) 
		{
			case 0:
			{
				CarControllerSettings.isButtonsControl  = false;
				CarControllerSettings.isSteeringControl = true;
				CarControllerSettings.isTiltControl = false;
				PlayerPrefs.SetInt ("Control", 2);
				break;
			}
			case 1:
			{
				CarControllerSettings.isButtonsControl  = false;
				CarControllerSettings.isSteeringControl = false;
				CarControllerSettings.isTiltControl = true;
				PlayerPrefs.SetInt ("Control", 0);
				break;
			}
			case 2:
			{
				CarControllerSettings.isButtonsControl  = true;
				CarControllerSettings.isSteeringControl = false;
				CarControllerSettings.isTiltControl = false;
				PlayerPrefs.SetInt ("Control", 1);
				break;
			}
		}
		selectControl ();
	}

	public void changeCar(int car)
	{
		// A UI value of 1 selects index 0; the active scene is then reloaded by name.
		MenuScript.selectedCar = car - 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}
    /// <summary>
    /// Current fade alpha of the nitro button, shared by pointerenter and NosAlpha.
    /// </summary>
    private float nosButtonAlpha = 1f;

    public void pointerenter()
    {
        // The fade is skipped on level 4 and when nitro cannot be used.
        if(CarController.ins.canUseNos && LevelChallange._level != 4)
        {

            this.NosButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            this.NosButton.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            // Any running fade is stopped and full alpha restored on child 0 and its two image
            // children, so every press starts fully opaque.
            CancelInvoke("NosAlpha");
            nosButtonAlpha = 1f;
            CancelInvoke("NosAlpha");

            this.NosButton.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            this.NosButton.gameObject.transform.GetChild(1).gameObject.SetActive(false);
            this.NosButton.gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, nosButtonAlpha);
            this.NosButton.gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, nosButtonAlpha);
            this.NosButton.gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, nosButtonAlpha);
            this.NosButton.gameObject.transform.GetChild(0).gameObject.SetActive(true);

        }


    }

    public void pointerup()
    {
        if (CarController.ins.canUseNos)
        {

            // Runs NosAlpha every 0.02 s; NosAlpha cancels itself when the fade ends.
            InvokeRepeating("NosAlpha", 0.02f, 0.02f);
        }
        
    }

    void NosAlpha()
    {
        // Starting from 1, alpha passes 0.25 after about 75 ticks (about 1.5 s), at which point
        // child 0 is hidden, child 1 is shown and the repeat stops.
        nosButtonAlpha -= 0.01f;
        if (nosButtonAlpha > 0.25f)
        {

            this.NosButton.gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, nosButtonAlpha);
            this.NosButton.gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, nosButtonAlpha);
            this.NosButton.gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, nosButtonAlpha);


        }
        else
        {

            this.NosButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            this.NosButton.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            CancelInvoke("NosAlpha");
        }
    }
}
