// Plays the engine's part: builds one scene in code, runs a frame for each line of input and prints what came of it.
using System;
using System.Linq;
using UnityEngine;

public class Program {
	static void Main (string[] args) {
		// The second argument names the level, "Level2" when it is absent. The third is parsed
		// into RuntimePlatform without regard to case, so "android" gives Android, and an unknown
		// name throws.
		Application.loadedLevelName = args.Length > 1 ? args [1] : "Level2";
		if (args.Length > 2)
			Application.platform = (RuntimePlatform)Enum.Parse (typeof (RuntimePlatform), args [2], true);
		new GameObject ("HudCamera").AddComponent<AudioScript> ();
		GameObject player = new GameObject ("player");
		// The printed line reports the first of these names, in this order, that
		// Animation.IsPlaying confirms, or "none".
		string[] clips = { "idle", "walk", "walk2", "run", "Run 2" };
		Animation animation = player.AddComponent<Animation> ();
		foreach (string clip in clips)
			animation.AddClip (new AnimationClip (), clip);
		player.AddComponent<CharacterController> ();
		player.AddComponent<Rigidbody> ();
		GameObject stick = new GameObject ("stick");
		// The position is in screen fractions. GUITexture.HitTest scales it by 800x600 to (80,
		// 90), and the ±40 inset makes the hit box x 40–120, y 50–130.
		stick.transform.position = new Vector3 (0.1f, 0.15f, 0);
		stick.AddComponent<GUITexture> ().pixelInset = new Rect (-40, -40, 80, 80);
		// Only an exact first argument "touch" picks the touch stick. Any other value, or no
		// argument at all, gets the mouse stick.
		if (args.Length > 0 && args [0] == "touch")
			stick.AddComponent<PlayerJoyStick> ().player = player.transform;
		else
			stick.AddComponent<PlayerJoyStickMouse> ().player = player.transform;
		ArrowMovement arrow = new GameObject ("arrow").AddComponent<ArrowMovement> ();
		arrow.target = new GameObject ("target").transform;
		arrow.target.position = new Vector3 (0, 0, 5);
		HitAndRun road = new GameObject ("road").AddComponent<HitAndRun> ();
		road.player = player;
		road.levelFailed = new GameObject ("LevelFailed");
		road.levelFailed.SetActive (false);
		GameObject truck = new GameObject ("truck");
		// The tag goes on the truck, while the collider sits on its child body, whose own tag
		// stays "Untagged".
		truck.tag = "HeavyTruck";
		GameObject body = new GameObject ("body");
		body.transform.parent = truck.transform;
		Collider collider = body.AddComponent<Collider> ();
		// Only these three objects get Start, once before any input, and Update once per input
		// line. The player, target and truck get no messages.
		GameObject[] scripted = { stick, arrow.gameObject, road.gameObject };
		foreach (GameObject g in scripted)
			g.SendMessage ("Start");

		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] w = line.Split (' ');
			// number(i) parses word i as a float. A missing word or a non-number throws and ends
			// the run.
			Func<int, float> number = i => float.Parse (w [i]);
			// Both flags are recomputed on every line. So "mouse down 80 90" presses for one
			// frame, and any next line, even "mouse move 80 130", clears it.
			Input.buttonDown = w [0] == "mouse" && w [1] == "down";
			Input.buttonUp = w [0] == "mouse" && w [1] == "up";
			if (w [0] == "mouse")
				Input.mousePosition = new Vector3 (number (2), number (3), 0);
			else if (w [0] == "touch" && w [1] == "none")
				Input.touches = new Touch[0];
			else if (w [0] == "touch") {
				// "touch moved 120 150 1" gives phase Moved, position (120, 150) and fingerId 1.
				// The fifth word is optional and defaults to 0, and this single touch replaces any
				// earlier ones.
				Input.touches = new Touch[] { new Touch { phase = (TouchPhase)Enum.Parse (typeof (TouchPhase), w [1], true), position = new Vector2 (number (2), number (3)), fingerId = w.Length > 4 ? int.Parse (w [4]) : 0 } };
				Input.mousePosition = Input.touches [0].position;
			}
			else if (w [0] == "target")
				arrow.target.position = new Vector3 (number (1), number (2), number (3));
			else if (w [0] == "truck")
				road.gameObject.SendMessage ("OnTriggerEnter", collider);
			else if (w [0] == "pause" || w [0] == "resume")
				StaticVariables.game_Pause = w [0] == "pause";
			foreach (GameObject g in scripted)
				g.SendMessage ("Update");
			Console.WriteLine ("stick {0} player {1} facing {2} playing {3} arrow {4} failed {5}", stick.transform.position, player.transform.position, player.transform.forward, clips.FirstOrDefault (animation.IsPlaying) ?? "none", arrow.transform.forward, road.levelFailed.activeSelf);
		}
	}
}
