/*
 * Exercises the game scripts on UnityEngine objects built in code. Each test creates the objects
 * it needs, sends Start and Update through SendMessage, and asserts on positions, facing, playing
 * animation and flags. xUnit makes a new instance for every test, so the player and stick fields
 * start fresh. The constructor resets the static input, pause, platform and level state, which
 * outlives a single test. Frame and Mouse set input and then run one stick Update, while Hit and
 * Road assemble the truck-collision setup.
 */
using UnityEngine;
using Xunit;

public class ScriptTests {
	GameObject player = Player ();
	GameObject stick = new GameObject ("stick");
	/// <summary>
	/// The stick's rest position. With the 800x600 screen and the ±40 inset, its hit box spans x
	/// 40–120 and y 50–130 and is centred on (80, 90).
	/// </summary>
	Vector3 origin = new Vector3 (0.1f, 0.15f, 0);

	public ScriptTests () {
		Input.touches = new Touch[0];
		Input.mousePosition = new Vector3 ();
		StaticVariables.game_Pause = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.loadedLevelName = "";
		new GameObject ("HudCamera").AddComponent<AudioScript> ();
		stick.transform.position = origin;
		stick.AddComponent<GUITexture> ().pixelInset = new Rect (-40, -40, 80, 80);
	}

	static GameObject Player () {
		GameObject player = new GameObject ("player");
		Animation animation = player.AddComponent<Animation> ();
		foreach (string clip in new string[] { "idle", "walk", "walk2", "run", "Run 2" })
			animation.AddClip (new AnimationClip (), clip);
		player.AddComponent<CharacterController> ();
		player.AddComponent<Rigidbody> ();
		return player;
	}

	static Touch Finger (float x, float y, TouchPhase phase = TouchPhase.Moved, int fingerId = 0) {
		return new Touch { position = new Vector2 (x, y), phase = phase, fingerId = fingerId };
	}

	/// <summary>
	/// Replaces every touch for one frame, so Frame() with no arguments means no finger is down. It
	/// leaves the mouse button flags as they were.
	/// </summary>
	void Frame (params Touch[] touches) {
		Input.touches = touches;
		stick.SendMessage ("Update");
	}

	/// <summary>
	/// Each call overwrites both button flags, so a press or release lasts exactly one frame.
	/// </summary>
	void Mouse (float x, float y, bool down = false, bool up = false) {
		Input.mousePosition = new Vector3 (x, y, 0);
		Input.buttonDown = down;
		Input.buttonUp = up;
		stick.SendMessage ("Update");
	}

