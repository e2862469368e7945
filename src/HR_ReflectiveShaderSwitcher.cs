using UnityEngine;

/// <summary>
/// Runs once at Start, so later changes to the intensity or to the scene reflection are not
/// applied. Edits go to the shared material assets.
/// </summary>
public class HR_ReflectiveShaderSwitcher : MonoBehaviour {
	private Cubemap reflectiveCube;
	public float reflectionIntensity = 1f;

	public Material[] reflectiveMaterials;

	// Use this for initialization
	void Start () {
		// Getting default reflection cube map from Lighting Settings.
		reflectiveCube = RenderSettings.customReflection;
		for (int i = 0; i < reflectiveMaterials.Length; i++) {

			// Setting cubeMap and intensity color.
			reflectiveMaterials [i].SetTexture ("_Cube", reflectiveCube);
			reflectiveMaterials [i].SetColor ("_ReflectColor", Color.white * reflectionIntensity);

		}
	}
	

}
