/*
 * Each frame, shows the engine, suspension and brake upgrade levels of the car selected by
 * MenuScript.carcounter. It does this by toggling a Text marker and an Image marker for levels 2
 * to 5 of each upgrade. The three switches follow the same pattern and differ only in the
 * preference key and the widget set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradesDisplay : MonoBehaviour 
{
	/// <summary>
	/// For each level, the Text and Image markers are switched in opposite ways, so exactly one of
	/// the pair is visible.
	/// </summary>
	public Text engineLV2PL;
	public Text engineLV3PL;
	public Text engineLV4PL;
	public Text engineLV5PL;
	/// <summary>
	/// The Image markers are the ones turned on for levels the car has reached.
	/// </summary>
	public Image engineLV2SP;
	public Image engineLV3SP;
	public Image engineLV4SP;
	public Image engineLV5SP;
	public Text suspensionLV2PL;
	public Text suspensionLV3PL;
	public Text suspensionLV4PL;
	public Text suspensionLV5PL;
	public Image suspensionLV2SP;
	public Image suspensionLV3SP;
	public Image suspensionLV4SP;
	public Image suspensionLV5SP;
	public Text brakesLV2PL;
	public Text brakesLV3PL;
	public Text brakesLV4PL;
	public Text brakesLV5PL;
	public Image brakesLV2SP;
	public Image brakesLV3SP;
	public Image brakesLV4SP;
	public Image brakesLV5SP;
		
	
	void Start () 
	{

	}
	
	/// <summary>
	/// This runs every frame, so the display picks up a purchase or a car change without being
	/// told.
	/// </summary>
	void Update () 
	{
		// Each level switches on the markers up to it and resets those above it.
		switch (PlayerPrefs.GetInt ("CAR" + MenuScript.carcounter + "SPEEDLEVEL")) 
		{
		// At level 1, every level from 2 to 5 shows its Text marker and no Image markers appear.
		case 1:
			engineLV5PL.enabled = true;
			engineLV5SP.enabled=false;
			engineLV4PL.enabled = true;
			engineLV4SP.enabled=false;
			engineLV3PL.enabled = true;
			engineLV3SP.enabled=false;
			engineLV2PL.enabled = true;
			engineLV2SP.enabled=false;
			break;
		// Only level 2 switches to its Image marker, while levels 3 to 5 keep their Text markers.
		case 2:
			engineLV5PL.enabled = true;
			engineLV5SP.enabled=false;
			engineLV4PL.enabled = true;
			engineLV4SP.enabled=false;
			engineLV3PL.enabled = true;
			engineLV3SP.enabled=false;
			engineLV2PL.enabled = false;
			engineLV2SP.enabled=true;
			break;
		// Levels 2 and 3 show Image markers, and levels 4 and 5 show Text markers.
		case 3:
			engineLV5PL.enabled = true;
			engineLV5SP.enabled=false;
			engineLV4PL.enabled = true;
			engineLV4SP.enabled=false;
			engineLV3PL.enabled = false;
			engineLV3SP.enabled=true;
			engineLV2PL.enabled = false;
			engineLV2SP.enabled=true;
			break;
		case 4:
			engineLV5PL.enabled = true;
			engineLV5SP.enabled=false;
			engineLV4PL.enabled = false;
			engineLV4SP.enabled=true;
			engineLV3PL.enabled = false;
			engineLV3SP.enabled=true;
			engineLV2PL.enabled = false;
			engineLV2SP.enabled=true;
			break;
		// At level 5, all four levels show Image markers.
		case 5:
			engineLV5PL.enabled = false;
			engineLV5SP.enabled=true;
			engineLV4PL.enabled = false;
			engineLV4SP.enabled=true;
			engineLV3PL.enabled = false;
			engineLV3SP.enabled=true;
			engineLV2PL.enabled = false;
			engineLV2SP.enabled=true;
			break;
		}
		// The key is built from the car index; for example, car 2 reads CAR2HANDLINGLEVEL. A value
		// outside 1 to 5, such as 0 for a missing key, matches no case and leaves the markers as
		// they were.
		switch (PlayerPrefs.GetInt ("CAR" + MenuScript.carcounter + "HANDLINGLEVEL")) 
		{
		case 1:
			
			suspensionLV5PL.enabled = true;
			suspensionLV5SP.enabled=false;
			suspensionLV4PL.enabled = true;
			suspensionLV4SP.enabled=false;
			suspensionLV3PL.enabled = true;
			suspensionLV3SP.enabled=false;
			suspensionLV2PL.enabled = true;
			suspensionLV2SP.enabled=false;
			break;
		case 2:
			suspensionLV5PL.enabled = true;
			suspensionLV5SP.enabled=false;
			suspensionLV4PL.enabled = true;
			suspensionLV4SP.enabled=false;
			suspensionLV3PL.enabled = true;
			suspensionLV3SP.enabled=false;
			suspensionLV2PL.enabled = false;
			suspensionLV2SP.enabled=true;
			break;
		case 3:
			suspensionLV5PL.enabled = true;
			suspensionLV5SP.enabled=false;
			suspensionLV4PL.enabled = true;
			suspensionLV4SP.enabled=false;
			suspensionLV3PL.enabled = false;
			suspensionLV3SP.enabled=true;
			suspensionLV2PL.enabled = false;
			suspensionLV2SP.enabled=true;
			break;
		case 4:
			suspensionLV5PL.enabled = true;
			suspensionLV5SP.enabled=false;
			suspensionLV4PL.enabled = false;
			suspensionLV4SP.enabled=true;
			suspensionLV3PL.enabled = false;
			suspensionLV3SP.enabled=true;
			suspensionLV2PL.enabled = false;
			suspensionLV2SP.enabled=true;
			break;
		case 5:
			
			suspensionLV5PL.enabled = false;
			suspensionLV5SP.enabled=true;
			suspensionLV4PL.enabled = false;
			suspensionLV4SP.enabled=true;
			suspensionLV3PL.enabled = false;
			suspensionLV3SP.enabled=true;
			suspensionLV2PL.enabled = false;
			suspensionLV2SP.enabled=true;
			break;
		}
		// Brakes use the same mapping, read from the BRAKELEVEL key.
		switch (PlayerPrefs.GetInt ("CAR" + MenuScript.carcounter + "BRAKELEVEL")) 
		{
		case 1:
			brakesLV5PL.enabled = true;
			brakesLV5SP.enabled=false;
			brakesLV4PL.enabled = true;
			brakesLV4SP.enabled=false;
			brakesLV3PL.enabled = true;
			brakesLV3SP.enabled=false;
			brakesLV2PL.enabled = true;
			brakesLV2SP.enabled=false;
			break;
		case 2:
			brakesLV5PL.enabled = true;
			brakesLV5SP.enabled=false;
			brakesLV4PL.enabled = true;
			brakesLV4SP.enabled=false;
			brakesLV3PL.enabled = true;
			brakesLV3SP.enabled=false;
			brakesLV2PL.enabled = false;
			brakesLV2SP.enabled=true;
			break;
		case 3:
			brakesLV5PL.enabled = true;
			brakesLV5SP.enabled=false;
			brakesLV4PL.enabled = true;
			brakesLV4SP.enabled=false;
			brakesLV3PL.enabled = false;
			brakesLV3SP.enabled=true;
			brakesLV2PL.enabled = false;
			brakesLV2SP.enabled=true;
			break;
		case 4:
			brakesLV5PL.enabled = true;
			brakesLV5SP.enabled=false;
			brakesLV4PL.enabled = false;
			brakesLV4SP.enabled=true;
			brakesLV3PL.enabled = false;
			brakesLV3SP.enabled=true;
			brakesLV2PL.enabled = false;
			brakesLV2SP.enabled=true;
			break;
		case 5:
			brakesLV5PL.enabled = false;
			brakesLV5SP.enabled=true;
			brakesLV4PL.enabled = false;
			brakesLV4SP.enabled=true;
			brakesLV3PL.enabled = false;
			brakesLV3SP.enabled=true;
			brakesLV2PL.enabled = false;
			brakesLV2SP.enabled=true;
			break;
		}
	}
}
