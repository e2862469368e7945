/*
 * Anti-roll bar for one axle. Every physics step it measures how far each wheel's suspension is
 * extended and pushes the two sides in opposite directions, in proportion to the difference.
 */
using UnityEngine;

public class WheelAxle : MonoBehaviour
{
    public WheelCollider WheelL;
    public WheelCollider WheelR;
    public Rigidbody rb;
    private float AntiRoll = 5000.0f;

    private void FixedUpdate()
    {
        WheelHit LeftHit;
        WheelHit RightHit;

        // A wheel in the air keeps a travel of 1, fully extended.
        float travelL = 1.0f;
        float travelR = 1.0f;

        bool groundedL = WheelL.GetGroundHit(out LeftHit);
        if (groundedL)
            travelL = (-WheelL.transform.InverseTransformPoint(LeftHit.point).y - WheelL.radius) / WheelL.suspensionDistance; // it checks how far the wheel is away from the body

        bool groundedR = WheelR.GetGroundHit(out RightHit);
        if (groundedR)
            travelR = (-WheelR.transform.InverseTransformPoint(RightHit.point).y - WheelR.radius) / WheelR.suspensionDistance;

        // For example, travelL 0.3 and travelR 0.7 give -2000: the more compressed left side is
        // pushed up by 2000 along its up axis and the right side down. Force is applied only to
        // grounded wheels.
        var antiRollForce = (travelL - travelR) * AntiRoll; // The calculation

        if (groundedL)
            rb.AddForceAtPosition(WheelL.transform.up * -antiRollForce, WheelL.transform.position);
        if (groundedR)
            rb.AddForceAtPosition(WheelR.transform.up * antiRollForce, WheelR.transform.position);

    }

}
