/*
 * Plays the game end to end through Program.Run, with the same typed commands the host reads, and
 * checks scene indices, object activity, stored prefs and printed lines. The constructor gives
 * each test a fresh start: it deletes the prefs file, clears held and pressed keys and the quit
 * flag, restores timeScale, redirects console output into a buffer, and reloads the splash scene.
 * Tests move time with wait, which runs 0.02 s frames, and press buttons with click, whose scene
 * loads take effect at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test is a new player at the start, driving the game with the start's typed commands.
/// </summary>
public class JobTests {

	readonly StringWriter output = new StringWriter ();

	public JobTests () {
		// With the file gone every stored int reads as 0, so only level 1 starts unlocked.
		File.Delete ("PlayerPrefs.txt");
		Engine.held.Clear ();
		Engine.pressed.Clear ();
		Engine.quit = false;
		Time.timeScale = 1;
		// Redirected before Setup so the first "Scene opened" line is captured as well. Assertions
		// search this text for ad and scene lines.
		Console.SetOut (output);
		Program.Setup ();
	}

	static void Run (params string[] lines) {
		foreach (var line in lines) Program.Run (line);
	}

	/// <summary>
	/// Two seconds is exactly when the splash hands over to the main menu. The level button index
	/// is zero-based, so Play(0) opens level 1.
	/// </summary>
	static void Play (int button) => Run ("wait 2", "click play", "click select", "click LevelButton " + button);

	/// <summary>
	/// Single also asserts that exactly one active behaviour of the type exists.
	/// </summary>
	static T Script<T> () => Engine.Behaviours ().OfType<T> ().Single ();

	static void AssertNear (Vector3 expected, Vector3 actual) {
		Assert.True ((expected - actual).magnitude < 1e-3, $"{expected} != {actual}");
	}

	[Fact]
	public void SplashOpensTheMainMenuAfterTwoSeconds () {
		// After 95 frames the splash is still open. The hundredth frame reaches its 2 s Invoke,
		// and the 1e-5 slack absorbs the drift from adding the float 0.02 to the clock.
		Run ("wait 1.9");
		Assert.Equal (0, Engine.active);
		Run ("wait 0.1");
		Assert.Equal (1, Engine.active);
	}

	[Fact]
	public void MainMenuShowsAdsPlaysOpensPrivacyAndQuitsOnEscape () {
		AudioListener.volume = 0;
		Run ("wait 2");
		Assert.Equal (1f, AudioListener.volume);
		Assert.Contains ("Ad: banner\nAd: main menu", output.ToString ());
		Run ("click privacy");
		Assert.Contains ("OpenURL http://www.game-studio.example/privacy-policy/", output.ToString ());
		// Taken before the click, because once the next scene loads the menu is gone from
		// Engine.objects and Script would throw.
		var loading = Script<mainmenu> ().loading;
		Run ("click play");
		Assert.True (loading.activeSelf);
		Assert.Equal (2, Engine.active);
		// The held Escape counts as pressed only in its first frame, which returns to the menu, so
		// the menu sees it merely held and does not quit. A fresh press then quits.
		Run ("hold Escape", "wait 0.1", "release Escape");
		Assert.Equal ((1, false), (Engine.active, Engine.quit));
		Run ("press Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void VehicleSelectionTurnsAndRecoloursTheBus () {
		Run ("wait 2", "click play", "wait 0.2");
		var bus = Script<VehicleRotation> ().transform;
		var paint = bus.GetComponent<MeshRenderer> ().materials[1];
		var facing = bus.rotation * new Vector3 (0, 0, 1);
		Assert.Equal (1.0, Math.Atan2 (facing.x, facing.z) * 180 / Math.PI, 2);
		// The default choice is vehicle 1, painted green. Left gives 0 and yellow.
		Assert.Equal ((Color.green, 1), (paint.color, PlayerPrefs.GetInt ("VehicleNo")));
		Run ("click left");
		Assert.Equal ((Color.yellow, 0), (paint.color, PlayerPrefs.GetInt ("VehicleNo")));
		Run ("click right");
		Assert.Equal ((Color.green, 1), (paint.color, PlayerPrefs.GetInt ("VehicleNo")));
		Run ("click Back");
		Assert.Equal (1, Engine.active);
		Run ("click play", "click select");
		Assert.Equal (3, Engine.active);
	}

	[Fact]
	public void LevelSelectionUnlocksAndStartsLevels () {
		Run ("wait 2", "click play");
		Time.timeScale = 0;
		AudioListener.volume = 0;
		Run ("click select");
		Assert.Equal ((1f, 1f), (Time.timeScale, AudioListener.volume));
		var selection = Script<lvlSelection> ();
		// On a fresh start only the first lock marker is hidden.
		Assert.Equal (Enumerable.Range (0, 10).Select (i => i > 0), selection.LockedLevels.Select (l => l.activeSelf));
		Run ("click back");
		Assert.Equal (2, Engine.active);
		Run ("click select", "hold Escape", "wait 0.1", "release Escape");
		Assert.Equal (2, Engine.active);
		Run ("click select");
		selection = Script<lvlSelection> ();
		Run ("click LevelButton 2");
		Assert.True (selection.Loading.activeSelf);
		// Button 2 stores 2 but shows level 3, in a static that outlives the scene load.
		Assert.Equal ((2, 3, 4), (PlayerPrefs.GetInt ("CurrentLevel"), lvlSelection.showlevelingameplay, Engine.active));
	}

	[Fact]
	public void StoredUnlockOfTenOrMoreIsWrittenBackAsNine () {
		// On opening, the selection stores 9 in place of this 12 and hides every lock.
		PlayerPrefs.SetInt ("UnLockLevels", 12);
		Run ("wait 2", "click play", "click select");
		Assert.Equal (9, PlayerPrefs.GetInt ("UnLockLevels"));
		Assert.All (Script<lvlSelection> ().LockedLevels, l => Assert.False (l.activeSelf));
	}

	[Fact]
	public void EachLevelShowsItsLevelBannerStartAndTimeLimit () {
		int[] limits = { 70, 100, 120, 150, 150, 170, 170, 180, 200, 300 };
		Run ("wait 2", "click play", "click select");
		for (int n = 1; n <= 10; n++) {
			Run ("click LevelButton " + (n - 1));
			var ui = Script<uiButtons> ();
			Assert.Equal (limits[n - 1], ui.TotalSeconds);
			Assert.Equal (new[] { n - 1 }, Enumerable.Range (0, 10).Where (i => ui.Levels[i].activeSelf));
			Assert.Equal (new[] { n - 1 }, Enumerable.Range (0, 10).Where (i => ui.levelNoSprite[i].activeSelf));
			Assert.Equal (ui.position[n - 1].transform.position, ui.bus.transform.position);
			Assert.Equal (n == 1 ? Quaternion.identity : ui.position[n - 1].transform.rotation, ui.bus.transform.rotation);
			Assert.Equal (n < 10, ui.btnNext.activeSelf);
			Run ("wait 4.9");
			Assert.True (ui.levelSprites.activeSelf);
			Run ("wait 0.1");
			Assert.False (ui.levelSprites.activeSelf);
			// Escape in gameplay goes back to the level selection, where the next pass clicks
			// again.
			Run ("press Escape");
		}
	}

	[Fact]
	public void CountdownPadsSecondsReddensUnderTenAndFailsOnce () {
		Play (0);
		var ui = Script<uiButtons> ();
		// One frame in, the timer shows the full 70 s. After 4.9 s more, 65 s remain.
		Run ("wait 0.02");
		Assert.Equal ("01 : 10", ui.screenTimer.text);
		Run ("wait 4.9");
		Assert.Equal ("01 : 05", ui.screenTimer.text);
		Assert.NotEqual (Color.red, ui.screenTimer.color);
		Run ("wait 60");
		// Elapsed 64.92 s leaves 5.08 s, shown zero-padded and in red.
		Assert.Equal (("00 : 05", Color.red), (ui.screenTimer.text, ui.screenTimer.color));
		Assert.DoesNotContain ("Ad: game over", output.ToString ());
		// Another 5.2 s passes zero. The game over ad must appear once, not once per later frame.
		Run ("wait 5.2");
		Assert.True (ui.diaFailed.activeSelf);
		Assert.False (ui.bus.GetComponent<RCC_CarControllerV3> ().enabled);
		Assert.Equal (0f, Time.timeScale);
		Assert.Single (Regex.Matches (output.ToString (), "Ad: game over"));
	}

	[Fact]
	public void PauseResumeRestartAndLevelButtons () {
		Play (1);
		var ui = Script<uiButtons> ();
		Run ("click pause");
		// Pause zeroes time and volume, opens the dialog and shows an ad. Resume undoes all three.
		Assert.Equal ((0f, 0f, true), (Time.timeScale, AudioListener.volume, ui.diaPause.activeSelf));
		Assert.Contains ("Ad: pause", output.ToString ());
		Run ("click resume");
		Assert.Equal ((1f, 1f, false), (Time.timeScale, AudioListener.volume, ui.diaPause.activeSelf));
		Run ("click restart");
		// Restart reloads scene 4 in place, so its open line appears twice, once from Play.
		Assert.Equal (2, Regex.Matches (output.ToString (), "Scene opened: 4").Count);
		Assert.True (Script<uiButtons> ().Levels[1].activeSelf);
		Run ("click next");
		Assert.Equal (3, Engine.active);
		Run ("click LevelButton 1", "click main");
		Assert.Equal (1, Engine.active);
		Play (1);
		Run ("hold Escape", "wait 0.1", "release Escape");
		Assert.Equal (3, Engine.active);
	}

	[Fact]
	public void ParkingInTheSpotWins () {
		Play (0);
		var done = Script<complete> ();
		var gauge = done.parkingImg.GetComponent<Image> ();
		// The stub car moves 10 a second, so 3 s forward puts the bus at z 30, on the spot. One
		// second later the gauge is partly filled.
		Run ("hold UpArrow", "wait 3", "release UpArrow", "wait 1");
		Assert.InRange (gauge.fillAmount, 0.1f, 0.9f);
		Assert.False (done.winCamera.enabled);
		// By 7 s the bus is snapped onto the spot, made kinematic and shown by the win camera. Six
		// seconds later the win dialog opens with level 1 unlocked and time stopped.
		Run ("wait 3");
		Assert.True (done.winCamera.enabled);
		Assert.False (done.parkingImg.activeSelf);
		Assert.Equal (GameObject.FindWithTag ("win").transform.position, done.transform.position);
		Assert.True (done.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (done.DiaWin.activeSelf);
		Run ("wait 6");
		Assert.True (done.DiaWin.activeSelf);
		Assert.Equal ((1, 0f, 0f), (PlayerPrefs.GetInt ("UnLockLevels"), Time.timeScale, AudioListener.volume));
		Assert.Contains ("Ad: game over", output.ToString ());
	}

	[Fact]
	public void EachLevelWalksItsOwnPassengersAndUnlockingNeverFalls () {
		Run ("wait 2", "click play", "click select");
		for (int n = 1; n <= 10; n++) {
			Run ("click LevelButton " + (n - 1), "hold UpArrow", "wait 3", "release UpArrow", "wait 4");
			var done = Script<complete> ();
			// Odd levels walk PasengerAtParking[n - 1] and [n], even levels PassengerInBus[n - 2]
			// and [n - 1]. No other passenger may walk.
			var pair = n % 2 == 1 ? done.PasengerAtParking.Skip (n - 1) : done.PassengerInBus.Skip (n - 2);
			var walking = done.PasengerAtParking.Concat (done.PassengerInBus).Where (p => p.activeInHierarchy && p.GetComponent<translateObj> ().enabled);
			Assert.Equal (pair.Take (2), walking);
			Run ("wait 6");
			Assert.Equal (n, PlayerPrefs.GetInt ("UnLockLevels"));
			Run ("click next");
		}
		// After level 10 the selection has written the stored 10 back as 9. Winning level 1 again
		// leaves it at 9 rather than dropping it to 1.
		Run ("click LevelButton 0", "hold UpArrow", "wait 3", "release UpArrow", "wait 10");
		Assert.Equal (9, PlayerPrefs.GetInt ("UnLockLevels"));
	}

	[Fact]
	public void LeavingTheSpotEarlyDrainsTheGauge () {
		Play (0);
		var gauge = Script<complete> ().parkingImg.GetComponent<Image> ();
		// 2.8 s forward stops at z 28, 2 from the spot centre and within the 5 needed to touch it.
		Run ("hold UpArrow", "wait 2.8", "release UpArrow");
		Assert.True (gauge.fillAmount > 0);
		// Backing up 1 s to z 18 leaves the spot, and a second later the gauge is empty.
		Run ("hold DownArrow", "wait 1", "release DownArrow", "wait 1");
		Assert.Equal (0f, gauge.fillAmount);
	}

	[Fact]
	public void CrashIntoObstacleOrTrafficFailsAndStopsTimeASecondLater () {
		Play (0);
		foreach (var turn in new[] { "LeftArrow", "RightArrow" }) {
			var ui = Script<uiButtons> ();
			// A 1 s turn at 90 degrees a second points the bus along -x. Then 0.8 s forward
			// reaches x -8, within 3.5 of the fail obstacle at x -10. The right turn hits the
			// traffic car at x 10 instead.
			Run ("hold " + turn, "wait 1", "release " + turn, "hold UpArrow", "wait 0.8", "release UpArrow");
			Assert.True (ui.diaFailed.activeSelf);
			// The dialog and ad come at once, but time stops only a second later.
			Assert.Equal (1f, Time.timeScale);
			Assert.Contains ("Ad: game over", output.ToString ());
			Run ("wait 1");
			Assert.Equal ((0f, 0f), (Time.timeScale, AudioListener.volume));
			output.GetStringBuilder ().Clear ();
			Run ("click restart");
		}
	}

	[Fact]
	public void TouchingAnUntaggedObjectFailsNothing () {
		Play (0);
		var wall = new GameObject ("wall");
		wall.AddComponent<Collider> ();
		// Untagged, 5 ahead of the bus. Half a second forward brings them into contact.
		wall.transform.position = new Vector3 (0, 0, 5);
		Run ("hold UpArrow", "wait 0.5", "release UpArrow", "wait 1.5");
		Assert.False (Script<uiButtons> ().diaFailed.activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void PointerFacesTheSpotEveryFrame () {
		Play (1);
		var arrow = Script<pointer> ().transform;
		var spot = GameObject.FindWithTag ("win").transform;
		// Turning while driving moves the bus off the straight line to the spot. One more frame
		// lets the arrow turn to face it again.
		Run ("hold LeftArrow", "hold UpArrow", "wait 0.5", "release UpArrow", "release LeftArrow", "wait 0.02");
		var toSpot = spot.position - arrow.position;
		toSpot = new Vector3 (toSpot.x / toSpot.magnitude, toSpot.y / toSpot.magnitude, toSpot.z / toSpot.magnitude);
		AssertNear (toSpot, arrow.rotation * new Vector3 (0, 0, 1));
	}

	[Fact]
	public void HoldingCWritesAScreenshotEachFrame () {
		Play (0);
		foreach (var file in Directory.GetFiles (".", "ScreenShot*.png")) File.Delete (file);
		// 0.06 s is 3 frames, one shot each, numbered from 1.
		Run ("hold C", "wait 0.06", "release C");
		Assert.Equal (new[] { "ScreenShot1.png", "ScreenShot2.png", "ScreenShot3.png" }, Directory.GetFiles (".", "ScreenShot*.png").Select (Path.GetFileName).Order ());
		Assert.Contains ("CaptureScreenshot ScreenShot3.png supersize 2", output.ToString ());
	}

	[Fact]
	public void WheelGizmosAreYellowSpheresOfTheWheelRadius () {
		Play (0);
		Run ("gizmos");
		var wheels = Script<uiButtons> ().bus.GetComponentsInChildren<WheelCollider> ();
		Assert.Equal (4, wheels.Length);
		// Each wheel collider keeps the default radius 0.5 and is drawn at its world position.
		Assert.All (wheels, w => Assert.Contains ($"Gizmos.DrawWireSphere {w.transform.position} radius {w.radius} {Color.yellow}", output.ToString ()));
	}
}
