/*
 * Camera rig that follows the car tagged Player from behind or from a hood point, and animates its
 * height and distance for tunnels, crashes, finishes and failures. Start schedules setPlayer 0.2 s
 * later, which copies the CarData camera tables into lists and applies slot 0. LateUpdate then
 * places the camera every frame from topDistance and topHeight, or at hoodCam in view 2. The
 * tunnel, collision, complete, fail and chased methods change those two values, most through
 * InvokeRepeating callbacks that cancel themselves. isChangeCamera blocks view switching while a
 * tunnel animation runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmoothFollow : MonoBehaviour
{
    /// <summary>
    /// LateUpdate reads this only when currentCamera is 2.
    /// </summary>
    public static Transform hoodCam;
    static public Transform target;
    private Transform targetBackup;
    public float topDistance = 9.5f;
    public float topHeight = 6f; // высота взгляда
    public float topWidth = -1.2f;

    public float FieldOfView = 65;

    public bool isChangeCamera;
    /// <summary>
    /// Views 0 and 1 follow the car using table slots 0 and 1; view 2 sits at hoodCam.
    /// </summary>
    int currentCamera;
    public static SmoothFollow instance;
    public bool isTunnelCam;
    List <float> camWidth, camHeight;
    public CarData _carCam;
    public static SmoothFollow ins;
    bool isCamAnimOnce;

    int respawnCount;
    bool isTruckCam;

    void Start()
    {
        ins = this;
        isChangeCamera = true;
        isTunnelCam = false;
        instance=this;
        currentCamera = 0;
        Invoke("setPlayer", 0.2f);

    }


    void setPlayer()
    {

        target = GameObject.FindGameObjectWithTag("Player").transform;
        targetBackup = target;
        camWidth = new List<float>();
        camHeight = new List<float>();
        // Both arrays are read up to the width array's length, so the height array must be at
        // least as long.
        for (int a = 0; a < _carCam.carCameraWidth.Length; a++)
        {
            camWidth.Add(_carCam.carCameraWidth[a]);
            camHeight.Add(_carCam.carCameraHeight[a]);
        }
        transform.eulerAngles = new Vector3(11, 0, 0);
        topDistance = camWidth[0];
        topHeight = camHeight[0];
    }

    public void CamraOn()
    {
        GetComponent<Camera>().enabled = true;
    }
    public void CamraOff()
    {
        GetComponent<Camera>().enabled = false;
    }
    void LateUpdate()
    {

        if (target)
        {
            if (currentCamera == 0 || currentCamera == 1)
            {

                // X follows the car and z sits topDistance behind it, but y is the absolute
                // topHeight rather than an offset from the car. Rotation stays at the 11 degree
                // pitch set in setPlayer.
                transform.position = new Vector3(target.transform.position.x, topHeight, target.position.z - topDistance);
            }
            else
               if (currentCamera == 2)
               {
                   transform.position = new Vector3(hoodCam.position.x, hoodCam.position.y, hoodCam.position.z);
               }
            GetComponent<Camera>().fieldOfView = FieldOfView;
        }
    }


    public void ChangeCamera()
    {
        // Views cannot be switched on levels 11 and 4 or before the game starts.
        if (isChangeCamera && CarController.GameStart && LevelChallange._level != 11 && LevelChallange._level != 4)
        {
            currentCamera++;
            if (currentCamera > 2)
            {
                currentCamera = 0;
            }
            // View 2 leaves the follow values as they were, so they are reloaded from slot 0 when
            // the cycle wraps.
            if(currentCamera <= 1)
            {
                topDistance = camWidth[currentCamera];
                topHeight = camHeight[currentCamera];
            }
        }
    }

    public void tunnelEnterCamera()
    {
        if (currentCamera < 2)
        {
            isTunnelCam = true;
            isChangeCamera = false;
            // Each call lowers the height by 0.8 times deltaTime while it is above 2.5;
            // tunnelExitCamera stops it.
            InvokeRepeating("cameraDampingNear", 0.2f, 0.0001f);
        }
    }

    public void tunnelExitCamera()
    {
        if (isTunnelCam)
        {
            if (IsInvoking("cameraDampingNear"))
            {
                CancelInvoke("cameraDampingNear");
                isCamAnimOnce = true;
            }

            // isCamAnimOnce is cleared when the far animation starts, so repeated exit calls while
            // it runs start nothing.
            if(!IsInvoking("cameraDampingFar") && isCamAnimOnce)
            {
                InvokeRepeating("cameraDampingFar", 0.2f, 0.0001f);
                isCamAnimOnce = false;
            }
           
        }
    }

    void cameraDampingNear()
    {
        if (topHeight > 2.5f)
        {
            topHeight -= 0.8f * Time.deltaTime;
        }
    }

    /// <summary>
    /// The height rises back to the current view's table value, and then both values are snapped,
    /// using slot 0 plus 2 for the truck camera. View switching is re-enabled and the repeat stops.
    /// </summary>
    void cameraDampingFar()
    {
        if (topHeight < camHeight[currentCamera])
        {
            topHeight += 0.8f * Time.deltaTime;
        }
        else
        {
            if (!isTruckCam)
            {
                topDistance = camWidth[currentCamera];
                topHeight = camHeight[currentCamera];
            }
            else
            {
                topDistance = camWidth[0] + 2;
                topHeight = camHeight[0] + 2;
            }

     
            isTunnelCam = false;
            isChangeCamera = true;
            isCamAnimOnce = true;
            CancelInvoke("cameraDampingFar");
        }
    }

    public void enableCollisionCamera()
    {
        // The first two crashes add 1 to the distance outside tunnels, show the respawn option
        // after 1 s and set the counter text to 2 and then 1; the third call ends the game.
        if (respawnCount < 2)
        {
            if (!isTunnelCam)
            {
                topDistance = topDistance + 1f;
                InvokeRepeating("cameraDampingNearCol", 0.00f, 0.00002f);
            }
            
            Invoke("respawnOption", 1);
            respawnCount++;



            General.Instance.CarshCarText.text = (3 - respawnCount).ToString();
        }
        else
        {
            General.gameOver = true;
            HR_GamePlayHandler.Instance.stopCar();
            HR_PlayerHandler.Instance.OnGameOver(1);// gameover with 1 delay 
        }
    }

    void respawnOption()
    {
        General.Instance.activeRespawnOption();
    }

    void cameraDampingNearCol()
    {

        CancelInvoke("cameraDampingNearCol");
    }

    void cameraDampingFarCol()
    {
        isChangeCamera = true;
        CancelInvoke("cameraDampingFarCol");
    }
    public void respawnCamera()
    {
        InvokeRepeating("cameraDampingFarCol", 0.05f, 0.00002f);
    }


    public void enableCompleteCamera()
    {
        topDistance = topDistance + 1f;
        // Clearing target stops LateUpdate from placing the camera, so only
        // cameraDampingNearComplete moves it.
        target = null;
        InvokeRepeating("cameraDampingNearComplete", 0.00f, 0.02f);
    }

    void cameraDampingNearComplete()
    {
        topDistance = topDistance - 0.0001f * Time.deltaTime;

        // Pushes the camera forward 3 units per second at topHeight; this repeat never cancels
        // itself.
        this.transform.position = new Vector3(transform.position.x, topHeight, transform.position.z + 3f * Time.deltaTime);
    }


    public void enableFailCamera()
    {
        Debug.Log("complete cam");
        topDistance = topDistance + 1f;
        InvokeRepeating("cameraDampingNearFail", 0.00f, 0.02f);
    }

    void cameraDampingNearFail()
    {
        // Rises 2.1 per second until 2 above the current view's table height; in view 2 the height
        // has no visible effect because LateUpdate uses hoodCam.
        if (topHeight < camHeight[currentCamera] + 2)
        {
            topHeight += 2.1f * Time.deltaTime;
        }
        else
        {
            CancelInvoke("cameraDampingNearFail");
        }
    }

    public void enableChasedCamera()
    {
        if (!isTunnelCam)
        {
            topDistance = topDistance + 5f;
            InvokeRepeating("cameraDampingNearChased", 0.00f, 0.02f);
        }
    }

    void cameraDampingNearChased()
    {
        CancelInvoke("cameraDampingNearChased");
    }


    public void setTruckCamera()
    {
        isTruckCam = true;
        // Fixed values that ignore CarData; after a tunnel, cameraDampingFar restores slot 0 plus
        // 2 instead.
        topDistance = 12f;
        topHeight = 7f;
    }

}
