// The example host's scene and prefab data: what Unity's scene and prefab files would hold, built
// in code with the engine stand-in (engine scenes are not written). Only the objects, components
// and field links the game's scripts read are made, under the names they look up.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using renrilix.FastSpawn;

public static class Scenes
{
	public static void Register()
	{
		// City and CityFreeRoam are built by the same method, so both start with identical
		// objects.
		Host.RegisterScene("MainMenu", BuildMainMenu);
		Host.RegisterScene("City", BuildCity);
		Host.RegisterScene("CityFreeRoam", BuildCity);
		RegisterPrefabs();
		// The one-shot cues' clip lengths in seconds; music, loops and the reload play until stopped.
		string[] cues = { "AirHorn", "ButtonClick", "CarDoorClose", "CarDoorOpen", "CarIgnition", "CarTurnOff", "MarkerEnter", "radioHelp" };
		// Paired with cues by index: ButtonClick lasts 0.2 seconds, radioHelp 3. Both arrays must
		// keep the same length and order.
		float[] seconds = { 1.5f, 0.2f, 1f, 1f, 1.5f, 1f, 1f, 3f };
		for (int i = 0; i < cues.Length; i++)
			AudioController.RegisterLength(cues[i], seconds[i]);
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are world coordinates, not offsets from
	/// the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Make(string name, GameObject parent)
	{
		// Without coordinates the object sits at its parent's world position, or at the origin
		// when there is no parent.
		return Make(name, parent, parent == null ? 0f : parent.transform.position.x, parent == null ? 0f : parent.transform.position.y, parent == null ? 0f : parent.transform.position.z);
	}

	/// <summary>
	/// Returns the same object, so it can wrap Make or Visible and chain into AddComponent.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Visible(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Renderer>();
		return go;
	}

	static AudioClip[] Clips(string name)
	{
		// One clip named as given, as a single-element array for the HitSound fields.
		AudioClip clip = new AudioClip();
		clip.name = name;
		return new AudioClip[] { clip };
	}

	// ---- MainMenu ----

	static void BuildMainMenu()
	{
		GameObject ui = Make("UIMenu", null);
		GameObject mainScreen = Make("mainScreen", ui);
		Make("Start", mainScreen).AddComponent<dfControl>();
		Make("Quit", mainScreen).AddComponent<dfControl>();
		MainMenu menu = Make("MainMenu", null).AddComponent<MainMenu>();
		menu.mainScreen = mainScreen;
		menu.UIMenu = ui;
		// After mainScreen and UIMenu are set, each public MainMenu field still null gets a hidden
		// panel under UIMenu, named after the field and carrying a dfControl, stored into that
		// field.
		foreach (FieldInfo f in typeof(MainMenu).GetFields())
			if (f.GetValue(menu) == null)
			{
				GameObject panel = Hidden(Make(f.Name, ui));
				panel.AddComponent<dfControl>();
				f.SetValue(menu, panel);
			}
	}

	// ---- City and CityFreeRoam ----

