/*
 * Builds the game's only level in code and starts it: Start names two layers, registers Build as
 * level 0 and has Host load it. Build first makes the explosion, wave, torpedo and boat and turns
 * each into a prefab, so that objects made later can hold the earlier prefabs in fields. It then
 * makes the live scene: GlobalData with its menus and HUD texts, the player, home base, stations,
 * boat spawner, camera and scenery. Along the way it sets their numbers and links components
 * through fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Level 0: the objects and fields that the game's one scene would hold, built in code for the host.
public static class Level0 {
	// What the host does before the first frame: names the layers, registers level 0 and loads it.
	public static void Start() {
		// Build puts the boat's Interceptor collider on layer 9 and the player's on layer 8.
		Host.layers[8] = "PlayerInterceptor";
		Host.layers[9] = "EnemyInterceptor";
		Host.levels[0] = Build;
		// Host.Load runs Build at once, so Build must be registered first; loading also seeds
		// Random with 0, which makes runs repeat.
		Host.Load(0);
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are taken in the parent's space, or in
	/// world space when there is no parent.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Callers that pass no layer put the object on layer 0; only the two Interceptor calls use
	/// another layer.
	/// </summary>
	static void AddCollider(GameObject go, float radius, int layer = 0) {
		go.layer = layer;
		go.AddComponent<SphereCollider>().radius = radius;
	}

	static Text AddText(string name, GameObject parent, string text) {
		Text t = Make(name, 0, 0, 0, parent.transform).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// The player, the home base and each station all get the same wave prefab and an offsetY of 6.
	/// </summary>
	static void AddTransmitter(GameObject go, Transform wavePrefab) {
		Transmitter t = go.AddComponent<Transmitter>();
		t.WavePrefab = wavePrefab;
		t.offsetY = 6;
	}

	/// <summary>
	/// Hull and its 1.5 collider go on a child, apart from any Interceptor, and the status line
	/// reports hull=False once that child is gone.
	/// </summary>
	static void AddHull(GameObject parent, Transform explosionPrefab) {
		GameObject hull = Make("Hull", 0, 0, 0, parent.transform);
		hull.AddComponent<Hull>().explosionPrefab = explosionPrefab;
		AddCollider(hull, 1.5f);
		hull.AddComponent<Renderer>();
	}

	public static void Build() {
		// Prefabs
		GameObject explosion = Make("Explosion", 0, 0, 0);
		explosion.AddComponent<Explosion>();
		explosion.AddComponent<ParticleSystem>().duration = 1;
		// Prefab takes the object and its children out of the scene list, so the prefab itself
		// gets no Awake or frames and Find misses it; Instantiate adds its copies back.
		Transform explosionPrefab = Host.Prefab(explosion);

		GameObject wave = Make("Wave", 0, 0, 0);
		// Copies keep this tag, which the status line counts.
		wave.tag = "EnemyWave";
		wave.AddComponent<Wave>();
		wave.AddComponent<Renderer>();
		Transform wavePrefab = Host.Prefab(wave);

		GameObject torpedo = Make("Torpedo", 0, 0, 0);
		Torpedo t = torpedo.AddComponent<Torpedo>();
		t.lifetime = 3;
		t.startSpeed = 10;
		t.maxSpeed = 16;
		t.acceleration = 4;
		t.rotationSpeed = 30;
		t.explosionPrefab = explosionPrefab;
		AddCollider(torpedo, 0.4f);
		Transform torpedoPrefab = Host.Prefab(torpedo);

		GameObject boat = Make("Boat", 0, 0, 0);
		AIBoat ai = boat.AddComponent<AIBoat>();
		ai.patrolWaypoints = new Vector3[0];
		ai.subScanRadius = 12;
		ai.maxTravelRadius = 30;
		ai.torpedoPrefab = torpedoPrefab;
		boat.AddComponent<NavMeshAgent>().speed = 4;
		boat.AddComponent<AudioSource>();
		boat.AddComponent<InterceptPlayer>();
		AddHull(boat, explosionPrefab);
		BoatRadar radar = Make("Radar", 0, 1, 0, boat.transform).AddComponent<BoatRadar>();
		radar.overScanRange = 40;
		radar.overScanAngle = 20;
		radar.rotateSpeed = 60;
		AddCollider(Make("Interceptor", 0, 0, 0, boat.transform), 8, 9);
		Make("Rotor", 0, 2, 0, boat.transform).AddComponent<Rotor>();
		// The boat becomes a prefab only after its children exist, since Prefab removes the whole
		// tree under it.
		Transform boatPrefab = Host.Prefab(boat);

		// GlobalData and its menus
		GameObject global = Make("GlobalData", 0, 0, 0);
		GlobalData data = global.AddComponent<GlobalData>();
		HudData hud = global.AddComponent<HudData>();
		Make("EventSystem", 0, 0, 0, global.transform).AddComponent<EventSystem>();
		GameObject startMenu = Make("StartMenu", 0, 0, 0, global.transform);
		data.startMenu = startMenu.transform;
		data.startButton = Make("StartButton", 0, 0, 0, startMenu.transform).AddComponent<Button>();
		GameObject canvas = Make("InGameCanvas", 0, 0, 0, global.transform);
		// GameObject.Find skips inactive objects, so at first the status line lists only
		// StartMenu.
		canvas.SetActive(false);
		data.inGameCanvas = canvas.transform;
		hud.bufferBar = AddText("BufferBar", canvas, "||||||||||||||||||||");
		hud.scoreValue = AddText("Score", canvas, "0");
		GameObject gameOver = Make("GameOverMenu", 0, 0, 0, global.transform);
		gameOver.SetActive(false);
		data.gameOverMenu = gameOver.transform;
		data.gameoverButton = Make("RestartButton", 0, 0, 0, gameOver.transform).AddComponent<Button>();
		hud.gameOverScore = AddText("GameOverScore", gameOver, "");

		// The Player, submerged, facing +z
		GameObject player = Make("Player", 0, 0, 0);
		MovementController movement = player.AddComponent<MovementController>();
		movement.surfaceY = 0;
		movement.submergedY = -4;
		movement.friction = 0.98f;
		movement.angularFriction = 0.95f;
		movement.maxAngularAcceleration = 60;
		player.AddComponent<InterceptEnemy>();
		PlayerTransmitter transmitter = player.AddComponent<PlayerTransmitter>();
		transmitter.hudData = hud;
		AddTransmitter(player, wavePrefab);
		player.AddComponent<AudioSource>().volume = 0;
		AddHull(player, explosionPrefab);
		AddCollider(Make("Interceptor", 0, 0, 0, player.transform), 8, 8);
		Make("ScanCircle", 0, 0, 0, player.transform).AddComponent<CircleScanHighlight>();

		// Home base and stations, two of them with the Player's start between them
		GameObject home = Make("HomeBase", 0, 0, -60);
		AddTransmitter(home, wavePrefab);
		// AddTransmitter put the Transmitter on the home object itself, so GetComponent there
		// finds it.
		transmitter.homeBase = home.GetComponent<Transmitter>();
		foreach (Vector3 p in new[] { new Vector3(-30, 0, 0), new Vector3(30, 0, 0), new Vector3(0, 0, -30), new Vector3(0, 0, 40) }) {
			GameObject station = Make("Station", p.x, p.y, p.z);
			station.tag = "Station";
			station.AddComponent<StationTransmitter>();
			AddTransmitter(station, wavePrefab);
		}
		StationManager stations = Make("StationManager", 0, 0, 0).AddComponent<StationManager>();
		stations.transmitInterval = 3;
		stations.transmitIntervalSpread = 1;

		GameObject spawner = Make("BoatSpawner", 0, 0, 60);
		BoatSpawner spawning = spawner.AddComponent<BoatSpawner>();
		spawning.startDelay = 5;
		spawning.spawnInterval = 20;
		spawning.boatPrefab = boatPrefab;
		Make("SpawnPoint", 0, 0, 0, spawner.transform);

		// Camera and scenery
		GameObject menuView = Make("MenuView", 0, 30, -50);
		CameraScript camera = Make("Main Camera", 0, 30, -50).AddComponent<CameraScript>();
		camera.goal = player.transform;
		camera.height = 20;
		camera.startMenuGoal = menuView.transform;
		camera.startMenuHeight = 20;
		GameObject water = Make("Water", 0, 0, 0);
		water.AddComponent<AnimateWater>();
		water.AddComponent<Renderer>();
		GameObject island = Make("Island", -60, 0, 10);
		island.AddComponent<Terrain>();
		AddCollider(island, 10);
		Make("Buoy", 10, 0, 10).AddComponent<Spinning>();
		Make("CapsuleBoat", 20, 0, -20).AddComponent<capsuleboatrotation>();
	}
}
