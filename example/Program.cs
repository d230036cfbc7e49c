// The start: the host's part. It builds the five scenes in code, with just the objects that the
// scripts look up or have wired, runs frames, and reads typed commands from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs until standard input ends or something sets Engine.quit, as Application.Quit does. Each
/// line is one command.
/// </summary>
public static class Program {

	public static void Main () {
		Setup ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) Run (line);
	}

	public static void Setup () {
		// The list order gives the build indices 0 to 4 that Engine.active, LoadLevel and
		// LoadScene(int) use, so reordering it changes which scene each index opens.
		Engine.scenes = new[] { ("splash", (Action)Splash), ("mainmenu", MainMenu), ("VehicleSelection", Vehicles),
			("levelSelection", LevelSelection), ("gameplay", Gameplay) }.ToList ();
		Engine.Load (0);
	}

	public static void Run (string line) {
		// Empty entries are dropped, so a blank line gives an empty array, FirstOrDefault yields
		// null, and the null case ignores it.
		var word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault ()) {
		case "wait":
			// Each frame is 0.02 s, so "wait 2" runs round(2 / 0.02) = 100 frames and "wait 0.06"
			// runs 3. The loop also stops as soon as quit is set.
			for (int i = (int)Math.Round (double.Parse (word[1]) / 0.02); i > 0 && !Engine.quit; i--) Engine.Frame ();
			break;
		case "hold":
			var key = Enum.Parse<KeyCode> (word[1]);
			// HashSet.Add is false for a key already held, so only the first hold marks it
			// pressed. Frame clears pressed after one frame, so GetKeyDown sees it just once.
			if (Engine.held.Add (key)) Engine.pressed.Add (key);
			break;
		case "release":
			Engine.held.Remove (Enum.Parse<KeyCode> (word[1]));
			break;
		case "press":
			Run ("hold " + word[1]);
			Engine.Frame ();
			Run ("release " + word[1]);
			break;
		case "click":
			// Takes the first active behaviour, in object order, whose type has a public method of
			// that name, so a name shared by two scripts reaches only the earlier one.
			var button = Engine.Behaviours ().FirstOrDefault (b => b.GetType ().GetMethod (word[1]) != null);
			if (button == null) {
				Console.WriteLine ("No button " + word[1]);
				break;
			}
			var method = button.GetType ().GetMethod (word[1]);
			method.Invoke (button, method.GetParameters ().Length > 0 ? new object[] { int.Parse (word[2]) } : null);
			// Ending the frame here applies any scene load the button asked for and starts newly
			// enabled scripts, all without advancing time.
			Engine.EndFrame ();
			break;
		case "show":
			Console.WriteLine ("Scene " + Engine.active + " " + Engine.scenes[Engine.active].name);
			foreach (var g in Engine.objects.Where (g => g.activeInHierarchy)) {
				var shown = $"  {g.name} at {g.transform.position} facing {g.transform.rotation * new Vector3 (0, 0, 1)}";
				if (g.GetComponent<Text> () is Text text) shown += $" text \"{text.text}\" {text.color}";
				if (g.GetComponent<Image> () is Image image) shown += " fill " + image.fillAmount;
				if (g.GetComponent<MeshRenderer> () is MeshRenderer mesh) shown += " materials " + string.Join (" ", mesh.materials.Select (m => m.color));
				if (g.GetComponent<Camera> ()?.enabled == true) shown += " camera on";
				Console.WriteLine (shown);
			}
			Console.WriteLine ($"timeScale {Time.timeScale} volume {AudioListener.volume}");
			break;
		case "gizmos":
			foreach (var g in Engine.objects.Where (g => g.activeInHierarchy).ToList ()) Engine.Send (g, "OnDrawGizmos");
			break;
		case null:
			break;
		default:
			Console.WriteLine ("Commands: wait S, hold KEY, release KEY, press KEY, click NAME [N], show, gizmos");
			break;
		}
	}

	static GameObject Make (string name, Transform parent = null, Vector3 at = default, bool active = true) {
		var g = new GameObject (name);
		// The parent is set before the position so the setter turns the world position into the
		// parent's local space. The other order would keep the world value as a local offset.
		g.transform.parent = parent;
		g.transform.position = at;
		if (!active) g.SetActive (false);
		return g;
	}

	static void Splash () {
		Make ("splash").AddComponent<splasScreenOff> ();
	}

	static void MainMenu () {
		Make ("mainmenu").AddComponent<mainmenu> ().loading = Make ("loading", active: false);
	}

	static void Vehicles () {
		var bus = Make ("bus");
		bus.AddComponent<MeshRenderer> ().materials = new[] { new Material (), new Material () };
		bus.AddComponent<VehicleRotation> ();
		Make ("VehicleSelection").AddComponent<VehicleSelection> ().bus = bus;
	}

	static void LevelSelection () {
		var selection = Make ("lvlSelection").AddComponent<lvlSelection> ();
		selection.Loading = Make ("Loading", active: false);
		selection.LockedLevels = Enumerable.Range (1, 10).Select (n => Make ("LockedLevel" + n)).ToArray ();
	}

	// Each level's spot lies 30 ahead of its start, its obstacles 10 to the left and right.
	static void Gameplay () {
		Make ("gameplay").AddComponent<gameplay> ();
		var canvas = Make ("Canvas").transform;
		var ui = Make ("uiButtons").AddComponent<uiButtons> ();
		ui.screenTimer = Make ("timer", canvas).AddComponent<Text> ();
		ui.ScreenTimerGameObject = Make ("ScreenTimer", canvas, active: false);
		ui.ScreenTimerGameObject.AddComponent<Text> ();
		ui.diaPause = Make ("diaPause", canvas, active: false);
		ui.diaFailed = Make ("diaFailed", canvas, active: false);
		var diaWin = Make ("diaWin", canvas, active: false);
		ui.btnNext = Make ("btnNext", diaWin.transform);
		ui.levelSprites = Make ("levelSprites", canvas);
		// The level numbers are children of levelSprites, so hiding that one object hides every
		// number.
		ui.levelNoSprite = Enumerable.Range (1, 10).Select (n => Make ("levelNo" + n, ui.levelSprites.transform, active: false)).ToArray ();
		var parkingImg = Make ("parkingImg", canvas, active: false);
		parkingImg.AddComponent<Image> ();
		Make ("ScreenShot").AddComponent<ScreenShot> ();

		var bus = ui.bus = Make ("bus");
		// The Rigidbody makes the bus the only body that the physics step tests against other
		// colliders.
		bus.AddComponent<Rigidbody> ();
		bus.AddComponent<Collider> ().radius = 2;
		bus.AddComponent<RCC_CarControllerV3> ();
		bus.AddComponent<missionFailed> ().DiaFailed = ui.diaFailed;
		var done = bus.AddComponent<complete> ();
		done.DiaWin = diaWin;
		done.parkingImg = parkingImg;
		// Wheels sit at x ±1 and z ±2 under the bus. Physics skips wheel colliders and anything
		// under the bus.
		foreach (var (x, z) in new[] { (-1, -2), (1, -2), (-1, 2), (1, 2) }) {
			var wheel = Make ("wheel", bus.transform, new Vector3 (x, 0, z));
			wheel.AddComponent<WheelCollider> ();
			wheel.AddComponent<ITSWheelSize> ();
		}
		done.winCamera = Make ("winCamera").AddComponent<Camera> ();
		done.winCamera.enabled = false;
		Make ("arrow", bus.transform, new Vector3 (0, 3, 0)).AddComponent<pointer> ();

		ui.position = new GameObject[10];
		ui.Levels = new GameObject[10];
		done.PasengerAtParking = new GameObject[10];
		done.PassengerInBus = new GameObject[10];
		for (int k = 0; k < 10; k++) {
			// Starts are 100 apart on x and turned 90(k + 1) degrees about Y, so k = 1 stands at
			// (100, 0, 0) with yaw 180.
			var start = ui.position[k] = Make ("position" + (k + 1), null, new Vector3 (100 * k, 0, 0));
			start.transform.rotation = Quaternion.Euler (0, 90 * k + 90, 0);
			// Level 1 keeps the bus's own facing.
			var facing = k == 0 ? Quaternion.identity : start.transform.rotation;
			// Maps an offset in the start's frame to world space. For k = 1, At(0, 30) is (100, 0,
			// -30), since yaw 180 turns forward to -z.
			Vector3 At (float right, float ahead) => start.transform.position + facing * new Vector3 (right, 0, ahead);
			var level = ui.Levels[k] = Make ("level" + (k + 1), active: false);
			// With bus radius 2 and this radius 3, the spot is touched while the centres are under
			// 5 apart. As a trigger it reports OnTriggerStay in every such frame.
			Obstacle ("win", level, At (0, 30), 3).isTrigger = true;
			// Solid radius 1.5 means a hit at centres under 3.5 apart, reported once per new
			// contact through OnCollisionEnter.
			Obstacle ("fail", level, At (-10, 0), 1.5f);
			Obstacle ("TrafficCar", level, At (10, 0), 1.5f);
			// Odd levels use their waiting pair, even levels their bus pair.
			for (int j = 0; j < 2; j++) {
				var waiting = Passenger ("waiting passenger", level, At (6 - 12 * j, 30), bus);
				var inBus = Passenger ("bus passenger", level, At (6 - 12 * j, 34), bus);
				inBus.SetActive (false);
				// An even k fills PasengerAtParking[k] and [k + 1], an odd k fills
				// PassengerInBus[k - 1] and [k]. For example, k = 1 fills PassengerInBus[0] and
				// [1], and each level's other pair stays unreferenced.
				if (k % 2 == 0) done.PasengerAtParking[k + j] = waiting; else done.PassengerInBus[k - 1 + j] = inBus;
			}
		}
	}

	static Collider Obstacle (string tag, GameObject level, Vector3 at, float radius) {
		// Name and tag are both the given string. As a child of the level, it is ignored by
		// physics while that level is inactive.
		var g = Make (tag, level.transform, at);
		g.tag = tag;
		var collider = g.AddComponent<Collider> ();
		collider.radius = radius;
		return collider;
	}

	static GameObject Passenger (string name, GameObject level, Vector3 at, GameObject bus) {
		var g = Make (name, level.transform, at);
		var walk = g.AddComponent<translateObj> ();
		// Disabled, so it neither starts nor updates until a script enables it.
		walk.enabled = false;
		walk.bus = bus.transform;
		return g;
	}
}
