// Stand-in for the engine's rendering and audio types: they keep the values set on them and draw or
// sound nothing (there is no renderer and no sound device here).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener { public static float volume = 1f; }

	public class Camera : Behaviour { public float fieldOfView = 60f; }
	public class Light : Behaviour { public Color color = Color.white; }
	public class LensFlare : Behaviour { public float brightness = 1f; }
	public class Animator : Behaviour { public void Play(int stateNameHash) { } }

	public class ParticleSystem : Component
	{
		internal bool emissionEnabled = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>
		/// Returns the shared material itself, unlike Unity, where reading material makes a copy
		/// owned by this renderer and returns that copy.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class TrailRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public Color GetColor(string name) { return properties.TryGetValue(name, out object v) ? (Color)v : default(Color); }
	}

	public class Sprite : Object { }
	public class Texture : Object { public int width, height; }
	public class Cubemap : Texture { }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	/// <summary>No renderer draws the screen, so what it reads is blank.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>
		/// Returns an empty array, unlike Unity, which encodes the texture's pixels as PNG bytes.
		/// ReadPixels above copies nothing either.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}
}
