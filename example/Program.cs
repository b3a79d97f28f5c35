/*
 * Plays level 0 from standard input: each line gives seconds of game time and axis values, which
 * replace Host.axes before Host.Play runs the frames. A line that does not parse goes to standard
 * error and changes nothing; Status prints the scene after loading and after each played line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host's part: loads level 0 and plays it from keys on standard input, one line `SECONDS [Axis=value ...]`
// at a time, printing a status line for a screen after loading and after each line.
Level0.Start();
Console.WriteLine(Status());
for (string line; (line = Console.ReadLine()) != null;) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	Dictionary<string, float> axes = new Dictionary<string, float>();
	float seconds = 0;
	// The first word must be a number in invariant format, so an empty line or 1,5 fails, while
	// 1.5 Horizontal=1 parses.
	bool parsed = words.Length > 0 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
	foreach (string[] axis in words.Skip(1).Select(w => w.Split('=')))
		parsed &= axis.Length == 2 && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) && axes.TryAdd(axis[0], value);
	if (!parsed) {
		Console.Error.WriteLine("skipped, not `SECONDS [Axis=value ...]`: " + line);
		continue;
	}
	// Axes missing from the line fall back to 0 for its frames.
	Host.axes.Clear();
	foreach (var axis in axes) Host.axes[axis.Key] = axis.Value;
	// Play rounds seconds to 0.02 s frames: 1 plays 50 frames, while 0.01 gives 0.5, which rounds
	// to 0 and plays none.
	Host.Play(seconds);
	Console.WriteLine(Status());
}

static string Number(float value) { return value.ToString("0.0", CultureInfo.InvariantCulture); }
static string Position(GameObject go) { Vector3 p = go.transform.position; return $"({Number(p.x)},{Number(p.y)},{Number(p.z)})"; }

static string Status() {
	Transform player = GameObject.Find("Player").transform;
	HudData hud = Host.All<HudData>().First();
	string menus = string.Join(",", new[] { "StartMenu", "InGameCanvas", "GameOverMenu" }.Where(m => GameObject.Find(m) != null));
	string status = $"t={Time.time.ToString("0.00", CultureInfo.InvariantCulture)} state={GlobalData.Instance.currentGameState} menu={menus}"
		+ $" player={Position(player.gameObject)} submerged={player.GetComponent<MovementController>().submerged()}"
		+ $" hull={player.GetComponentInChildren<Hull>() != null} buffer={Number(hud.buffer)} bar={hud.bufferBar.text}"
		+ $" signal={Number(player.GetComponent<AudioSource>().volume)} scan={Number(GameObject.Find("ScanCircle").transform.localScale.x)}"
		+ $" score={hud.scoreValue.text} enemyWaves={GameObject.FindGameObjectsWithTag("EnemyWave").Length}"
		+ $" playerWaves={GameObject.FindGameObjectsWithTag("PlayerWave").Length} boats={Host.All<AIBoat>().Count()}"
		+ $" alerts={Host.All<AIBoat>().Count(b => b.GetComponent<AudioSource>().isPlaying)} torpedoes={Host.All<Torpedo>().Count()}"
		+ $" explosions={Host.All<Explosion>().Count()} camera={Position(GameObject.Find("Main Camera"))}";
	// The game-over text is appended only while GameOverMenu is active.
	return GameObject.Find("GameOverMenu") ? status + $" over=\"{hud.gameOverScore.text}\"" : status;
}