	static void BuildCity()
	{
		// Only PlayerCam starts active; DrivingCam, TruckCam and CutsceneCamera are hidden until a
		// script shows them.
		Make("PlayerCam", null, 27.6f, 6f, -25f);
		Hidden(Make("DrivingCam", null)).AddComponent<DriveCamera>();
		Hidden(Make("TruckCam", null)).AddComponent<DriveCamera>();
		Hidden(Make("CutsceneCamera", null));

		GameObject controls = Make("ControlsGame", null);
		// The four sticks stay active; the vehicle and shoot buttons start hidden, as do the
		// mission-result and pause HUD pieces, while the weapon bar, status bar, menu button and
		// minimap start visible.
		foreach (string stick in new[] { "LDriveJoystick", "RDriveJoystick", "LPlayerjoystick", "RPlayerjoystick" })
			Make(stick, controls).AddComponent<EasyJoystick>();
		foreach (string button in new[] { "EnterVehicleButton", "ExitVehicleButton", "ShootButton", "VehicleBoostButton", "VehicleBreakButton", "VehicleFlipButton", "VehicleHornButton" })
			Hidden(Make(button, controls)).AddComponent<EasyButton>();
		foreach (string hud in new[] { "SirenButton", "RetryButton", "QuitButton", "FailedText", "MissionPassed", "DropOffText", "EndText", "ResumeButton", "PausedText" })
			Hidden(Make(hud, controls)).AddComponent<dfControl>();
		foreach (string hud in new[] { "WeaponBar", "StatusBar", "MenuButton", "MiniMap" })
			Make(hud, controls).AddComponent<dfControl>();
		dfSlicedSprite fade = Make("fadeScreen", controls).AddComponent<dfSlicedSprite>();
		dfLabel location = Hidden(Make("LocationLabel", controls)).AddComponent<dfLabel>();
		// This GameControls, on ControlsGame, is the one every boarding trigger and block cull is
		// given; PlayerMain gets its own below, and both are linked at the end.
		GameControls driveControls = controls.AddComponent<GameControls>();

		GameObject player = Make("PlayerMain", null, 27.64991f, 3.26422f, -18.93952f);
		// The Player tag is what EnemyAttack looks up; the player's DamageManager takes hits from
		// objects tagged Enemy.
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<Renderer>();
		player.AddComponent<Animation>();
		player.AddComponent<UnitHealth>();
		DamageManager playerDamage = player.AddComponent<DamageManager>();
		playerDamage.type = "Player";
		playerDamage.TargetTag = new string[] { "Enemy" };
		playerDamage.HitSound = Clips("PlayerHit");
		// Array order is slot order: WeaponSlot4 and WeaponSlot5 are empty objects without a
		// WeaponLauncher. MiniGun, for example, deals 10 damage, holds 30 rounds and reloads in 3
		// seconds.
		GameObject[] weapons = {
			Weapon("MiniGun", player, 10, 30, 3f, true), Weapon("RocketLauncher", player, 50, 2, 2f, false),
			Weapon("M79", player, 40, 3, 2f, false), Weapon("MiniRocket", player, 30, 4, 2f, false),
			Make("WeaponSlot4", player), Make("WeaponSlot5", player), Weapon("Shotgun", player, 25, 6, 2.5f, true) };
		GameControls playerControls = player.AddComponent<GameControls>();
		Visible("pShadow", null);

		GameObject vehicles = Make("VehicleControl", null);
		Vehicle("Idle Car", vehicles, "CarTrigger", "playerCarParent", null, 30f, 3.3f, -10f, 45f, driveControls);
		// Vehicle returns nothing, so the car is found again by its name, space included.
		GameObject car = Host.Find("Idle Car");
		Make("car1Door", car).AddComponent<Animation>();
		Visible("BreakLightL", car);
		Visible("BreakLightR", car);
		// Both siren lights start hidden under reflektor.
		GameObject siren = Make("reflektor", car);
		Hidden(Visible("SirenLightL", siren));
		Hidden(Visible("SirenLightR", siren));
		// From here each Vehicle call also gets a collider child named after its model, which the
		// car does not.
		Vehicle("Bike", vehicles, "BikeTrigger", "playerBikeParent", "BikeTouring", 36f, 3.3f, -10f, 0f, driveControls);
		Visible("BreakLightBike", Host.Find("Bike"));
		Vehicle("Quad Bike", vehicles, "QuadBikeTrigger", "playerQuadParent", "QuadBike", -40f, 1f, -640f, 0f, driveControls);
		Vehicle("BikeCross", vehicles, "BikeCrossTrigger", "CrossBikeParent", "CrossBike", 300f, 3f, -300f, 0f, driveControls);
		Vehicle("BikeScooter", vehicles, "BikeScooterTrigger", "ScooterBikeParent", "Scooter", -310f, 3f, -200f, 0f, driveControls);
		Vehicle("Bus", vehicles, "BusTrigger", "BusParent", "SchoolBus", -300f, 3f, -200f, 0f, driveControls);
		Vehicle("TruckB", vehicles, "TruckBTrigger", "TruckBParent", "TruckCab", 500f, 3f, 0f, 0f, driveControls);
		Vehicle("Van", vehicles, "VanTrigger", "VanParent", "VanDelivery", 100f, 3f, 200f, 0f, driveControls);
		Make("VanDoor", Host.Find("Van")).AddComponent<Animation>();
		Vehicle("IceCreamVan", vehicles, "IceCreamVanTrigger", "IceCreamVanParent", "IceCreamTruck", 0f, 3f, 600f, 0f, driveControls);
		// The boat and helicopter are built by hand: no Rigidbody and no wheels, and their own
		// controls decide when they may move.
		GameObject boat = Make("Boat", vehicles, -80f, 0f, -700f);
		boat.AddComponent<BoxCollider>();
		boat.AddComponent<BoatControl>();
		Make("BoatParent", boat, -80f, 1.5f, -700f);
		Hidden(Make("BoatCam", boat, -80f, 4.5f, -706f));
		Visible("yatch", boat);
		GameObject boatTrigger = Make("boatTrigger", boat);
		boatTrigger.AddComponent<BoxCollider>();
		// The trigger child of the boat is named boatTrigger but carries the trigger name
		// BoatTrigger.
		Board(boatTrigger, "BoatTrigger", driveControls);
		GameObject helicopter = Make("Helicopter", vehicles, -200f, 3f, 100f);
		helicopter.AddComponent<BoxCollider>();
		helicopter.AddComponent<HelicopterControl>();
		Make("HellicopterParent", helicopter, -200f, 4.5f, 100f);
		Hidden(Make("HelliCam", helicopter, -200f, 7.5f, 94f));
		Make("Meshes", helicopter).AddComponent<BoxCollider>();
		Hidden(Make("HeliSounds", helicopter)).AddComponent<AudioSource>();
		// The helicopter's boarding trigger is a plain child; Board adds its collider.
		Board(Make("BoardTrigger", helicopter), "HelliTrigger", driveControls);
		// The mission characters sit under VehicleControl; each starts at its parent's position
		// and is then moved to its own spot.
		Visible("Boss", vehicles).transform.position = new Vector3(31f, 3.26f, -16f);
		Visible("HoodP", vehicles).transform.position = new Vector3(-48.7f, 1f, -663f);
		Visible("Gangster1", vehicles).transform.position = new Vector3(-57f, 17.9f, -1926.2f);
		Visible("Gangster2", vehicles).transform.position = new Vector3(-5f, -13.7f, 142.9f);
		Visible("Charlie", vehicles).transform.position = new Vector3(-374f, -17.2f, 1960f);

		string[] triggers = { "CarTrigger", "BikeTrigger", "QuadBikeTrigger", "BikeCrossTrigger", "BikeScooterTrigger", "BusTrigger", "TruckBTrigger", "VanTrigger", "IceCreamVanTrigger", "HelliTrigger" };
		string[] triggerVehicles = { "Idle Car", "Bike", "Quad Bike", "BikeCross", "BikeScooter", "Bus", "TruckB", "Van", "IceCreamVan", "Helicopter" };
		// Each vehicle also gets a root-level trigger named after its trigger name, at its x and z
		// with y 0, so it has two VehicleTriggers with the same name. Link finds these root ones
		// for the GameControls fields such as car1T. Arrays pair by index, and each vehicle must
		// already be built or Host.Find returns null.
		for (int i = 0; i < triggers.Length; i++)
			Board(Make(triggers[i], null, Host.Find(triggerVehicles[i]).transform.position.x, 0f, Host.Find(triggerVehicles[i]).transform.position.z), triggers[i], driveControls);

		GameObject blocks = Make("TrafficAndPeds", null);
		// Eight blocks, each with a collider and a TrafficPedCull tied to the location label and
		// the drive controls, plus Vehicles/TrafficCar, Peds/Pedestrian, Dynamics and Enemies
		// children.
		for (int b = 1; b <= 8; b++)
		{
			GameObject block = Make("Block" + b, blocks);
			block.AddComponent<BoxCollider>();
			TrafficPedCull cull = block.AddComponent<TrafficPedCull>();
			cull.LocationLabel = location;
			cull.player = driveControls;
			Make("TrafficCar", Make("Vehicles", block)).AddComponent<BoxCollider>();
			Make("Pedestrian", Make("Peds", block));
			GameObject dynamics = Make("Dynamics", block);
			Make("Enemies", block);
			// Only Block5 gets the boat trigger, at the path objectNames gives for BoatT.
			if (b == 5)
				Board(Make("BoatTrigger", Make("Boat", dynamics, -80f, 0f, -690f)), "BoatTrigger", driveControls);
		}

		GameObject markers = Make("MissionMarkers", null);
		string[] markerNames = { "Informant", "Boss", "Charlie", "Gangster1", "Gangster2", "BigTruck", "Van", "Helli", "Boat" };
		foreach (string m in markerNames)
		{
			// Only the character markers go under MissionMarkers, which every dialogue's end turns on again.
			bool character = m == "Informant" || m == "Boss" || m == "Charlie" || m.StartsWith("Gangster");
			GameObject marker = Visible("MissionMarker" + m, character ? markers : null);
			marker.AddComponent<BoxCollider>();
			MissionMarker mm = marker.AddComponent<MissionMarker>();
			mm.player = player;
			// Non-character markers, such as MissionMarkerVan, sit at the root with an empty
			// trigger name.
			mm.triggerName = character ? m : string.Empty;
			// Only the Informant and Boss markers start active.
			if (mm.triggerName != "Informant" && mm.triggerName != "Boss")
				Hidden(marker);
		}
		// Plain objects with a renderer, all hidden, with no marker script.
		foreach (string m in new[] { "TruckMarker", "VanMarker", "HelicopterMarker", "BoatMarker" })
			Hidden(Visible(m, null));

		Make("DialogueManager", null).AddComponent<Dialogues>();
		// Pooled loads prefabs that RegisterPrefabs added during Register, before any scene is
		// built.
		MySpawnManager spawns = Make("MySpawnManager", null).AddComponent<MySpawnManager>();
		spawns.enemyCharacters.EnemyShotgun = Pooled("EnemyM1");
		spawns.enemyCharacters.EnemyLimo = Pooled("Limo");
		spawns.enemyCharacters.EnemyMiniGun = Pooled("EnemyM3");
		spawns.pickups.dollarBills = Pooled("dollarBills.3");
		Make("playerRespawn", null, 20f, 3.26f, -18.94f);
		GameObject water = Make("Water", null, -80f, 0f, -720f);
		water.AddComponent<BoxCollider>();
		water.AddComponent<WaterZone>();
		Make("WaterCollBounds", null).AddComponent<BoxCollider>();
		Make("SurfaceSplash", null);

		ControlScript global = Make("GlobalControl", null).AddComponent<ControlScript>();
		global.IceCreamVan = Host.Find("IceCreamVan");
		global.Van = Host.Find("Van");
		global.TruckB = Host.Find("TruckB");
		global.Bus = Host.Find("Bus");
		global.car1 = car;
		global.motorCycle = Host.Find("Bike");
		global.quadBike = Host.Find("Quad Bike");
		global.BikeCross = Host.Find("BikeCross");
		global.BikeScooter = Host.Find("BikeScooter");
		global.GameControls = controls;
		global.DrivingCam = Host.Find("DrivingCam");
		global.TruckCam = Host.Find("TruckCam");
		global.PlayerCam = Host.Find("PlayerCam");
		// mainCam is PlayerCam's transform; tireMarkObject comes from the TireMark prefab
		// registered in RegisterPrefabs.
		global.mainCam = global.PlayerCam.transform;
		global.tireMarkObject = ((GameObject)Resources.Load("TireMark")).transform;

		// Both GameControls get the same links, the same weapon array and the same fade sprite.
		foreach (GameControls gc in new[] { driveControls, playerControls })
		{
			Link(gc);
			gc.WeaponLists = weapons;
			gc.fadeScreen = fade;
		}
	}

