/*
 * Animates the menu camera's field of view between 24 and 36 degrees. A coroutine steps targetFOV
 * by one toward the zoomed-in or zoomed-out end, and Update copies it to the Camera every frame.
 * ZoomInOut flips the direction and hides the garage objects while zoomed in.
 */
using System.Collections;
using UnityEngine;

public class MainMenuCameraControl : MonoBehaviour
{
    public float perspectiveZoomSpeed = 0.1f;
    public float orthoZoomSpeed = 0.1f;
    private float targetFOV;
    public GameObject Garageparent;
    private bool isZoom;
    // Use this for initialization
    private void Start()
    {
        targetFOV = 35;
        StartCoroutine(ChangeFov());
    }

    private void Update()
    {
        GetComponent<Camera>().fieldOfView = targetFOV;
    }

    public void ZoomInOut()
    {
        isZoom = !isZoom;
        if (isZoom)
        {
            Garageparent.SetActive(false);
        }
        else
        {
            Garageparent.SetActive(true);
        }
    }

    IEnumerator ChangeFov()
    {
        do
        {
            yield return new WaitForSeconds(.005f);
            if (isZoom)
            {
                // The checks are inclusive, so zooming in stops at 24 (25 - 1) and zooming out
                // stops at 36 (35 + 1).
                if (targetFOV >= 25)
                    targetFOV -= 1;
            }
            else
            {
                if (targetFOV <= 35)
                    targetFOV += 1;
            }
        } while (true);
    }
}
