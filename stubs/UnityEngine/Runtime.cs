// Stand-in for the engine's runtime services: time, input the host sets, logging, the application,
// saved preferences, scenes, the Social API (a sign-in service: it prints and keeps what is reported),
// the inspector attributes and the Android bridge (a device: it prints the calls made on it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameDeltaTime;
		internal static bool inFixedStep;
		/// <summary>
		/// time, unscaledDeltaTime and realtimeSinceStartup are writable fields here, unlike Unity,
		/// where they are read-only properties that the engine advances.
		/// </summary>
		public static float time, unscaledDeltaTime, realtimeSinceStartup, timeScale = 1f, fixedDeltaTime = 0.02f;
		/// <summary>Scaled by timeScale; inside FixedUpdate it is the fixed step.</summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDeltaTime; } }
	}

	public enum KeyCode { None, Space, Escape, Return, LeftArrow, RightArrow, UpArrow, DownArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position; public TouchPhase phase; }

	/// <summary>Values the host sets: axes, buttons, keys, the accelerometer and touches.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		/// <summary>True in the one frame the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		internal static void EndFrame() { keysDown.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>Draws nothing: there is no renderer.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color)) { }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		/// <summary>
		/// Always false, whereas Unity returns true when running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// A settable field fixed at local network, unlike Unity's read-only property, which
		/// reports the device's connection.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>GAME_DATA_DIR points it elsewhere, so separate runs can start clean.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = System.Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "game");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static int loadedLevel { get { return Engine.activeSceneIndex; } }
		public static void LoadLevel(int index) { Engine.LoadScene(index); }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		/// <summary>
		/// Only prints the address, unlike Unity, which opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
		/// <summary>
		/// Prints a line and sets a flag on Engine instead of shutting the player down as Unity
		/// does.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application quit"); Engine.quitRequested = true; }
	}

	/// <summary>Kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static bool dirty;
		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, string> all
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				return values;
			}
		}
		static string Get(string key, char type) { return all.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null; }
		static void Set(string key, char type, string value) { all[key] = type + ":" + value; dirty = true; }

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value); }
		public static bool HasKey(string key) { return all.ContainsKey(key); }
		public static void DeleteKey(string key) { dirty |= all.Remove(key); }
		public static void DeleteAll() { all.Clear(); dirty = true; }
		/// <summary>The keys with their values, for the host to show.</summary>
		public static IEnumerable<KeyValuePair<string, string>> Entries() { return all.Select(p => new KeyValuePair<string, string>(p.Key, p.Value.Substring(2))); }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(all)); dirty = false; }
		internal static void Flush() { if (dirty) Save(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 unless set, whereas Unity's values are read-only and give the
		/// actual screen size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1, level;
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static float fogDensity;
		public static Cubemap customReflection;
	}

	/// <summary>The sign-in service's achievements and leaderboards: prints and keeps what is reported.</summary>
	public static class Social
	{
		public static readonly List<string> reported = new List<string>();
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report("achievement " + achievementID + " " + progress, callback);
		}
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Report("score " + score + " " + board, callback);
		}
		static void Report(string what, Action<bool> callback)
		{
			Console.WriteLine("Social: " + what);
			reported.Add(what);
			// Every report succeeds immediately, unlike Unity, where the platform decides the
			// result and can pass false.
			callback?.Invoke(true);
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8f) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class CreateAssetMenuAttribute : Attribute { public string menuName; }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }

	/// <summary>The Android bridge: prints each call made on it.</summary>
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Console.WriteLine("Android: new " + className); }
		protected T Answer<T>(string call, object[] args)
		{
			Console.WriteLine("Android: " + className + "." + call + "(" + string.Join(", ", args) + ")");
			// Results are made up and do not come from Java: a string result is the class name and
			// call joined by a dot, an object result is a new bridge named the same way, and any
			// other type gives its default.
			if (typeof(T) == typeof(string)) return (T)(object)(className + "." + call);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + call) : default(T);
		}
		public void Call(string methodName, params object[] args) { Answer<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
		public bool isLoaded;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeSceneName, buildIndex = Engine.activeSceneIndex, isLoaded = true }; }
		public static Scene GetSceneByName(string name) { return new Scene { name = name, isLoaded = name == Engine.activeSceneName }; }
		public static void LoadScene(int buildIndex) { Engine.LoadScene(buildIndex); }
		public static void LoadScene(string name) { Engine.LoadScene(name); }
		/// <summary>
		/// Loads through the same call as LoadScene and returns an operation with no progress or
		/// isDone, unlike Unity, which loads in the background.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(int buildIndex) { Engine.LoadScene(buildIndex); return new AsyncOperation(); }
		public static AsyncOperation LoadSceneAsync(string name) { Engine.LoadScene(name); return new AsyncOperation(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>StartDelay imports this namespace; the reports go through UnityEngine.Social.</summary>
	public interface ISocialPlatform { }
}

namespace UnityEngine.Analytics
{
	/// <summary>CollectableControl imports this namespace and calls nothing in it.</summary>
	public static class Analytics { }
}
