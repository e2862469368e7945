/*
 * Sets up the scene once, at Start, for day or night, depending on
 * HR_GamePlayHandler.Instance.dayOrNight. Each branch sets the matching skybox if one is assigned
 * and activates one environment root while deactivating the other. It also copies colours, and
 * optionally textures, from a day or night material into each listed target material, and swaps
 * which object list is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class NightModeSetting : MonoBehaviour
{
	/// <summary>
	/// Each entry names a target material (renderer) and two source materials (day, night) to copy
	/// from.
	/// </summary>
	[Serializable]
	public struct data
	{
		public Material renderer;
		public Material day;
		public Material night;
		public bool isTint; 
		public bool changeTexture;
	}
	public GameObject dayEnvironment;
	public GameObject nightEnvironment; 
	public Material skyDay;
    public Material skyNight;
	public Color dayColor;
	public Color nightColor;
	public Light sceneLight;
	public GameObject[] nightObjects;
	public GameObject[] dayObjects;
	public bool isFog; 
	public data[] _data;

	void Start ()
	{
		if (HR_GamePlayHandler.Instance.dayOrNight == HR_GamePlayHandler.DayOrNight.Night) {
		
			if (skyNight) {
				   RenderSettings.skybox = skyNight;
			}
			nightEnvironment.SetActive (true);
			dayEnvironment.SetActive (false);
			for (int i = 0; i < _data.Length; i++) {

				// Tinted materials receive only their _TintColor property, while the others
				// receive the main color.
				if (!_data [i].isTint)
					_data [i].renderer.color = _data [i].night.color;
				else
					_data [i].renderer.SetColor ("_TintColor", _data [i].night.GetColor ("_TintColor")); 

				if (_data [i].changeTexture)
					_data [i].renderer.mainTexture = _data [i].night.mainTexture;
			}
			// At night the scene light is switched off and its colour is left as it was.
			sceneLight.gameObject.SetActive (false);
			foreach (GameObject g in nightObjects)
				g.SetActive (true);
			foreach (GameObject g in dayObjects)
				g.SetActive (false);
		} else {

			if (skyDay) {
				RenderSettings.skybox = skyDay;
			}
			// Fog density is written only in the day branch.
			if (isFog)
				RenderSettings.fogDensity = 0.01f;

			dayEnvironment.SetActive (true);
			nightEnvironment.SetActive (false);
			for (int i = 0; i < _data.Length; i++) {

				if (!_data [i].isTint)
					_data [i].renderer.color = _data [i].day.color;
				else
					_data [i].renderer.SetColor ("_TintColor", _data [i].day.GetColor ("_TintColor")); 

				if (_data [i].changeTexture)
					_data [i].renderer.mainTexture = _data [i].day.mainTexture;
			}
			sceneLight.color = dayColor;
			sceneLight.gameObject.SetActive (true);
			foreach (GameObject g in nightObjects)
				g.SetActive (false);
			foreach (GameObject g in dayObjects)
				g.SetActive (true);
		}
	}
}
