/*
 * Turns horizontal swipes of the first touch into next or previous car calls on the MenuScript
 * attached to the same object. A swipe is measured from the Began position to the Ended position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SwipeDetector : MonoBehaviour {

	public float minSwipeDistY;
	public float minSwipeDistX;   
	private Vector2 startPos;

	void Update () {
		if (Input.touchCount > 0){

			Touch touch = Input.touches[0];
			switch (touch.phase){
			case TouchPhase.Began :
				startPos = touch.position;
				break;
			

			case TouchPhase.Ended :
				// This is the absolute vertical difference. Vertical and horizontal distances are
				// checked independently, so a diagonal swipe can pass both tests.
				float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;

				if (swipeDistVertical > minSwipeDistY){
					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
					if (swipeValue > 0)   //up swipe
					{

					}
					else if (swipeValue < 0)  //down swipe
					{

					}

				}

				//swipe left or right
				float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
			
				// For example, with minSwipeDistX 50, a touch from x 100 to x 30 gives a distance
				// of 70 and a negative sign, so the previous car is selected.
				if (swipeDistHorizontal > minSwipeDistX){
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					if (swipeValue > 0)   //swipe right
					{
                        gameObject.GetComponent<MenuScript>().NextCarButton();


                    }
                    else if (swipeValue < 0)//swipe left!
                    {

                        gameObject.GetComponent<MenuScript>().PreviousCarButton();

                    }
				}

				break;
			}
		}
	}
}
