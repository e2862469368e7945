/*
 * Touch button that turns press and release into an input value from 0 to 1, which rises at
 * sensitivity per second while held and falls at gravity per second once released. An object named
 * Nos accepts presses only while CarController.ins.canUseNos is true and the level is not 4, and
 * it is zeroed every frame while canUseNos is false. Pressed buttons scale to 1 and released ones
 * to 1.15.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class UIInput : MonoBehaviour , IPointerDownHandler, IPointerUpHandler {

	
	public float gravity = 1f;
	public float sensitivity = 1f;
    public bool pressing;
	[HideInInspector]
	public float input;

   public  static UIInput instance;
    void start()
    {
        instance = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (this.gameObject.name == "Nos")
        {
            if (CarController.ins.canUseNos && LevelChallange._level != 4)
            {
                pressing = true;
                this.gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            pressing = true;
            this.gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
   
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        this.gameObject.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
        pressing = false;
    }

    void Update () {
		if(pressing)
			input += Time.deltaTime*sensitivity;
		else
			input -= Time.deltaTime*gravity;

		// With sensitivity 1, input reaches 1 after one second of holding; the clamps keep it
		// within 0 to 1.
		if(input<0)
			input = 0;
		if(input>1)
			input = 1;

        if (gameObject.name == "Nos")
        {
                if (!CarController.ins.canUseNos)
                {
                    input = 0;
                    pressing = false;
                }
        }
    }

	void OnDisable()
	{
		// Resetting here means a hidden control has no leftover input when it is shown again.
		input = 0;
		pressing = false;
	}
    

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
          
            pressing = true;
        }
        else
        {
         
            pressing = false;
        }
    }

   
	
}
