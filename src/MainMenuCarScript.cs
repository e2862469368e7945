/*
 * Spins the menu car 0.25 degrees about Y every frame, so its speed depends on frame rate.
 */
using UnityEngine;

public class MainMenuCarScript : MonoBehaviour
{
    private void Update()
    {
        transform.Rotate(0, 0.25f, 0);
    }
}
