// Stand-in for the engine's player loop, which the host program drives: scenes, script messages,
// Invoke, coroutines and the fixed physics step. A plain stand-in, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour target; public string method; public double time; public float repeat; }
		class Scene { public int index; public string name; public Action build; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Collider> colliders = new List<Collider>();
		internal static List<Rigidbody> bodies = new List<Rigidbody>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly List<Scene> scenes = new List<Scene>();
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		static Scene pending, active;
		static int suspend;
		static float fixedTimeLeft;
		internal static int frame;
		/// <summary>Exceptions the scripts threw; each is printed, and the loop goes on as the engine's does.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quitRequested;

		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			scenes.RemoveAll(s => s.index == buildIndex);
			scenes.Add(new Scene { index = buildIndex, name = name, build = build });
		}
		/// <summary>The object of that name, active or not, as the host sees the scene.</summary>
		public static GameObject FindAny(string name) { return objects.FirstOrDefault(g => g.name == name && !g.destroyed); }
		internal static void LoadScene(int buildIndex) { pending = scenes.First(s => s.index == buildIndex); }
		internal static void LoadScene(string name) { pending = scenes.First(s => s.name == name); }
		internal static string activeSceneName { get { return active == null ? "" : active.name; } }
		internal static int activeSceneIndex { get { return active == null ? -1 : active.index; } }

		/// <summary>Loads the scene asked for at once, as at the start of a frame.</summary>
		static void LoadPendingScene()
		{
			if (pending == null) return;
			active = pending;
			pending = null;
			foreach (GameObject g in objects.Where(g => !g.persistent).ToList()) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			Prune();
			suspend++;
			int first = objects.Count;
			try { active.build(); } finally { suspend--; }
			foreach (GameObject g in objects.Skip(first).Where(g => g.transform.parent == null).ToList())
				if (g.activeInHierarchy) ActivationChanged(g, true);
		}

		static void Prune()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			bodies.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(i => i.target.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		/// <summary>One frame of deltaTime unscaled seconds.</summary>
		public static void Step(float deltaTime)
		{
			frame++;
			LoadPendingScene();
			Time.unscaledDeltaTime = deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			Time.frameDeltaTime = deltaTime * Time.timeScale;
			Time.time += Time.frameDeltaTime;
			RunStarts();
			fixedTimeLeft += Time.frameDeltaTime;
			// Catch-up stops after 50 fixed steps in one frame, and the rest of fixedTimeLeft
			// carries over to later frames; Unity instead bounds a frame's game time by its
			// maximum allowed timestep.
			for (int i = 0; fixedTimeLeft >= Time.fixedDeltaTime && i < 50; i++)
			{
				fixedTimeLeft -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Dispatch("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			RunStarts();
			Dispatch("Update");
			RunInvokes();
			RunCoroutines(false);
			Dispatch("LateUpdate");
			RunCoroutines(true);
			Input.EndFrame();
			PlayerPrefs.Flush();
			if (frame % 100 == 0) Prune();
		}

		/// <summary>Runs frames of the given length until the seconds have passed.</summary>
		public static void Run(float seconds, float frameTime = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f && !quitRequested; t += frameTime) Step(frameTime);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started || !b.awoken || b.destroyed || !b.isActiveAndEnabled) continue;
				b.started = true;
				if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e);
			}
		}

		static void Dispatch(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.isActiveAndEnabled && FindMethod(b.GetType(), message) != null) Call(b, message);
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters = -1)
		{
			var key = Tuple.Create(type, name, parameters);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && (parameters < 0 || m.GetParameters().Length <= parameters));
			return methods[key] = found;
		}

		/// <summary>Calls a script method by name, private ones included; an exception is printed, not thrown.</summary>
		internal static object Call(Behaviour b, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(b.GetType(), name, hasArg ? 1 : 0);
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Debug.LogError(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}

		internal static bool Send(GameObject go, string name, object arg, bool requireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (FindMethod(b.GetType(), name, 1) != null) { received = true; Call(b, name, arg, true); }
			if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return received;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour m && new[] { "Start", "Update", "FixedUpdate", "LateUpdate" }.Any(n => FindMethod(c.GetType(), n) != null)) behaviours.Add(m);
			if (c is Collider col) colliders.Add(col);
			if (c is Rigidbody rb) bodies.Add(rb);
			if (c is Behaviour b && suspend == 0 && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.destroyed) Call(b, "OnEnable");
		}

		/// <summary>An object became active (Awake, OnEnable) or inactive (OnDisable, its coroutines stop).</summary>
		internal static void ActivationChanged(GameObject go, bool nowActive, bool destroying = false)
		{
			if (suspend > 0) return;
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
			{
				if (go.activeInHierarchy != nowActive && !destroying) return;
				if (nowActive) Wake(b);
				else
				{
					if (b.awoken && b.enabled) Call(b, "OnDisable");
					if (b is MonoBehaviour m) StopCoroutines(m);
				}
			}
			foreach (Transform t in go.transform.children.ToList())
				if (t.gameObject.activeSelf) ActivationChanged(t.gameObject, nowActive, destroying);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (i.repeat < 0f) invokes.Remove(i);
				else i.time = Math.Max(i.time + i.repeat, Time.time + 1e-6);
				if (!i.target.destroyed) Call(i.target, i.method);
			}
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList()) { doomed.Remove(d); Object.Destroy(d.Key); }
		}

		internal static void DestroyLater(Object obj, float t) { doomed.Add(new KeyValuePair<Object, double>(obj, Time.time + t)); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner)) c.done = true;
		}

		static void Advance(Coroutine c)
		{
			c.frame = frame;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				c.done = true;
				errors.Add(e);
				Debug.LogError(e.GetType().Name + " in coroutine of " + c.owner.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				return;
			}
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds s) c.resumeAt = Time.time + s.seconds;
			if (c.wait is WaitForSecondsRealtime r) c.resumeAt = Time.realtimeSinceStartup + r.seconds;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				// Advance stamps c.frame, so a coroutine that yields WaitForEndOfFrame during this
				// frame's Update is skipped in this frame's end pass and resumes only at the end
				// of the next frame (frame 5 yields, frame 6 resumes); in Unity it resumes at the
				// end of the same frame.
				if (c.done || c.owner.destroyed || c.frame == frame || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				// Only WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame and a Coroutine
				// are waited on here; any other yielded value, such as WaitForFixedUpdate, a
				// CustomYieldInstruction or an IEnumerator, resumes on the next frame, whereas
				// Unity waits for the fixed step, waits until keepWaiting is false, or runs the
				// IEnumerator as an inner coroutine.
				bool ready = c.wait is WaitForSeconds ? Time.time >= c.resumeAt
					: c.wait is WaitForSecondsRealtime ? Time.realtimeSinceStartup >= c.resumeAt
					: !(c.wait is Coroutine inner) || inner.done;
				if (ready) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Copies an object with its children and components; references inside point at the copy's own parts.</summary>
		internal static Object Clone(Object original, Action<GameObject> place)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			suspend++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
				foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
				place?.Invoke(copy);
			}
			finally { suspend--; }
			if (copy.activeInHierarchy) ActivationChanged(copy, true);
			return map[original];
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf_ = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private and non-serialized ones included,
				// and the copy shares any reference value that Remap does not replace, such as a
				// float array; Unity's Instantiate copies only serialized fields.
				var clone = (Component)memberwiseClone.Invoke(c, null);
				if (clone is Behaviour b) { b.awoken = false; b.started = false; }
				map[c] = clone;
				copy.components.Add(clone);
				ComponentAdded(clone);
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
					else if (v is IList list && v.GetType().IsGenericType)
					{
						var copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) copy.Add(e is Object u && map.TryGetValue(u, out Object m) ? m : e);
						f.SetValue(c, copy);
					}
				}
		}
	}
}
