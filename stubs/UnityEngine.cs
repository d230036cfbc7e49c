// Stand-in for the Unity engine, which no registry serves. It holds only the members that the
// scripts in src/ call, with the engine behaviour the game rests on: lifecycle by method name,
// scaled time and Invoke, a plain sphere-overlap physics for the bus, and scene loading. Engine
// holds the hooks with which the host in example/ registers scenes, runs frames and holds keys.
// Nothing is rendered: what a player would see is printed to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Only these six keys exist here, so a host command naming any other key throws in Enum.Parse.
	/// Unity's KeyCode has many more.
	/// </summary>
	public enum KeyCode { Escape, C, UpArrow, DownArrow, LeftArrow, RightArrow }

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);
		// Turns about Y, then X, then Z, in degrees.
		public static Quaternion Euler (float x, float y, float z) => Turn (y, 0, 1, 0) * Turn (x, 1, 0, 0) * Turn (z, 0, 0, 1);
		static Quaternion Turn (float degrees, float ax, float ay, float az) {
			float half = degrees * MathF.PI / 360, s = MathF.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (half));
		}
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);
		/// <summary>
		/// Yellow here is pure (1, 1, 0, 1), unlike Unity, whose Color.yellow is (1, 0.92, 0.016,
		/// 1).
		/// </summary>
		public static Color yellow => new Color (1, 1, 0);
		public override string ToString () => $"RGBA({r}, {g}, {b}, {a})";
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field in this stub: changing it calls no OnEnable or OnDisable, as Unity's
		/// enabled does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		// Counts scaled time, so it waits while Time.timeScale is 0.
		public void Invoke (string methodName, float time) => Engine.invokes.Add ((this, methodName, Engine.clock + time));
	}

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		/// <summary>
		/// No Awake runs on adding here. It waits for Engine.Wake at scene load or SetActive(true),
		/// unlike Unity, which calls Awake at once for a component added to an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponentsInChildren<T> () => Engine.objects.Where (g => g.activeInHierarchy && g.transform.IsUnder (transform))
			.SelectMany (g => g.components.OfType<T> ()).ToArray ();
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) {
			active = value;
			// Deactivating calls no OnDisable here, and activating wakes every unwoken behaviour
			// on any active object, not only this object's, unlike Unity.
			if (value) Engine.Wake ();
		}
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.activeInHierarchy && g.name == name);
		public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault (g => g.activeInHierarchy && g.tag == tag);
		public static GameObject FindGameObjectWithTag (string tag) => FindWithTag (tag);
	}

	public class Transform : Component {
		public Transform parent;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}
		// About the object's own axes.
		public void Rotate (float x, float y, float z) => localRotation = localRotation * Quaternion.Euler (x, y, z);
		// Along the object's own axes.
		public void Translate (float x, float y, float z) => position += rotation * new Vector3 (x, y, z);
		public void LookAt (Transform target) {
			var d = target.position - position;
			rotation = Quaternion.Euler (MathF.Atan2 (-d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2 (d.x, d.z) * 180 / MathF.PI, 0);
		}
		internal bool IsUnder (Transform other) => this == other || parent != null && parent.IsUnder (other);
	}

	public class Camera : Behaviour { }
	public class Rigidbody : Component { public bool isKinematic; }
	// A sphere of the given radius about its object's position.
	public class Collider : Component { public bool isTrigger; public float radius = 0.5f; }
	public class WheelCollider : Collider { }
	public class Collision { public GameObject gameObject; }
	public class Material { public Color color; }
	public class MeshRenderer : Component { public Material[] materials; }

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Input {
		public static bool GetKey (KeyCode key) => Engine.held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => Engine.pressed.Contains (key);
	}

	public static class Debug {
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawWireSphere (Vector3 center, float radius) => Console.WriteLine ($"Gizmos.DrawWireSphere {center} radius {radius} {color}");
	}

	// Keys live in a small text file in the working folder, one "key=value" a line.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> Read () => !File.Exists (file) ? new Dictionary<string, int> ()
			: File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]));
		public static int GetInt (string key) => Read ().GetValueOrDefault (key);
		public static void SetInt (string key, int value) {
			var all = Read ();
			all[key] = value;
			File.WriteAllLines (file, all.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static int loadedLevel => Engine.active;
		public static void LoadLevel (int index) => Engine.pending = index;
		public static void Quit () {
			Console.WriteLine ("Application.Quit");
			Engine.quit = true;
		}
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
		// No renderer here: the file is a blank placeholder.
		public static void CaptureScreenshot (string filename, int superSize) {
			File.WriteAllBytes (filename, new byte[0]);
			Console.WriteLine ($"CaptureScreenshot {filename} supersize {superSize}");
		}
	}

	/// <summary>
	/// The host's hooks, and the frame loop: Awake, Start, physics, Invoke and Update, 0.02 s a frame.
	/// </summary>
	public static class Engine {
		public static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		// The keys that went down since the last frame.
		public static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		public static int active;
		public static int? pending;
		public static bool quit;
		internal static double clock;
		internal static List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)> ();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		// Loading drops the old scene's objects; static fields survive.
		public static void Load (int index) {
			objects = new List<GameObject> ();
			invokes.Clear ();
			touching.Clear ();
			pending = null;
			active = index;
			scenes[index].build ();
			Console.WriteLine ("Scene opened: " + index + " " + scenes[index].name);
			Wake ();
			EndFrame ();
		}

		public static void Frame () {
			Time.deltaTime = 0.02f * Time.timeScale;
			if (Time.timeScale > 0) Physics ();
			clock += Time.deltaTime;
			foreach (var call in invokes.Where (i => i.due <= clock + 1e-5).ToList ()) {
				invokes.Remove (call);
				Call (call.behaviour, call.method);
			}
			foreach (var b in Behaviours ().Where (b => b.enabled && b.started)) Call (b, "Update");
			pressed.Clear ();
			EndFrame ();
		}

		// The end of a frame: a scene load asked for during it, then Start for what is newly enabled.
		public static void EndFrame () {
			if (pending is int next) Load (next);
			foreach (var b in Behaviours ().Where (b => b.enabled && b.awoken && !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
		}

		internal static void Wake () {
			foreach (var b in Behaviours ().Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake");
			}
		}

		// The behaviours on objects active in the hierarchy, checked as each is reached.
		public static IEnumerable<MonoBehaviour> Behaviours () => objects.ToList ()
			.SelectMany (g => g.components.OfType<MonoBehaviour> ().ToList ()).Where (b => b.gameObject.activeInHierarchy);

		// The bodies against every other active collider outside their own hierarchy, wheels aside.
		static void Physics () {
			foreach (var body in objects.Where (g => g.activeInHierarchy && g.GetComponent<Rigidbody> () != null).ToList ()) {
				var own = body.GetComponent<Collider> ();
				var others = objects.Where (g => g.activeInHierarchy && !g.transform.IsUnder (body.transform))
					.SelectMany (g => g.components.OfType<Collider> ()).Where (c => !(c is WheelCollider)).ToList ();
				foreach (var other in others) {
					bool now = (other.transform.position - body.transform.position).magnitude < own.radius + other.radius;
					bool was = touching.Contains ((own, other));
					if (now) touching.Add ((own, other)); else touching.Remove ((own, other));
					// This stub sends only Stay and Exit for triggers, with no OnTriggerEnter, and
					// only OnCollisionEnter for solid contacts. Unity sends Enter, Stay and Exit
					// for both.
					if (other.isTrigger && now) Message ("OnTriggerStay", own, other);
					else if (other.isTrigger && was) Message ("OnTriggerExit", own, other);
					else if (!other.isTrigger && now && !was) {
						Send (body, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
						Send (other.gameObject, "OnCollisionEnter", new Collision { gameObject = body });
					}
				}
			}
		}

		static void Message (string method, Collider own, Collider other) {
			Send (own.gameObject, method, other);
			Send (other.gameObject, method, own);
		}

		public static void Send (GameObject target, string method, params object[] args) {
			foreach (var b in target.components.OfType<MonoBehaviour> ().ToList ()) Call (b, method, args);
		}

		static void Call (MonoBehaviour b, string method, params object[] args) =>
			b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, args.Length > 0 ? args : null);
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene { public int buildIndex; }

	// Loads wait for the end of the frame.
	public static class SceneManager {
		/// <summary>
		/// An unknown name gives index -1 here, which makes the following Load fail on the scene
		/// list, whereas Unity logs an error and loads nothing.
		/// </summary>
		public static void LoadScene (string sceneName) => Engine.pending = Engine.scenes.FindIndex (s => s.name == sceneName);
		public static void LoadScene (int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
		public static Scene GetActiveScene () => new Scene { buildIndex = Engine.active };
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		float fill;
		public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0f, 1f); }
	}

	public class Text : Behaviour {
		public string text;
		public Color color;
	}
}
