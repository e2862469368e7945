// The host: plays the engine's part on a phone. It starts the game at scene 0, runs the frame loop
// and reads typed commands from standard input, one a line, standing in for touches and keys.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from text, one command per line; Run takes the words of one line, and anything it
/// throws reaches Main, which prints it and reads the next line.
/// </summary>
public static class Program
{
	/// <summary>
	/// Main prints this once after the first scene has loaded, and Run prints it again for any verb
	/// it does not know.
	/// </summary>
	const string Help = "commands: tap <object> <method> [args] | down <object> | up <object> | drag <object> <x> <y> | mousedrag <object> <dx> | type <object> <text> | axis <name> <value> | button <name> on|off | key <KeyCode> | swipe <dx> | tilt <x> | wait <seconds> | show <object> | prefs [keys] | scene | quit";

	public static void Main()
	{
		// Register gives Engine a builder for each scene index, scene 0 among them, so it has to
		// run before LoadScene(0).
		Scenes.Register();
		SceneManager.LoadScene(0);
		// Plays one second of frames, as "wait 1" would, before the first prompt.
		Engine.Run(1f);
		Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ". " + Help);
		string line;
		// Input ends at the "quit" command or at the end of standard input, where ReadLine gives
		// null.
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines that start with # are skipped, so a command script can carry
			// its own notes.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			// A word that is missing (index out of range), a number that will not parse, or an
			// object that is not found all end up here as one printed message.
			try { Run(words); }
			catch (Exception e) { Console.WriteLine("> " + e.Message); }
		}
		PlayerPrefs.Save(); // as the engine does when the application quits
	}

	public static void Run(string[] w)
	{
		// The first word is the verb, and the words after it are its arguments by position.
		switch (w[0])
		{
			case "tap": Tap(Object(w[1]), w[2], w.Skip(3).ToArray()); break;
			// Down and up pass 0,0, so Pointer puts the event at the object's own position.
			case "down": Pointer<IPointerDownHandler>(w[1], 0, 0, (h, e) => h.OnPointerDown(e)); break;
			case "up": Pointer<IPointerUpHandler>(w[1], 0, 0, (h, e) => h.OnPointerUp(e)); break;
			// Drag with x and y both 0 also falls back to the object's position.
			case "drag": Pointer<IDragHandler>(w[1], float.Parse(w[2]), float.Parse(w[3]), (h, e) => h.OnDrag(e)); break;
			case "mousedrag": MouseDrag(Object(w[1]), float.Parse(w[2])); break;
			// Splitting dropped the empty entries, so runs of spaces in the typed text come out as
			// single spaces.
			case "type": Object(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2)); break;
			// The axis keeps this value until another axis command changes it; mousedrag, by
			// contrast, sets its axis for only one frame.
			case "axis": Input.axes[w[1]] = float.Parse(w[2]); break;
			case "button": if (w[2] == "on") Input.buttons.Add(w[1]); else Input.buttons.Remove(w[1]); break;
			case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1])); Engine.Step(1f / 30f); break;
			case "swipe": Swipe(float.Parse(w[1])); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), 0, 0); break;
			case "wait": Engine.Run(float.Parse(w[1])); break;
			// Tries GameObject.Find first and falls back to Engine.FindAny, so show can reach
			// objects that commands needing an active object cannot.
			case "show": Show(GameObject.Find(w[1]) ?? Engine.FindAny(w[1]) ?? throw new ArgumentException("no object " + w[1])); break;
			case "prefs":
				// "prefs" on its own lists every entry; "prefs a b" lists only keys a and b.
				// Either way the list is sorted by key.
				foreach (var p in PlayerPrefs.Entries().Where(p => w.Length == 1 || w.Contains(p.Key)).OrderBy(p => p.Key)) Console.WriteLine("> " + p.Key + " = " + p.Value);
				break;
			case "scene": Console.WriteLine("> " + SceneManager.GetActiveScene().buildIndex + " " + SceneManager.GetActiveScene().name); break;
			case "quit": Engine.quitRequested = true; break;
			default: Console.WriteLine("> " + Help); break;
		}
	}

	/// <summary>An active object, as a touch reaches only what is on screen.</summary>
	static GameObject Object(string name) { return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name); }

	/// <summary>A button's click: calls that public method of a script on the object, with the arguments converted.</summary>
	static void Tap(GameObject target, string method, string[] args)
	{
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
		{
			// The first script on the object with a public method of this name and this argument
			// count wins, and any later scripts are not tried.
			MethodInfo m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) continue;
			object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
			try { m.Invoke(script, values); }
			catch (TargetInvocationException e) { Engine.errors.Add(e.InnerException); Console.WriteLine("Error: " + e.InnerException); }
			return;
		}
		throw new ArgumentException("no script on " + target.name + " has " + method + " with " + args.Length + " arguments");
	}

	static object Convert(string value, Type type)
	{
		// GameObject parameters take an object name, looked up with Engine.FindAny.
		if (type == typeof(GameObject)) return Engine.FindAny(value);
		// Component parameters take an object name too, and pass that object's component of the
		// parameter's type.
		if (typeof(Component).IsAssignableFrom(type)) return Engine.FindAny(value).GetComponent(type);
		// Everything else goes through ChangeType with the invariant culture, so "1.5" parses with
		// a dot and "2" becomes 2 for an int parameter.
		return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	static void Pointer<T>(string name, float x, float y, Action<T, PointerEventData> send)
	{
		GameObject target = Object(name);
		// Both 0 means the object's transform position; for example, down on a button at
		// (1150,100,0) presses at (1150,100).
		var data = new PointerEventData { position = x == 0 && y == 0 ? (Vector2)target.transform.position : new Vector2(x, y) };
		// Every component of type T on the object receives the same event data.
		foreach (T handler in target.GetComponents<T>()) send(handler, data);
	}

	/// <summary>A finger dragged across a 3D object for one frame: the "Mouse X" axis reads dx, and the object gets OnMouseDrag.</summary>
	static void MouseDrag(GameObject target, float dx)
	{
		Input.axes["Mouse X"] = dx;
		target.SendMessage("OnMouseDrag");
		Engine.Step(1f / 30f);
		// The axis goes back to unset after that one frame.
		Input.axes.Remove("Mouse X");
	}

	/// <summary>One finger across the screen's middle, dx pixels sideways.</summary>
	static void Swipe(float dx)
	{
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			// The touch begins at the screen's centre and ends dx pixels to the side of it, with
			// each phase lasting one 1/30 s frame; dx -200 ends 200 pixels left of the centre.
			Input.touches = new[] { new Touch { phase = phase, position = new Vector2(Screen.width / 2 + (phase == TouchPhase.Ended ? dx : 0), Screen.height / 2) } };
			Engine.Step(1f / 30f);
		}
		// Clearing the touches stops the next frames from seeing a finger that is still down.
		Input.touches = new Touch[0];
	}

	static void Show(GameObject go)
	{
		// Builds one line, adding a part for each component the object has.
		string s = "> " + go.name + " active=" + go.activeInHierarchy + " position=" + go.transform.position + " rotation=" + go.transform.eulerAngles;
		if (go.GetComponent<Camera>() is Camera c) s += " fieldOfView=" + c.fieldOfView.ToString("F1");
		if (go.GetComponent<Text>() is Text t) s += " text=\"" + t.text + "\" colour=" + t.color;
		if (go.GetComponent<Image>() is Image i) s += " image=" + i.color + " fill=" + i.fillAmount.ToString("F2") + " enabled=" + i.enabled;
		if (go.GetComponent<Selectable>() is Selectable b) s += " interactable=" + b.interactable;
		if (go.GetComponent<InputField>() is InputField f) s += " input=\"" + f.text + "\"";
		if (go.GetComponent<UIInput>() is UIInput u) s += " pressing=" + u.pressing + " input=" + u.input.ToString("F2");
		if (go.GetComponent<SteeringWheelControllerUI>() is SteeringWheelControllerUI wheel) s += " input=" + wheel.input.ToString("F2");
		if (go.GetComponent<CarController>() is CarController car) s += " speed=" + car.rb.velocity.magnitude.ToString("F1") + " steer=" + car.steeringWheelInput.ToString("F2");
		if (go.GetComponent<HR_PlayerHandler>() is HR_PlayerHandler p) s += " distance=" + p.distance.ToString("F3") + " score=" + p.score.ToString("F0") + " nearMisses=" + p.nearMisses + " timeLeft=" + p.timeLeft.ToString("F1");
		Console.WriteLine(s);
	}
}
