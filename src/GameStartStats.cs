using UnityEngine;

public class GameStartStats : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when FIRSTTIME is absent. The result is not stored.
        PlayerPrefs.GetInt("FIRSTTIME");
    }

}