	/// <summary>
	/// The tolerance absorbs float rounding from the quaternion maths behind forward.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True (Vector3.Distance (expected, actual) < 0.001f, expected + " but was " + actual);
	}

	/// <summary>
	/// Only the parent carries the tag, while the returned collider's own object stays "Untagged".
	/// </summary>
	static Collider Hit (string tag) {
		GameObject truck = new GameObject ("truck");
		truck.tag = tag;
		GameObject body = new GameObject ("body");
		body.transform.parent = truck.transform;
		return body.AddComponent<Collider> ();
	}

	/// <summary>
	/// LevelFailed starts inactive, so a test can see it switch on.
	/// </summary>
	HitAndRun Road (GameObject target) {
		HitAndRun road = new GameObject ("road").AddComponent<HitAndRun> ();
		road.player = target;
		road.levelFailed = new GameObject ("LevelFailed");
		road.levelFailed.SetActive (false);
		return road;
	}

	[Fact]
	public void TruckHitFailsTheLevel () {
		HitAndRun road = Road (player);
		road.gameObject.SendMessage ("OnTriggerEnter", Hit ("HeavyTruck"));
		Assert.True (player.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (road.levelFailed.activeSelf);
	}

	[Fact]
	public void TruckHitInLevel1FindsTheChildRigidbodyAndOtherTagsAreIgnored () {
		// The Rigidbody sits on a child of the target, which the test expects to be found and made
		// kinematic in Level1. A "Car" hit beforehand must change nothing.
		GameObject rider = new GameObject ("rider");
		GameObject body = new GameObject ("body");
		body.transform.parent = rider.transform;
		Rigidbody rigidbody = body.AddComponent<Rigidbody> ();
		HitAndRun road = Road (rider);
		Application.loadedLevelName = "Level1";
		road.gameObject.SendMessage ("OnTriggerEnter", Hit ("Car"));
		Assert.False (rigidbody.isKinematic || road.levelFailed.activeSelf);
		road.gameObject.SendMessage ("OnTriggerEnter", Hit ("HeavyTruck"));
		Assert.True (rigidbody.isKinematic);
		Assert.True (road.levelFailed.activeSelf);
	}

	[Fact]
	public void ArrowFacesAndFollowsItsTarget () {
		ArrowMovement arrow = new GameObject ("arrow").AddComponent<ArrowMovement> ();
		arrow.target = new GameObject ("target").transform;
		// The target is at distance 5 from the origin, so the expected unit facing is (3/5, 0,
		// 4/5). A single Update is expected to face it fully.
		arrow.target.position = new Vector3 (3, 0, 4);
		arrow.gameObject.SendMessage ("Start");
		arrow.gameObject.SendMessage ("Update");
		Near (new Vector3 (0.6f, 0, 0.8f), arrow.transform.forward);
		arrow.target.position = new Vector3 (-5, 0, 0);
		arrow.gameObject.SendMessage ("Update");
		Near (new Vector3 (-1, 0, 0), arrow.transform.forward);
	}

	[Fact]
	public void TouchStickWalksAndTurnsThePlayerThenIdles () {
		stick.AddComponent<PlayerJoyStick> ().player = player.transform;
		stick.SendMessage ("Start");
		// The touch begins at the stick's centre, inside its hit box.
		Frame (Finger (80, 90, TouchPhase.Began));
		Assert.True (StaticVariables.isTouchPressed);
		// The finger moves (40, 60), about 72 pixels, yet the stick is expected exactly 0.05 from
		// rest.
		Frame (Finger (120, 150));
		Assert.Equal (0.05f, Vector3.Distance (origin, stick.transform.position), 4);
		Assert.True (player.transform.position.z > 0 && player.transform.forward.x > 0);
		Assert.True (player.transform.animation.IsPlaying ("walk"));
		// With no touches, the stick is expected back at rest, idle, and unpressed.
		Frame ();
		Assert.Equal (origin, stick.transform.position);
		Assert.True (player.transform.animation.IsPlaying ("idle"));
		Assert.False (StaticVariables.isTouchPressed);
	}

	[Fact]
	public void TouchStickIgnoresTouchesWhilePaused () {
		stick.AddComponent<PlayerJoyStick> ().player = player.transform;
		stick.SendMessage ("Start");
		// Pause is set after Start but before any touch, and neither stick nor player may move.
		StaticVariables.game_Pause = true;
		Frame (Finger (80, 90, TouchPhase.Began));
		Frame (Finger (80, 120));
		Assert.Equal (origin, stick.transform.position);
		Assert.Equal (new Vector3 (), player.transform.position);
	}

	[Fact]
	public void TouchStickFollowsItsOwnFingerBesideAnother () {
		stick.AddComponent<PlayerJoyStick> ().player = player.transform;
		stick.SendMessage ("Start");
		// Finger 1 at (600, 300) lies outside the hit box and is listed first, so only finger 0
		// should drive the stick. Once finger 0 is gone, the stick returns to rest.
		Frame (Finger (600, 300, TouchPhase.Began, 1), Finger (80, 90, TouchPhase.Began));
		Frame (Finger (600, 300, TouchPhase.Stationary, 1), Finger (80, 120));
		Assert.True (player.transform.position.z > 0);
		Frame (Finger (80, 120));
		Assert.NotEqual (origin, stick.transform.position);
		Frame (Finger (600, 300, TouchPhase.Began, 1));
		Assert.Equal (origin, stick.transform.position);
	}

	[Fact]
	public void MouseStickWalksBacksUpAndIdles () {
		stick.AddComponent<PlayerJoyStickMouse> ().player = player.transform;
		stick.SendMessage ("Start");
		// Pressing at the centre and then moving 40 pixels up walks forward. Two frames at 50
		// pixels below the centre are expected to back the player up with "walk2".
		Mouse (80, 90, down: true);
		Mouse (80, 130);
		float z = player.transform.position.z;
		Assert.True (z > 0);
		Assert.True (player.transform.animation.IsPlaying ("walk"));
		Mouse (80, 40);
		Mouse (80, 40);
		Assert.True (player.transform.position.z < z);
		Assert.True (player.transform.animation.IsPlaying ("walk2"));
		Mouse (80, 40, up: true);
		Assert.Equal (origin, stick.transform.position);
		Assert.True (player.transform.animation.IsPlaying ("idle"));
	}

	[Fact]
	public void MouseStickOnAndroidFollowsTheTouchUntilItsFingerLifts () {
		// On Android no mouse flags are set; the test expects the stick to follow the touch with
		// fingerId 3 (39 pixels up) until its Ended phase.
		Application.platform = RuntimePlatform.Android;
		stick.AddComponent<PlayerJoyStickMouse> ().player = player.transform;
		stick.SendMessage ("Start");
		Frame (Finger (80, 90, TouchPhase.Began, 3));
		Frame (Finger (80, 129, TouchPhase.Moved, 3));
		Assert.True (player.transform.position.z > 0);
		Assert.True (player.transform.animation.IsPlaying ("walk"));
		Frame (Finger (80, 129, TouchPhase.Ended, 3));
		Assert.Equal (origin, stick.transform.position);
		Assert.True (player.transform.animation.IsPlaying ("idle"));
	}
}
