using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen steering wheel: dragging turns it, input is its turn from -1 to 1, and it springs
/// back to the centre when let go.
/// </summary>
public class SteeringWheelControllerUI : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

	public float maximumSteeringAngle = 200f;
	// Degrees per second back to the centre.
	public float wheelReleasedSpeed = 350f;
	[HideInInspector]
	public float input;
	float wheelAngle, wheelPrevAngle;
	bool wheelBeingHeld;

	public void OnPointerDown (PointerEventData eventData) {
		wheelBeingHeld = true;
		wheelPrevAngle = pointerAngle (eventData);
	}

	public void OnDrag (PointerEventData eventData) {
		float angle = pointerAngle (eventData);
		wheelAngle = Mathf.Clamp (wheelAngle + Mathf.DeltaAngle (wheelPrevAngle, angle), -maximumSteeringAngle, maximumSteeringAngle);
		wheelPrevAngle = angle;
	}

	public void OnPointerUp (PointerEventData eventData) {
		wheelBeingHeld = false;
	}

	// Clockwise angle of the pointer around the wheel's centre, in degrees.
	float pointerAngle (PointerEventData eventData) {
		Vector2 offset = eventData.position - (Vector2)transform.position;
		return Mathf.Atan2 (offset.x, offset.y) * Mathf.Rad2Deg;
	}

	void Update () {
		if (!wheelBeingHeld)
			wheelAngle = Mathf.MoveTowards (wheelAngle, 0f, wheelReleasedSpeed * Time.deltaTime);
		transform.localEulerAngles = new Vector3 (0f, 0f, -wheelAngle);
		input = wheelAngle / maximumSteeringAngle;
	}

	void OnDisable () {
		wheelBeingHeld = false;
		wheelAngle = input = 0f;
	}
}
