// The engine's scenes, built in code as each scene joins its objects, with blank placeholder art.
// The host program and the tests both build the game from here.
using System;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register fills the shared level, event and car data that every scene builder reads, so the menu
/// and the races see the same CarData objects; it must run before any scene loads.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// A race scene's build index is 4 plus its position here, so DesertDay is 4 and SnowNight is
	/// 7; a name ending in "Night" makes the race a night race.
	/// </summary>
	public static readonly string[] RaceScenes = { "DesertDay", "DesertNight", "SnowDay", "SnowNight" };
	/// <summary>
	/// The four lane x positions, used for traffic lanes, for each level's lane marks and for the
	/// spawn point, lanes[2] = 1.5.
	/// </summary>
	static readonly float[] lanes = { -4.5f, -1.5f, 1.5f, 4.5f };
	static LevelsData levels, events;
	static CarData[] cars;

	public static void Register()
	{
		levels = ScriptableObject.CreateInstance<LevelsData>();
		levels.levelsDescription = Enumerable.Range(1, 15).Select(i => "Level " + i).ToArray();
		// One length per highway; HR_GamePlayHandler reads entry highwayNumber - 1.
		levels.highwayDistance = new[] { 1f, 3f, 5f, 8f };
		events = ScriptableObject.CreateInstance<LevelsData>();
		events.levelsDescription = Enumerable.Range(1, 5).Select(i => "Daily event " + i).ToArray();
		// Five cars whose carPlayerPrefIndex runs from 1 to 5, the number used in their
		// PlayerPrefs keys.
		cars = Enumerable.Range(1, 5).Select(Car).ToArray();
		// Builders go to indices 0 (Splash), 2 (Main), 3 (LoadingScreen), 4 to 7 (races) and 8
		// (Credits).
		Engine.RegisterScene(0, "Splash", () => new GameObject("Splash").AddComponent<StartDelay>());
		Engine.RegisterScene(2, "Main", Menu);
		Engine.RegisterScene(3, "LoadingScreen", () => Fill(new GameObject("Loading").AddComponent<LoadingScript>()));
		foreach (string name in RaceScenes) Engine.RegisterScene(4 + Array.IndexOf(RaceScenes, name), name, () => Race(name));
		Engine.RegisterScene(8, "Credits", () => new GameObject("Credits"));
	}

	static CarData Car(int index)
	{
		CarData data = ScriptableObject.CreateInstance<CarData>();
		data.carPlayerPrefIndex = index;
		data.canChangeColor = true;
		// Six colours, and the garage's swatches and price marks are made one per entry.
		data.colors = new[] { Color.white, Color.red, Color.green, Color.black, Color.yellow, Color.clear };
		data.bodyMat = new Material();
		// Each table has five upgrade levels. For car 2, maxRPM is 1200 + 400 + 150i, which gives
		// 1600, 1750, 1900, 2050, 2200; HR_ModApplier picks the entry at the stored level, capped
		// at 4.
		data.maxRPM = Enumerable.Range(0, 5).Select(i => 1200 + 200 * index + 150 * i).ToArray();
		data.speed = Enumerable.Range(0, 5).Select(i => 100 + 20 * index + 10 * i).ToArray();
		data.power = Enumerable.Range(0, 5).Select(i => 400 + 50 * index + 40 * i).ToArray();
		data.brakePower = Enumerable.Range(0, 5).Select(i => 5000 + 100 * index + 50 * i).ToArray();
		// Three camera widths and three camera heights.
		data.carCameraWidth = new[] { 9.5f, 7f, 0f };
		data.carCameraHeight = new[] { 6f, 4f, 0f };
		return data;
	}

	/// <summary>A new object, under parent when given, with the components asked for.</summary>
	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name);
		// Passing false keeps the new object's local values as they are, and a null parent leaves
		// the object at the root.
		go.transform.SetParent(parent, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Makes an object holding the one component T, fills that component's references, and returns
	/// it.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component { return Fill(Make(name, parent, typeof(T)).GetComponent<T>()); }

	/// <summary>A blank UI element: image, text, button, animator, sound and tween, five children, two grandchildren each.</summary>
	static GameObject Placeholder(string name, Transform parent, int depth = 2)
	{
		GameObject go = Make(name, parent, typeof(Image), typeof(Text), typeof(Button), typeof(Animator), typeof(AudioSource), typeof(DOTweenAnimation));
		// Depth 2 makes five children, and each of those makes two grandchildren of depth 0. That
		// is 16 objects in all, named like name0 and name00.
		for (int i = 0; i < (depth == 2 ? 5 : depth == 1 ? 2 : 0); i++) Placeholder(name + i, go.transform, depth - 1);
		return go;
	}

	/// <summary>
	/// Fills the script's unset engine references with fresh placeholders under its object: objects
	/// start inactive, components active, arrays get arrayLength of them.
	/// </summary>
	public static T Fill<T>(T script, int arrayLength = 15) where T : Component
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// Skips fields declared in namespaced types (so the engine's own base classes),
			// private fields without SerializeField, and fields already holding a value. That is
			// why callers set their own references before calling Fill.
			if (f.DeclaringType.Namespace != null || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(script) != null) continue;
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (f.FieldType.IsArray)
			{
				// Blank with no parent is only a probe: a non-null answer means the element type
				// can be made. Other element types get an empty array, so an unset int[] becomes
				// length 0.
				Array array = Array.CreateInstance(type, Blank(type, "", null) == null ? 0 : arrayLength);
				// Elements are named after the field plus their index, so a field "panels" gets
				// panels0 up to panels14.
				for (int i = 0; i < array.Length; i++) array.SetValue(Blank(type, f.Name + i, script.transform), i);
				f.SetValue(script, array);
			}
			else if (Blank(type, "", null) != null || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				f.SetValue(script, Blank(type, f.Name, script.transform));
		}
		return script;
	}

	static object Blank(Type type, string name, Transform parent)
	{
		// In probe mode it answers a non-null marker for GameObject and engine types, and null for
		// everything else.
		if (parent == null) return type == typeof(GameObject) || IsEngine(type) ? (object)"" : null;
		if (type == typeof(Material) || type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Cubemap)) return Activator.CreateInstance(type);
		// One second of silent mono sound: 44100 samples at 44100 Hz.
		if (type == typeof(AudioClip)) return AudioClip.Create(name, 44100, 1, 44100, false);
		// GameObject fields get an inactive placeholder, which is why callers switch on the ones
		// that have to show.
		if (type == typeof(GameObject)) { GameObject go = Placeholder(name, parent); go.SetActive(false); return go; }
		if (!typeof(Component).IsAssignableFrom(type) || !IsEngine(type)) return null;
		GameObject holder = Placeholder(name, parent);
		// Reuses the placeholder's own Image, Text, Button, Animator, AudioSource or tween when
		// the type matches, and adds the component otherwise.
		return holder.GetComponent(type) ?? holder.AddComponent(type);
	}

	static bool IsEngine(Type type)
	{
		// ScriptableObject types are excluded, so data assets are never made here and keep
		// whatever the builders assign.
		return type.Namespace != null && (type.Namespace.StartsWith("UnityEngine") || type.Namespace.StartsWith("DG")) && !typeof(ScriptableObject).IsAssignableFrom(type);
	}

	static void Menu()
	{
		var leader = Add<LeaderboardManager>("Leaderboard");
		GameObject root = Make("Menu", null, typeof(MenuScript), typeof(SwipeDetector));
		MenuScript menu = root.GetComponent<MenuScript>();
		menu._description = levels;
		menu.DailyEventDes = events;
		menu.leader = leader;
		menu.cars = cars.Select(data =>
		{
			GameObject car = Make("Car" + data.carPlayerPrefIndex, null, typeof(CarStats), typeof(MainMenuCarScript));
			// Fill returns the component, which lets data be set on the same line; Fill itself
			// would leave data null, since it is a ScriptableObject.
			Fill(car.GetComponent<CarStats>()).data = data;
			car.transform.position = new Vector3(0, 0, 5);
			// Every menu car starts hidden at (0,0,5).
			car.SetActive(false);
			return car;
		}).ToArray();
		menu.carStartPos = new Vector3[5];
		menu.carPos = new Vector3[5];
		menu.privacyLink = "https://example.com/privacy-policy";
		menu.envLocks = Enumerable.Range(0, 3).Select(i => Placeholder("envLocks" + i, root.transform)).ToArray();
		menu.dayEnabled = Color.yellow;
		menu.dayDisabled = Color.white;
		// Runs after the explicit assignments above, so those values survive and only the
		// remaining references get placeholders.
		Fill(menu);
		// These three panels come out of Fill inactive and have to be visible when the menu opens.
		menu.mainPanel.SetActive(true);
		menu.topBar.SetActive(true);
		menu.maincamera.SetActive(true);
		// A swatch and a price mark for each of the car's colours; five marks a part's levels.
		CarUpgradation garage = Make("Garage", null, typeof(CarUpgradation)).GetComponent<CarUpgradation>();
		// Set before Fill(garage, 5), so the six-per-colour arrays stay as they are while other
		// arrays get five entries.
		garage.colors = cars[0].colors.Select((c, i) => (Image)Blank(typeof(Image), "colors" + i, garage.transform)).ToArray();
		garage.carColorText1 = cars[0].colors.Select((c, i) => (GameObject)Blank(typeof(GameObject), "carColorText1" + i, garage.transform)).ToArray();
		Fill(garage, 5);
		// Links two placeholders that Fill just made, so text typed into the field goes to input_.
		garage.inputfieldname.textComponent = garage.input_;
		GameObject camera = Make("MenuCamera", null, typeof(Camera), typeof(MainMenuCameraControl));
		Fill(camera.GetComponent<MainMenuCameraControl>());
		Make("Turntable", null, typeof(Rigidbody), typeof(Rotator)).GetComponent<Rigidbody>().angularDrag = 2f;
		Add<OrbitCam>("OrbitCam");
		Add<IAPManager>("IAP");
		Add<SpinningWheel>("SpinWheel");
		Fill(Make("RateUs", null, typeof(RateUSScript)).GetComponent<RateUSScript>(), 5);
		ShareButtonScript share = Make("Share", null, typeof(ShareButtonScript)).GetComponent<ShareButtonScript>();
		// Copied before Fill, so the share script points at the same object as the menu rather
		// than a new placeholder.
		share.shareWarning = menu.shareWarning;
		Fill(share);
		Add<UpgradesDisplay>("UpgradesDisplay");
		HighLightButton highlight = Fill(Make("Highlight", null, typeof(HighLightButton)).GetComponent<HighLightButton>(), 3);
		highlight.Press = Color.yellow;
		highlight.Unpress = Color.white;
		Add<Environment>("Environment");
		Add<GameStartStats>("GameStartStats");
	}

	static void Race(string name)
	{
		Transform prefabs = new GameObject("Prefabs").transform;
		// Objects under this inactive parent are templates. HR_GamePlayHandler.Awake instantiates
		// the chosen car with no parent, so the copy sits at the root.
		prefabs.gameObject.SetActive(false);
		// Player cars turn this layer index into a mask with 1 << layer, and traffic cars are put
		// on it.
		int trafficLayer = LayerMask.NameToLayer("TrafficCarVolume");

		GameObject camera = Make("Camera", null, typeof(Camera), typeof(MotionBlur), typeof(SmoothFollow), typeof(BrakeAnim));
		// The race camera takes its distances from the first car's data.
		camera.GetComponent<SmoothFollow>()._carCam = cars[0];
		Make("Music", null, typeof(AudioSource)).tag = "Menu";
		GameObject nearMiss = Placeholder("NearMissText", null);
		nearMiss.tag = "NearMiss";

		HR_GamePlayHandler handler = Make("GamePlay", null, typeof(HR_GamePlayHandler)).GetComponent<HR_GamePlayHandler>();
		handler.camera = camera;
		handler.highways = levels;
		handler.dayOrNight = name.EndsWith("Night") ? HR_GamePlayHandler.DayOrNight.Night : HR_GamePlayHandler.DayOrNight.Day;
		handler.spawnLocation = Make("Spawn", null).transform;
		handler.spawnLocation.position = new Vector3(lanes[2], 0, 0);
		// One template per car, in the same order as cars, so MenuScript.selectedCar from 0 to 4
		// picks the matching one.
		handler.selectableCars = cars.Select(data => PlayerCar(data, prefabs, trafficLayer)).ToArray();

		var leader = Add<LeaderboardManager>("Leaderboard");
		Add<General>("General").leader = leader;
		MobileController controls = Make("Controls", null, typeof(MobileController)).GetComponent<MobileController>();
		SettingDatabase setting = ScriptableObject.CreateInstance<SettingDatabase>();
		setting.isMobilePlatform = true;
		setting.contactParticles = Make("Sparks", prefabs, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		controls.setting = setting;
		// Each control is a placeholder at a fixed screen position with y 100; Pointer commands
		// that give no coordinates press at that position.
		UIInput Button(string name, float x) { GameObject b = Placeholder(name, null); b.transform.position = new Vector3(x, 100, 0); return b.AddComponent<UIInput>(); }
		controls.gas = Button("Gas", 1150);
		controls.brake = Button("Brake", 1000);
		controls.leftNavigation = Button("Left", 100);
		controls.rightNavigation = Button("Right", 250);
		controls.NosButton = Button("Nos", 1150);
		// Nos shares Gas's x, so it is lifted to y 260, which puts it above Gas.
		controls.NosButton.transform.position = new Vector3(1150, 260, 0);
		controls.steering = Make("SteeringWheel", null, typeof(SteeringWheelControllerUI)).GetComponent<SteeringWheelControllerUI>();
		controls.steering.transform.position = new Vector3(200, 150, 0);
		// The control fields set above are kept, and only the rest are filled.
		Fill(controls);
		Add<CarControllerSettings>("ControlSettings");
		Add<TimeManager>("TimeManager");
		Add<HR_Scoreboard>("Scoreboard");
		Add<NightModeSetting>("NightMode");
		Add<UpdateCurve>("Curve");
		Add<Scriptt>("Scriptt");
		Add<LevelManager>("LevelManager").leader = leader;
		foreach (var type in new[] { HR_Controller_Type.controllerType.keypad, HR_Controller_Type.controllerType.accelerometer, HR_Controller_Type.controllerType.buttons })
			Fill(Make(type.ToString(), null, typeof(Button), typeof(HR_Controller_Type)).GetComponent<HR_Controller_Type>(), 3)._controllerType = type;
		// Sits above Brake at (1000,260).
		Make("SecondaryBrake", null, typeof(Image), typeof(Button), typeof(UIInput), typeof(SecondaryBrake)).transform.position = new Vector3(1000, 260, 0);

		HR_TrafficPooling traffic = Make("Traffic", null, typeof(HR_TrafficPooling)).GetComponent<HR_TrafficPooling>();
		traffic.lines = lanes.Select(x => { Transform t = Make("Lane", traffic.transform).transform; t.position = new Vector3(x, 0, 0); return t; }).ToArray();
		// Three traffic templates kept under the inactive Prefabs, each 2 wide like the player's
		// solid body, with an inactive Spark child and a Body child tagged "Destroycar".
		traffic.trafficCars = Enumerable.Range(1, 3).Select(i =>
		{
			GameObject car = Make("TrafficCar" + i, prefabs, typeof(BoxCollider), typeof(Rigidbody), typeof(HR_TrafficCar));
			car.layer = trafficLayer;
			car.tag = "TrafficCar";
			car.GetComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4.5f);
			car.GetComponent<Rigidbody>().mass = 1000;
			Make("Spark", car.transform).SetActive(false);
			Make("Body", car.transform).tag = "Destroycar";
			return car;
		}).ToArray();

		HR_RoadPooling road = Make("Road", null, typeof(HR_RoadPooling)).GetComponent<HR_RoadPooling>();
		// Five pieces at z 0, 100, 200, 300 and 400. Odd pieces (1 and 3) carry checkpoints, piece
		// 3 a tunnel and piece 4 the curve marker.
		road.roads = Enumerable.Range(0, 5).Select(i => RoadPiece("Road" + i, road.transform, i * 100f, i)).ToList();
		// Index -1 gives the curve road a checkpoint too, and it starts inactive at z -1000.
		road.curveRoad = RoadPiece("CurveRoad", road.transform, -1000f, -1);
		road.curveRoad.SetActive(false);

		LevelChallange challenge = Add<LevelChallange>("LevelChallange");
		challenge.trafficControler = traffic;
		// Level 9's clock and what each road checkpoint adds to a level's clock.
		challenge.levelTime = 90f;
		challenge.checkpointTime = 2f;
		// Sixteen groups, so levels[n] is level n; level 0's group is built with no pickups or
		// chase.
		challenge.levels = Enumerable.Range(0, 16).Select(i => LevelPieces("Level" + i, i, 0, challenge.transform)).ToArray();
		// Events 1 to 5 are built as level 0, so only the event number decides their pickups.
		challenge.DailyEvents = Enumerable.Range(1, 5).Select(i => LevelPieces("Event" + i, 0, i, challenge.transform)).ToArray();
	}

	static GameObject PlayerCar(CarData data, Transform prefabs, int trafficLayer)
	{
		// A player car template: an outer trigger box, a solid child body, four wheels and its
		// scripts.
		GameObject car = Make("Player" + data.carPlayerPrefIndex, prefabs, typeof(Rigidbody), typeof(BoxCollider), typeof(CarController), typeof(CarStats));
		car.tag = "Player";
		Rigidbody rb = car.GetComponent<Rigidbody>();
		rb.mass = 1200;
		// The trigger reaches as far to each side as the side rays (RayRightDis), so a car they see is entered and left.
		car.GetComponent<BoxCollider>().size = new Vector3(3, 1.5f, 4.5f);
		car.GetComponent<BoxCollider>().isTrigger = true;
		GameObject body = Make("Body", car.transform, typeof(BoxCollider));
		body.tag = "Player2";
		// The solid body is 2 wide, the same as a traffic car, while the outer trigger is wider.
		body.GetComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4.5f);
		CarController controller = car.GetComponent<CarController>();
		controller.rb = rb;
		controller.centreofmass = Make("CentreOfMass", car.transform).transform;
		WheelCollider Wheel(string name, float x, float z)
		{
			GameObject wheel = Make(name, car.transform, typeof(WheelCollider));
			// Wheels sit 0.8 to each side and 1.3 forward or back, each with radius 0.35.
			wheel.transform.localPosition = new Vector3(x, 0, z);
			wheel.GetComponent<WheelCollider>().radius = 0.35f;
			return wheel.GetComponent<WheelCollider>();
		}
		controller.WheelFL = Wheel("WheelFL", -0.8f, 1.3f);
		controller.WheelFR = Wheel("WheelFR", 0.8f, 1.3f);
		controller.WheelRL = Wheel("WheelRL", -0.8f, -1.3f);
		controller.WheelRR = Wheel("WheelRR", 0.8f, -1.3f);
		controller.WheelFLtrans = Make("WheelFLModel", car.transform).transform;
		controller.WheelFRtrans = Make("WheelFRModel", car.transform).transform;
		controller.WheelRLtrans = Make("WheelRLModel", car.transform).transform;
		controller.WheelRRtrans = Make("WheelRRModel", car.transform).transform;
		controller.brakeLights = new[] { Make("BrakeLightL", car.transform, typeof(LensFlare)).GetComponent<LensFlare>(), Make("BrakeLightR", car.transform, typeof(LensFlare)).GetComponent<LensFlare>() };
		// The mask has only the traffic layer's bit set.
		controller.TrafficLayer = 1 << trafficLayer;
		controller.RayRightDis = 1.5f;
		controller.FrontDis = 2f;
		controller.backhtDis = -2f;
		// Everything assigned above is kept, and only what is still unset gets placeholders.
		Fill(controller);
		CarStats stats = car.GetComponent<CarStats>();
		stats.hoodCam = Make("HoodCam", car.transform).transform;
		stats.hoodCam.localPosition = new Vector3(0, 1.2f, 0.6f);
		// The shield truck: a trigger riding with the car that counts the traffic it hits.
		stats.shieldTruck = Trigger("ShieldTruck", car.transform, new Vector3(2.5f, 2, 6), typeof(CollectableControl));
		CollectableControl truck = stats.shieldTruck.GetComponent<CollectableControl>();
		truck.isCheckCollider = true;
		truck.collectables = new GameObject[0];
		truck.lanes = new Transform[0];
		stats.shieldTruck.SetActive(false);
		// hoodCam and shieldTruck are set first so that Fill leaves them alone; data is then set
		// on the returned component.
		Fill(stats).data = data;
		Fill(car.AddComponent<HR_PlayerHandler>());
		Fill(Make("Exhaust", car.transform, typeof(Exhaust)).GetComponent<Exhaust>());
		WheelAxle axle = car.AddComponent<WheelAxle>();
		// The axle joins the two rear wheels and shares the car's rigidbody.
		axle.WheelL = controller.WheelRL;
		axle.WheelR = controller.WheelRR;
		axle.rb = rb;
		return car;
	}

	static GameObject Trigger(string name, Transform parent, Vector3 size, params Type[] components)
	{
		// The box collider always comes first and is then sized and made a trigger.
		GameObject go = Make(name, parent, components.Prepend(typeof(BoxCollider)).ToArray());
		go.GetComponent<BoxCollider>().size = size;
		go.GetComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	/// <summary>A 100-unit piece of highway; some carry a checkpoint, a tunnel or a curve marker.</summary>
	static GameObject RoadPiece(string name, Transform parent, float z, int index)
	{
		GameObject piece = Make(name, parent);
		piece.transform.position = new Vector3(0, 0, z);
		// Odd pieces and the curve road, whose index is negative, get a checkpoint; piece 1 gets
		// one, piece 2 does not.
		if (index % 2 == 1 || index < 0)
		{
			GameObject checkpoint = Trigger("CheckPoint", piece.transform, new Vector3(12, 4, 1), typeof(AudioSource), typeof(CheckPointReward));
			checkpoint.tag = "CheckPoint";
			checkpoint.GetComponent<AudioSource>().enabled = false;
			// Centred along the 100-unit piece.
			checkpoint.transform.localPosition = new Vector3(0, 0, 50);
			Make("Arch", checkpoint.transform);
			Fill(checkpoint.GetComponent<CheckPointReward>(), 2);
		}
		foreach (float x in new[] { -7f, 7f })
		{
			// CarController stops steering left into a "RightWall" and right into a "LeftWall".
			GameObject wall = Make(x < 0 ? "WallLeft" : "WallRight", piece.transform, typeof(BoxCollider));
			wall.tag = x < 0 ? "RightWall" : "LeftWall";
			wall.transform.localPosition = new Vector3(x, 0, 0);
			// Each wall runs the full 100 units of its piece.
			wall.GetComponent<BoxCollider>().size = new Vector3(1, 2, 100);
		}
		// The tunnel's rigidbody is kinematic, so physics does not move it.
		if (index == 3) Trigger("Tunnel", piece.transform, new Vector3(14, 8, 100), typeof(Rigidbody), typeof(TunnelScript)).GetComponent<Rigidbody>().isKinematic = true;
		if (index == 4) Trigger("CurveMarker", piece.transform, new Vector3(12, 4, 1), typeof(CurveRoadIndex));
		return piece;
	}

	/// <summary>One level's pieces: its letters or checkpoints, the police or the rival, the shield truck and NOS pickups.</summary>
	static GameObject LevelPieces(string name, int level, int dailyEvent, Transform parent)
	{
		GameObject group = Make(name, parent);
		// Each group starts inactive.
		group.SetActive(false);
		Transform[] laneMarks = lanes.Select(x => { Transform t = Make("Lane", group.transform).transform; t.position = new Vector3(x, 0, 0); return t; }).ToArray();
		// Events get 4 letters. Levels 1, 5, 9 and 11 get 4, 5, 7 and 1; every other level gets 0.
		int collectables = dailyEvent > 0 ? 4 : level == 1 ? 4 : level == 5 ? 5 : level == 9 ? 7 : level == 11 ? 1 : 0;
		// Level 4 has no letters but still gets one pickup, its booster truck, because of
		// Math.Max(collectables, 1).
		if (collectables > 0 || level == 4)
		{
			CollectableControl control = Make("Collectables", group.transform, typeof(CollectableControl)).GetComponent<CollectableControl>();
			control.lanes = laneMarks;
			GameObject Pickup(int i)
			{
				GameObject pickup = level == 4 ? Trigger("BoosterTruck", control.transform, new Vector3(3, 3, 8), typeof(CarChanging))
					: Trigger("Collectable" + i, control.transform, new Vector3(2, 2, 2), typeof(Collectable));
				Make("Glow", pickup.transform);
				if (level == 4)
				{
					// Picked up, the truck on the road gives way to the car's own shield truck.
					pickup.GetComponent<CarChanging>().deactivator = new[] { pickup };
					Fill(pickup.GetComponent<CarChanging>(), 2).isChangeCamera = true;
				}
				else
				{
					Collectable letter = Fill(pickup.GetComponent<Collectable>());
					letter.level = level;
					// Only level 11's letter has isRealign off.
					letter.isRealign = level != 11;
				}
				pickup.SetActive(false);
				return pickup;
			}
			// A daily event's letters are each their own; a level's one pickup comes back as the next.
			control.collectables = dailyEvent > 0 ? Enumerable.Range(0, collectables).Select(Pickup).ToArray()
				: Enumerable.Repeat(Pickup(0), Math.Max(collectables, 1)).ToArray();
		}
		// Levels 2, 6 and 15 have a chaser. Level 2's is a rival the player chases, tagged like
		// traffic and driven by CarAi; the others are kinematic police.
		if (level == 6 || level == 15 || level == 2)
		{
			ChasingController chase = Fill(Make("Chase", group.transform, typeof(ChasingController)).GetComponent<ChasingController>());
			GameObject chaser = Trigger(level == 2 ? "Rival" : "Police", group.transform, new Vector3(2, 1.5f, 4.5f), typeof(Rigidbody));
			if (level == 2)
			{
				chase.playerChasing = true;
				chaser.tag = "TrafficCar";
				Fill(chaser.AddComponent<CarAi>()).Thrust = 1;
				chaser.AddComponent<CheckRays>().origin = 3;
			}
			else
			{
				chase.policeChasing = true;
				chaser.GetComponent<Rigidbody>().isKinematic = true;
				Fill(chaser.AddComponent<ChasingCar>(), 2);
			}
			// The chaser starts inactive.
			chaser.SetActive(false);
			chase.chasingCar = chaser;
		}
		// Every group gets one NOS pickup, which uses the group's own lane marks.
		GameObject nos = Trigger("Nos", group.transform, new Vector3(2, 2, 2), typeof(NosCollect), typeof(RotateBehaviour));
		NosCollect pickupNos = Fill(nos.GetComponent<NosCollect>());
		pickupNos.lanes = laneMarks;
		pickupNos.ColorNos = "Blue";
		pickupNos.AdZPosition = 300;
		return group;
	}
}
