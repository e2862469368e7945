using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-car parts and data, in the menu and in a race; shows the number plate bought in the garage.
/// </summary>
public class CarStats : MonoBehaviour {

	/// <summary>
	/// The player's car in a race.
	/// </summary>
	public static CarStats Instance;
	public CarData data;
	public GameObject shieldTruck;
	public GameObject shieldParticle;
	public GameObject[] deactiveMesh;
	// Where the hood view's camera sits.
	public Transform hoodCam;
	public Text BackNo;
	public Text text_;

	void Awake () {
		Instance = this;
	}

	void Start () {
		if (PlayerPrefs.GetInt ("Noplate" + data.carPlayerPrefIndex) == 1) {
			BackNo.text = text_.text = PlayerPrefs.GetString ("ChangeNo" + data.carPlayerPrefIndex);
		}
	}
}
