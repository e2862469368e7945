/*
 * Sets the static control-mode flags that MobileController reads, and styles a pair of UI buttons
 * to show the chosen mode. Awake picks a mode, makes one button opaque with a black label and the
 * other transparent with a white label, and then asks MobileController._mobile, if it exists, to
 * show the matching on-screen controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarControllerSettings : MonoBehaviour
{
	public static bool isButtonsControl;
	public static bool isSteeringControl;
	public static bool isTiltControl;
	public GameObject[] controlBtns;// 0 - unselect btn , 1- select btn

	void Awake()
	{
		// The switch value is the constant 1, so case 1 runs and buttons control is chosen, with
		// controlBtns[1] shown as selected.
		switch (1)
		{
			
			case 1:
			{
				setControl(true, false, false);
				controlBtns[0].GetComponent <Image>().color = new Color (1,1,1,0f); 
				controlBtns[0].transform.GetChild(0).GetComponent <Text>().color = Color.white;
				
				controlBtns[1].GetComponent <Image>().color = new Color (1,1,1,1); 
				controlBtns[1].transform.GetChild(0).GetComponent <Text>().color = Color.black;
				break;
			}
			case 2:
			{
				setControl(false, true, false);
				break;
			}
			case 0:
			{
				setControl(false, false, true);
				controlBtns[0].GetComponent <Image>().color = new Color (1,1,1,1); 
				controlBtns[0].transform.GetChild(0).GetComponent <Text>().color = Color.black;
				
				controlBtns[1].GetComponent <Image>().color = new Color (1,1,1,0f); 
				controlBtns[1].transform.GetChild(0).GetComponent <Text>().color = Color.white;
				break;
			}
		}
		setButtonColors();
	}

	/// <summary>
	/// selectControl checks the flags in the order buttons, steering, tilt, so if more than one
	/// were true the first would win.
	/// </summary>
	void setControl(bool btn, bool steering, bool tilt)
	{
		isButtonsControl = btn;
		isSteeringControl = steering;
		isTiltControl = tilt;
	}

	void setButtonColors()
	{
		// MobileController also schedules selectControl from its own Awake, so this call has an
		// effect only when _mobile is already set.
		if (MobileController._mobile)
		{
			MobileController._mobile.selectControl();
		}
	}


	public void selectButton()
	{

	}

	public void selectTilt()
	{
	  
	}

	public void selectSteering()
	{
		
	}
}
