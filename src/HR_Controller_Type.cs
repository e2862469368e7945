/*
 * Lets the player pick one of three input modes and saves the choice to PlayerPrefs under
 * "AutoRace" (the mode) and "ControllerType". Each instance sits on a UI element and carries its
 * own mode: clicking applies that mode, and Start restores the saved one. Applying a mode writes
 * both keys and then highlights the matching image, by sprite swap in race scenes or by tint in
 * the menu scenes. In race scenes it also shows or hides the Gas button. After a click, Check runs
 * on every instance so the car controller, if present, reloads its input setting.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

using UnityEngine.UI;
public class HR_Controller_Type : MonoBehaviour {
    [SerializeField]
   public controllerType _controllerType;
    Button button;

    Color defCol;
    Button Gas;
    public enum controllerType
    {
        keypad,
        accelerometer,
        buttons
    }
    /// <summary>
    /// Index 0 is keypad, 1 is accelerometer and 2 is buttons, matching which entry each select
    /// method highlights, so three entries are needed.
    /// </summary>
    public Image[] controllerImgaes;
    /// <summary>
    /// Index 1 marks the selected mode and index 0 the others; only race scenes use these sprites.
    /// </summary>
    public Sprite[] yellowGreen;
   
	void Start () {

        button = GetComponent<Button>();
        // Gas exists only in race scenes, so it is looked up only when neither menu scene is
        // loaded. selectKeypad, selectAccelerometer and selectButtons touch Gas only under the same
        // test.
        if (!SceneManager.GetSceneByName("Main Menu").isLoaded)
        {
            if (!SceneManager.GetSceneByName("new main").isLoaded)
            {
                 Gas = GameObject.Find("Gas").GetComponent<Button>();
            }


        }

		// Only fills in a missing key with 0, so an existing saved value is kept.
		if(!PlayerPrefs.HasKey("ControllerType")){
			PlayerPrefs.SetInt("ControllerType",0);
		}

        // Maps the saved mode back to a select method: 1 is keypad, 2 is buttons, and any other
        // value, including a missing key read as 0, is accelerometer.
        switch (PlayerPrefs.GetInt("AutoRace"))
        {
            case (1):
                selectKeypad();
                break;
            case (2):
                selectButtons();
                break;
            default:
                selectAccelerometer();
                break;

        }
		Check();

	}
	
	public void OnClick(){
        General.Instance.playClickSound();
        if (_controllerType == controllerType.keypad)
        {
              selectKeypad();
            
        }

        if (_controllerType ==controllerType.accelerometer)
        {

            selectAccelerometer();
            

        }

        if (_controllerType == controllerType.buttons)
        {
            selectButtons();

        }

        // Each instance's Check reaches the same car, so GetControllerType runs once per instance
        // found.
        foreach (HR_Controller_Type controllerButton in FindObjectsOfType<HR_Controller_Type>())
        {
            controllerButton.Check();
        }

    }


    void selectKeypad()
    {
        PlayerPrefs.SetInt("ControllerType", 1);
        PlayerPrefs.SetInt("AutoRace", 1);


        if (!SceneManager.GetSceneByName("Main Menu").isLoaded && !SceneManager.GetSceneByName("new main").isLoaded)
        {
                // Keypad mode hides the Gas button by making it fully transparent and
                // non-interactable, and sets its UIInput.pressing to true.
                Gas.interactable = false;
                Gas.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                Gas.GetComponent<UIInput>().pressing = true;
                controllerImgaes[0].sprite = yellowGreen[1];
                controllerImgaes[1].sprite = yellowGreen[0];
                controllerImgaes[2].sprite = yellowGreen[0];


        }
        else
        {
            controllerImgaes[0].color = new Color(1, 1, 0, 1);

            // Menu scenes tint instead: yellow marks the choice and the others go translucent
            // grey.
            controllerImgaes[1].color = new Color(0.3f, 0.3f, 0.3f, 0.8f);

            controllerImgaes[2].color = new Color(0.3f, 0.3f, 0.3f, 0.8f);

        }

    }

    void selectAccelerometer()
    {
        PlayerPrefs.SetInt("ControllerType", 1);
        PlayerPrefs.SetInt("AutoRace", 0);


        if (!SceneManager.GetSceneByName("Main Menu").isLoaded && !SceneManager.GetSceneByName("new main").isLoaded)
        {
                // The other two modes undo the keypad changes to Gas, making it interactive and
                // opaque again.
                Gas.interactable = true;
                Gas.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                Gas.GetComponent<UIInput>().pressing = false;
                controllerImgaes[0].sprite = yellowGreen[0];
                controllerImgaes[1].sprite = yellowGreen[1];
                controllerImgaes[2].sprite = yellowGreen[0];
        }
        else
        {
            controllerImgaes[1].color = new Color(1, 1, 0, 1);

            controllerImgaes[0].color = new Color(0.3f, 0.3f, 0.3f, 0.8f);

            controllerImgaes[2].color = new Color(0.3f, 0.3f, 0.3f, 0.8f);
        }
    }

    void selectButtons() {
        PlayerPrefs.SetInt("ControllerType", 0);
        PlayerPrefs.SetInt("AutoRace", 2);
        if (!SceneManager.GetSceneByName("Main Menu").isLoaded && !SceneManager.GetSceneByName("new main").isLoaded)
        {
                Gas.interactable = true;
                Gas.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                Gas.GetComponent<UIInput>().pressing = false;
                controllerImgaes[0].sprite = yellowGreen[0];
                controllerImgaes[1].sprite = yellowGreen[0];
                controllerImgaes[2].sprite = yellowGreen[1];
        }
        else
        {
            controllerImgaes[2].color = new Color(1, 1, 0, 1);

            controllerImgaes[0].color = new Color(0.3f, 0.3f, 0.3f, 0.8f);

            controllerImgaes[1].color = new Color(0.3f, 0.3f, 0.3f, 0.8f);
        }

    }
    void Check(){
		if(PlayerPrefs.GetInt("ControllerType") == 0){
		}
        
		if(PlayerPrefs.GetInt("ControllerType") == 1){ 
		}

		// Only the first RCC_CarControllerV3 found is updated, and menus without a car skip this
		// step.
		if(FindObjectOfType<RCC_CarControllerV3>()){
			FindObjectOfType<RCC_CarControllerV3>().GetControllerType();
		}

	}



}