	// A field's object has the field's name, but for these.
	static readonly Dictionary<string, string> objectNames = new Dictionary<string, string> {
		{ "player", "PlayerMain" }, { "Boat", "VehicleControl/Boat" }, { "Helicopter", "VehicleControl/Helicopter" },
		{ "BoostButton", "VehicleBoostButton" }, { "FlipButton", "VehicleFlipButton" }, { "BreakButton", "VehicleBreakButton" },
		{ "HornButton", "VehicleHornButton" }, { "car1T", "CarTrigger" }, { "motorCycleT", "BikeTrigger" },
		{ "quadBikeT", "QuadBikeTrigger" }, { "BikeCrossT", "BikeCrossTrigger" }, { "BikeScooterT", "BikeScooterTrigger" },
		{ "BusT", "BusTrigger" }, { "TruckBT", "TruckBTrigger" }, { "VanT", "VanTrigger" }, { "IceCreamVanT", "IceCreamVanTrigger" },
		{ "HellicopterT", "HelliTrigger" }, { "BoatT", "TrafficAndPeds/Block5/Dynamics/Boat/BoatTrigger" },
		{ "Charlie", "VehicleControl/Charlie" } };

	static void Link(GameControls gc)
	{
		// Each public GameObject field is set from Host.Find, using the mapped name or else the
		// field's own name; a name with no object leaves the field null.
		foreach (FieldInfo f in typeof(GameControls).GetFields())
			if (f.FieldType == typeof(GameObject))
			{
				string name;
				f.SetValue(gc, Host.Find(objectNames.TryGetValue(f.Name, out name) ? name : f.Name));
			}
	}

