/*
 * Each test drives the game through the host: it starts level 0, plays spans of time with at most
 * one input axis set to 1, then checks scene objects found by name or tag, the HUD data and the
 * global game state. The static helpers below wrap the most common steps: playing with one axis
 * held, leaving the start menu, surfacing and placing a boat. Several tests run more than one
 * scenario in turn, and each scenario opens with a fresh call to StartGame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each of the game's jobs, each playing level 0 as example/ builds it, through the host's frames and axes.
public class JobTests {
	/// <summary>
	/// Looked up by name on each access rather than kept, so it follows whatever object named
	/// Player exists at that moment.
	/// </summary>
	static Transform Player { get { return GameObject.Find("Player").transform; } }
	static HudData Hud { get { return GlobalData.Instance.GetComponent<HudData>(); } }
	static int Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	/// <summary>
	/// Every axis is cleared first, so an axis set by the previous call is no longer held; with
	/// axis left null the span plays with no input at all.
	/// </summary>
	static void Play(float seconds, string axis = null) {
		Host.axes.Clear();
		if (axis != null) Host.axes[axis] = 1;
		Host.Play(seconds);
	}

	/// <summary>
	/// One short span with no input runs before Submit is held for a second short span, which
	/// leaves the start menu for play.
	/// </summary>
	static void StartGame() {
		Level0.Start();
		Play(0.02f);
		Play(0.02f, "Submit");
	}

	/// <summary>
	/// ToggleSubmerge is held for only one short span, followed by a full second with no input for
	/// the change of depth to finish.
	/// </summary>
	static void Surface() {
		Play(0.02f, "ToggleSubmerge");
		Play(1);
	}

	/// <summary>
	/// Clones the spawner's own boat prefab at sea level, so a test can place a boat where it needs
	/// one without waiting for the spawn delay.
	/// </summary>
	static AIBoat BoatAt(float x, float z) {
		Transform prefab = Object.FindObjectOfType<BoatSpawner>().boatPrefab;
		return Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity).GetComponent<AIBoat>();
	}

	[Fact]
	public void Menus_start_the_game_show_game_over_after_the_delay_and_restart() {
		Level0.Start();
		Play(1);
		Assert.Equal(GlobalData.GameState.StartMenu, GlobalData.Instance.currentGameState);
		Play(0.1f, "Submit");
		Assert.True(GlobalData.Instance.InGame);
		Assert.Null(GameObject.Find("StartMenu"));
		Assert.NotNull(GameObject.Find("InGameCanvas"));

		// Clearing alive on the player's hull stands in for sinking: the game-over state follows
		// within 1.5 s, but the menu only appears after one more second.
		Player.GetComponentInChildren<Hull>().alive = false;
		Play(1.5f);
		Assert.Equal(GlobalData.GameState.GameOver, GlobalData.Instance.currentGameState);
		Assert.Null(GameObject.Find("GameOverMenu"));
		Play(1);
		Assert.NotNull(GameObject.Find("GameOverMenu"));
		Assert.Null(GameObject.Find("InGameCanvas"));
		Assert.Equal("Your score: 0", Hud.gameOverScore.text);

		Play(0.1f, "Submit");
		Assert.True(GlobalData.Instance.InStartMenu);
		Assert.NotNull(GameObject.Find("StartMenu"));
		Assert.NotNull(Player.GetComponentInChildren<Hull>());
	}

	[Fact]
	public void Submarine_thrusts_turns_coasts_and_surfaces_and_dives_smoothly() {
		StartGame();
		MovementController movement = Player.GetComponent<MovementController>();
		Play(2, "Accelerate");
		// Position and speed after 2 s of thrust are kept to show that, with no input, the
		// submarine still moves forward but slows.
		float z = Player.position.z, speed = movement.velocity.magnitude;
		Assert.True(z > 3);
		Play(1);
		Assert.True(Player.position.z > z + 1);
		Assert.True(movement.velocity.magnitude < speed);
		Play(1, "Rotate");
		Assert.True(Player.forward.x > 0.1f);

		Play(0.5f, "ToggleSubmerge");
		// Halfway through a dive the depth lies between the surface and the full depth of -4.
		Assert.InRange(Player.position.y, -3.5f, -0.5f);
		Play(2, "ToggleSubmerge");
		Assert.False(movement.submerged());
		Assert.Equal(0, Player.position.y);
		speed = movement.velocity.magnitude;
		Play(1, "Accelerate");
		Assert.True(movement.velocity.magnitude < speed);

		Play(1.1f, "ToggleSubmerge");
		Assert.True(movement.submerged());
		Assert.Equal(-4, Player.position.y);
	}

	[Fact]
	public void Stations_send_waves_to_near_stations_that_travel_end_and_go() {
		Level0.Start();
		Play(5);
		Assert.Equal(0, Tagged("EnemyWave"));

		Play(0.02f, "Submit");
		Play(5);
		Wave wave = GameObject.FindGameObjectsWithTag("EnemyWave")[0].GetComponent<Wave>();
		// A wave's destination sits 6 above its target station, so 6 is taken off before matching
		// it against station positions.
		Vector3 destination = wave.destination - new Vector3(0, 6, 0);
		Assert.Contains(GameObject.FindGameObjectsWithTag("Station"), s => Vector3.Distance(s.transform.position, destination) < 0.01f);
		Vector3 head = wave.headPos;
		Play(0.5f);
		// A head that moves more than 7 in 0.5 s travels faster than 14 units per second.
		Assert.True(Vector3.Distance(wave.headPos, head) > 7);
		Play(20);
		Assert.True(wave == null);
	}

	[Fact]
	public void Intercepting_a_station_wave_surfaced_fills_the_buffer_and_bar_and_raises_signal_and_scan() {
		StartGame();
		Play(25);
		Assert.Equal(0, Hud.buffer);
		Surface();
		// Waits up to 30 s for the first interception, then one more second so the buffer passes 5
		// and the bar shows at least one mark.
		for (int i = 0; i < 30 && Hud.buffer == 0; i++) Play(1);
		Play(1);
		Assert.InRange(Hud.buffer, 5, 100);
		// The bar holds one '|' per 5 of buffer, rounded down: 100 gives 20 marks, and anything
		// below 5 gives an empty bar.
		Assert.Equal((int)(Hud.buffer / 5), Hud.bufferBar.text.Length);
		Assert.True(Player.GetComponent<AudioSource>().volume > 0.2f);
		Assert.True(GameObject.Find("ScanCircle").transform.localScale.x > 7.5f);

		// Amounts beyond the range clamp the buffer to 0 and 100.
		Hud.UpdateBuffer(500);
		Assert.Equal(100, Hud.buffer);
		Assert.Equal(new string('|', 20), Hud.bufferBar.text);
		Hud.UpdateBuffer(-500);
		Assert.Equal(0, Hud.buffer);
		Assert.Equal("", Hud.bufferBar.text);
	}

	[Fact]
	public void Transmitting_home_drains_the_buffer_into_a_wave_whose_arrival_scores_what_it_carried() {
		StartGame();
		Surface();
		Play(1, "Transmit");
		Assert.Equal(0, Tagged("PlayerWave"));

		Hud.UpdateBuffer(30);
		// Transmitting while submerged neither sends a wave nor drains the buffer.
		Play(0.02f, "ToggleSubmerge");
		Play(1, "Transmit");
		Assert.Equal(0, Tagged("PlayerWave"));
		Assert.Equal(30, Hud.buffer);
		Surface();

		Play(1, "Transmit");
		Assert.Equal(1, Tagged("PlayerWave"));
		// One second of transmitting drains about 15 of the 30, and two more seconds empty the
		// buffer.
		Assert.InRange(Hud.buffer, 14, 16);
		Play(2, "Transmit");
		Assert.Equal(0, Hud.buffer);
		Play(5);
		Assert.Equal(0, Tagged("PlayerWave"));
		Assert.Equal(30, Hud.score, 1);
		Assert.Equal("30", Hud.scoreValue.text);
	}

	[Fact]
	public void Boats_arrive_at_the_spawn_point_after_the_delay_and_each_interval() {
		StartGame();
		Play(24.9f);
		Assert.Empty(Host.All<AIBoat>());
		Play(0.2f);
		AIBoat boat = Host.All<AIBoat>().Single();
		Assert.True(Vector3.Distance(boat.transform.position, GameObject.Find("SpawnPoint").transform.position) < 1);
		Play(20);
		Assert.Equal(2, Host.All<AIBoat>().Count());
	}

	[Fact]
	public void Boats_find_the_player_near_by_radar_and_by_its_transmission_sound_the_alarm_and_fire() {
		StartGame();
		// A boat 9 units along z finds the player by radar, sounds its alarm and fires a torpedo
		// at it.
		AIBoat boat = BoatAt(0, 9);
		Play(0.1f);
		Assert.True(boat.GetComponent<AudioSource>().isPlaying);
		Play(3);
		Assert.Same(Player, Host.All<Torpedo>().Single().target);

		StartGame();
		// At 30 units the boat moves away without an alarm until the player surfaces.
		boat = BoatAt(0, 30);
		Play(7);
		Assert.True(Vector3.Distance(boat.transform.position, new Vector3(0, 0, 30)) > 5);
		Assert.False(boat.GetComponent<AudioSource>().isPlaying);
		Surface();
		Play(6);
		Assert.True(boat.GetComponent<AudioSource>().isPlaying);

		StartGame();
		Surface();
		boat = BoatAt(0, -45);
		// Only the nearer boat hears the transmission; it records the player's position but fires
		// nothing.
		AIBoat farBoat = BoatAt(80, -45);
		Hud.UpdateBuffer(50);
		Play(1);
		Assert.False(boat.GetComponent<AudioSource>().isPlaying);
		Play(2, "Transmit");
		Assert.True(boat.GetComponent<AudioSource>().isPlaying);
		Assert.False(farBoat.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(Player.position, boat.lastKnownPosition);
		Assert.Empty(Host.All<Torpedo>());
	}

	[Fact]
	public void Torpedoes_sink_hulls_hulls_sink_on_boats_and_the_island_and_explosions_clear() {
		StartGame();
		Transform prefab = BoatAt(0, 200).torpedoPrefab;
		// A torpedo launched close by sinks the player's hull and leaves two explosions, both gone
		// within a second.
		Torpedo torpedo = Object.Instantiate(prefab, new Vector3(3, -4, -15), Quaternion.identity).GetComponent<Torpedo>();
		torpedo.target = Player;
		Play(2);
		Assert.Null(Player.GetComponentInChildren<Hull>());
		Assert.True(torpedo == null);
		Assert.Equal(2, Host.All<Explosion>().Count());
		Play(1);
		Assert.Empty(Host.All<Explosion>());

		StartGame();
		// A torpedo with nothing near explodes by itself after about 3 s, and the player keeps its
		// hull.
		torpedo = Object.Instantiate(prefab, new Vector3(0, -4, 300), Quaternion.identity).GetComponent<Torpedo>();
		torpedo.target = Player;
		Play(2.9f);
		Assert.Empty(Host.All<Explosion>());
		Play(0.2f);
		Assert.True(torpedo == null);
		Assert.Single(Host.All<Explosion>());
		Assert.NotNull(Player.GetComponentInChildren<Hull>());

		StartGame();
		Surface();
		// A boat placed 2 units from the surfaced player sinks both hulls on contact.
		AIBoat boat = BoatAt(0, 2);
		Play(0.1f);
		Assert.Null(Player.GetComponentInChildren<Hull>());
		Assert.Null(boat.GetComponentInChildren<Hull>());

		StartGame();
		Player.position = new Vector3(-50, -4, 10);
		Play(0.1f);
		Assert.Null(Player.GetComponentInChildren<Hull>());
	}

	[Fact]
	public void Camera_holds_the_menu_view_then_follows_above_and_behind_the_player() {
		Level0.Start();
		Play(1);
		Transform camera = GameObject.Find("Main Camera").transform;
		Assert.Same(GameObject.Find("MenuView").transform, camera.parent);
		Play(0.02f, "Submit");
		Play(3, "Accelerate");
		Assert.Null(camera.parent);
		// The camera settles about 20 above and 10 behind the player along z.
		Assert.True(Vector3.Distance(camera.position, Player.position + new Vector3(0, 20, -10)) < 1.5f);
	}

	[Fact]
	public void Scene_animation_scrolls_water_spins_buoy_and_rotors_and_turns_the_capsule_boat() {
		Level0.Start();
		Transform buoy = GameObject.Find("Buoy").transform;
		Transform rotor = BoatAt(0, 200).GetComponentInChildren<Rotor>().transform;
		Material water = GameObject.Find("Water").GetComponent<Renderer>().material;
		Play(0.02f);
		// The rotor's axis is read from its local rotation, so only its own spin counts and not
		// any turn of the boat.
		Vector3 buoyRight = buoy.right, rotorRight = rotor.localRotation * new Vector3(1, 0, 0), offset = water.GetTextureOffset("_DetailAlbedoMap");
		Play(1);
		// The detail texture offset scrolls by 1.6 in x and 0.6 in y for each second played.
		Assert.Equal(1.6f, water.GetTextureOffset("_DetailAlbedoMap").x - offset.x, 3);
		Assert.Equal(0.6f, water.GetTextureOffset("_DetailAlbedoMap").y - offset.y, 3);
		Assert.True(Vector3.Distance(buoy.right, buoyRight) > 0.5f);
		Assert.True(Vector3.Distance(rotor.localRotation * new Vector3(1, 0, 0), rotorRight) > 0.1f);
		Assert.True(Vector3.Distance(GameObject.Find("CapsuleBoat").transform.forward, new Vector3(0, -1, 0)) < 0.01f);
	}
}
