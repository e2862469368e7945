// Stand-ins for outside code the scripts name. The DOTween animation plug-in: an animation is
// rendering, so playing it does nothing. MotionBlur, the camera image effect: a plain
// component. The car-controller plug-in's classes the scripts name, as a small working replacement.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public void DOPlay() { }
		public void DORestart(bool fromHere = false) { }
	}
}

public class MotionBlur : MonoBehaviour { }

public class RCC_Settings : ScriptableObject
{
	public enum ControllerType { Keyboard, Mobile, XBox360One, Custom }
	public ControllerType controllerType;
	static RCC_Settings instance;
	public static RCC_Settings Instance { get { if (instance == null) instance = CreateInstance<RCC_Settings>(); return instance; } }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool autoRace;
	/// <summary>Takes the saved control type: 1 drives with the gas held, 0 with the buttons.</summary>
	public void GetControllerType() { autoRace = PlayerPrefs.GetInt("ControllerType") == 1; }
}

public class RCC_CreateAudioSource
{
	/// <summary>A child object with an AudioSource set from the arguments, played when asked and destroyed after its clip when asked.</summary>
	public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
	{
		GameObject child = new GameObject(audioName);
		child.transform.SetParent(go.transform, false);
		AudioSource source = child.AddComponent<AudioSource>();
		source.minDistance = minDistance;
		source.maxDistance = maxDistance;
		source.volume = volume;
		source.clip = audioClip;
		source.loop = loop;
		if (playNow) source.Play();
		if (destroyAfterFinished) Object.Destroy(child, audioClip.length);
		return source;
	}
}