	/// <summary>A road vehicle with its seat, its collider child, two wheels and its own boarding trigger.</summary>
	static void Vehicle(string name, GameObject parent, string trigger, string seat, string collider, float x, float y, float z, float heading, GameControls controls)
	{
		// The Rigidbody lets VehicleParent's CanMove check isKinematic before each move step.
		GameObject v = Make(name, parent, x, y, z);
		v.AddComponent<BoxCollider>();
		v.AddComponent<Rigidbody>();
		v.AddComponent<VehicleParent>();
		// The seat sits 1.5 units above the vehicle's origin.
		Make(seat, v, x, y + 1.5f, z);
		if (collider != null)
			Make(collider, v).AddComponent<BoxCollider>();
		// Wheels are placed for heading 0: for the car at (30, 3.3, -10), WheelRL lands at (29.2,
		// 2.7, -11.2). The heading is set on the vehicle only after all children exist.
		Make("WheelRL", v, x - 0.8f, y - 0.6f, z - 1.2f).AddComponent<CarWheelScript>();
		Make("WheelRR", v, x + 0.8f, y - 0.6f, z - 1.2f).AddComponent<CarWheelScript>();
		// The child trigger is always named BoardTrigger; the trigger name tells which vehicle it
		// boards.
		Board(Make("BoardTrigger", v), trigger, controls);
		v.transform.rotation = Quaternion.Euler(0f, heading, 0f);
	}

