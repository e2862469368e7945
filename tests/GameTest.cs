using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a fresh launch would, through the host's scenes and commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	/// <summary>The scripts' static fields as a launch finds them, taken before any test runs.</summary>
	static readonly Dictionary<FieldInfo, object> launch = typeof(MenuScript).Assembly.GetTypes()
		.Where(t => t.Namespace == null && !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	protected GameTest()
	{
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests"));
		foreach (var field in launch) field.Key.SetValue(null, field.Value);
		PlayerPrefs.DeleteAll();
		Social.reported.Clear();
		Engine.errors.Clear();
		Input.axes.Clear();
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		Console.SetOut(log);
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Run(1f);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Engine.errors);
	}

	/// <summary>A typed command of the host, as a player would give it.</summary>
	protected static void Do(string command) { Program.Run(command.Split(' ')); }
	protected static void Wait(float seconds) { Engine.Run(seconds); }
	protected static GameObject Find(string name) { return Engine.FindAny(name); }
	protected static T Find<T>(string name) where T : Component { return Engine.FindAny(name).GetComponent<T>(); }
	protected static GameObject Player { get { return HR_GamePlayHandler.Instance.player; } }
	protected static HR_PlayerHandler Handler { get { return HR_PlayerHandler.Instance; } }

	/// <summary>From the menu to free play on the first highway, through the countdown.</summary>
	protected static void StartFreePlay(int mode)
	{
		Do("tap Menu SelectFreeMode");
		Do("tap Menu selectHighway 0");
		Do("tap Menu selectFreeTrafficMode " + mode);
		Wait(4f);
	}

	/// <summary>Takes the traffic off the road, for a test that places its own.</summary>
	protected static void ClearTraffic()
	{
		UnityEngine.Object.FindObjectOfType<HR_TrafficPooling>().enabled = false;
		foreach (HR_TrafficCar car in UnityEngine.Object.FindObjectsOfType<HR_TrafficCar>()) car.gameObject.SetActive(false);
	}

	/// <summary>A stopped traffic car at that offset from the player.</summary>
	protected static HR_TrafficCar PlaceTraffic(float x, float z)
	{
		HR_TrafficCar car = Find("Traffic").GetComponentsInChildren<HR_TrafficCar>(true).First(c => !c.gameObject.activeSelf);
		car.gameObject.SetActive(true);
		car.transform.position = Player.transform.position + new Vector3(x, 0, z);
		car.lines = new[] { car.transform.position.x };
		car.placed();
		car.speed = 0f;
		return car;
	}
}