	static void Board(GameObject go, string triggerName, GameControls controls)
	{
		go.AddComponent<BoxCollider>();
		// Every call in this file passes the ControlsGame GameControls as the player.
		VehicleTrigger t = go.AddComponent<VehicleTrigger>();
		t.triggerName = triggerName;
		t.player = controls;
	}

	static GameObject Weapon(string name, GameObject player, int damage, int clip, float reload, bool minigunPart)
	{
		GameObject w = Visible(name, player);
		WeaponLauncher launcher = w.AddComponent<WeaponLauncher>();
		// Launchers hit both Enemy and Limo tags, out to 60 units.
		launcher.TargetTag = new string[] { "Enemy", "Limo" };
		launcher.Damage = damage;
		launcher.Distance = 60f;
		launcher.AmmoMax = clip;
		launcher.ReloadTime = reload;
		if (minigunPart)
			Visible("minigun_part1", w);
		return w;
	}

	static FastSpawnObject Pooled(string prefab)
	{
		// Throws when the prefab is not registered, because the cast null then has no
		// GetComponent.
		return ((GameObject)Resources.Load(prefab)).GetComponent<FastSpawnObject>();
	}

	// ---- Resources ----

	static void RegisterPrefabs()
	{
		// All four pooled prefabs use IfAvailable with the default spawn count. The money bag gets
		// a PickupTrigger and no DamageManager; Limo is tagged Limo and has no EnemyAttack;
		// EnemyM1 and EnemyM3 are tagged Enemy and attack. Hit sounds are named prefab plus "Hit",
		// as in EnemyM1Hit.
		foreach (string name in new[] { "EnemyM1", "EnemyM3", "Limo", "dollarBills.3" })
		{
			GameObject go = Visible(name, null);
			go.AddComponent<BoxCollider>();
			go.AddComponent<FastSpawnObject>().spawnType = FastSpawn.SpawnType.IfAvailable;
			if (name == "dollarBills.3")
				go.AddComponent<PickupTrigger>();
			else
			{
				go.tag = name == "Limo" ? "Limo" : "Enemy";
				DamageManager damage = go.AddComponent<DamageManager>();
				damage.type = name == "Limo" ? "Limo" : "Enemy";
				damage.HitSound = Clips(name + "Hit");
				if (name != "Limo")
					go.AddComponent<EnemyAttack>();
			}
			Host.RegisterPrefab(name, go);
		}
		GameObject tireMark = Visible("TireMark", null);
		// The MeshFilter is needed because CarWheelScript gives each instance a new mesh through
		// it.
		tireMark.AddComponent<MeshFilter>();
		tireMark.AddComponent<TireMarkScript>();
		Host.RegisterPrefab("TireMark", tireMark);

		string[] both = { "PlayerMain", "ControlsGame" };
		// Intro lasts 10 seconds and carries five cutscene camera messages to PlayerMain.
		RegisterDialogue("Intro", 10f, new[] {
			new Dialogue.Message("PlayerMain", "onSetCutCameraPos", "Hero1", 1f), new Dialogue.Message("PlayerMain", "onSetCutCameraRot", "Hero1", 1f),
			new Dialogue.Message("PlayerMain", "onSetCutCameraPos", "Hero2", 4f), new Dialogue.Message("PlayerMain", "onSetCutCameraRot", "Hero3", 6f),
			new Dialogue.Message("PlayerMain", "onSetCutCameraRot", "Hero4", 8f) });
		// These three carry no messages of their own beyond the common ending.
		foreach (string name in new[] { "FreeRoam", "SkipIntro", "NoReport" })
			RegisterDialogue(name, 6f, null);
		// Bill1 to Bill4 end by sending OnSetMission with their mission number to PlayerMain.
		for (int mission = 1; mission <= 4; mission++)
			RegisterDialogue("Bill" + mission, 6f, null, new Dialogue.Message("PlayerMain", "OnSetMission", mission, -1f));
		string[] stages = { "Marcus1", "StartBigTruckMission", "Marcus2", "StartVanMission", "Marcus3", "StartHelliMission",
			"Marcus4", "StartBoatMission", "Marcus5", "StartSmithMission", "Bill5", "StartMeetingMission", "Marcus6", "StartArrestMission" };
		// Read in pairs: each dialogue at an even index sends the following entry to both
		// PlayerMain and ControlsGame, as Marcus1 sends StartBigTruckMission. The array must stay
		// even in length.
		for (int i = 0; i < stages.Length; i += 2)
			RegisterDialogue(stages[i], 6f, null, new Dialogue.Message(both[0], stages[i + 1], null, -1f), new Dialogue.Message(both[1], stages[i + 1], null, -1f));
		// Arrest ends by asking PlayerMain for the end screen.
		RegisterDialogue("Arrest", 6f, null, new Dialogue.Message("PlayerMain", "ShowEndScreen", null, -1f));
	}

	/// <summary>Every dialogue ends by giving the controls back, then sends its follow-up. PlayerMain, the
	/// one that reads the saved mission, hears the end last, so its marker choices stand.</summary>
	static void RegisterDialogue(string name, float length, Dialogue.Message[] during, params Dialogue.Message[] followUp)
	{
		// Each dialogue is its own object and is registered as a prefab under the dialogue's name,
		// not built into a scene.
		Dialogue d = new GameObject(name).AddComponent<Dialogue>();
		d.length = length;
		if (during != null)
			d.messages.AddRange(during);
		d.messages.Add(new Dialogue.Message("ControlsGame", "OnSetPlayDialogue", 0, -1f));
		d.messages.Add(new Dialogue.Message("PlayerMain", "OnSetPlayDialogue", 0, -1f));
		d.messages.Add(new Dialogue.Message("ControlsGame", "OnShowPlayerControls", null, -1f));
		d.messages.AddRange(followUp);
		Host.RegisterPrefab(name, d.gameObject);
	}
}
