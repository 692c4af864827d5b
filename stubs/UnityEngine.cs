// Stand-in for the Unity engine: only what the scripts in src/ call, plus the frame loop the engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void DontDestroyOnLoad(Object target) {
			((target as Component)?.gameObject ?? (GameObject)target).keptOnLoad = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}

		/// <summary>
		/// Returns only the name in this stub; Unity's Object.ToString adds the type in
		/// parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	/// <summary>
	/// The engine's part: the objects of the loaded scene and the frames that drive their behaviours.
	/// </summary>
	public static class Engine {
		public const float FrameTime = 0.1f;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		static double clock;

		/// <summary>Runs frames of FrameTime seconds until the given time has passed.</summary>
		public static void RunFrames(float seconds) {
			for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++) {
				clock += FrameTime;
				Time.time = (float)clock;
				Time.deltaTime = FrameTime;
				MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
				foreach (MonoBehaviour b in live) {
					if (!b.started) {
						b.started = true;
						b.Call("Start");
					}
					b.Call("Update");
				}
				foreach (MonoBehaviour b in live) b.ResumeCoroutines();
			}
		}

		/// <summary>Loads a new, empty scene: only objects passed to DontDestroyOnLoad stay.</summary>
		public static void LoadScene() {
			Objects.RemoveAll(go => !go.transform.root.gameObject.keptOnLoad);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		readonly List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();

		/// <summary>The engine calls the message methods of a script though they are private.</summary>
		internal void Call(string message) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal void SetLive(bool live) {
			if (live && !awoken) {
				awoken = true;
				Call("Awake");
			}
			Call(live ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// Runs the routine up to its first yield; the frames move it on from there. A wait ends in the
		/// first later frame that reaches its time (half a frame absorbs rounding).
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
				coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + Math.Max(wait, Engine.FrameTime / 2)));
			}
		}

		internal void ResumeCoroutines() {
			List<KeyValuePair<IEnumerator, float>> due = coroutines.FindAll(c => c.Value < Time.time + Engine.FrameTime / 2);
			coroutines.RemoveAll(due.Contains);
			foreach (KeyValuePair<IEnumerator, float> c in due) StartCoroutine(c.Key);
		}
	}

	public class GameObject : Object {
		public readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Awake (once) and OnEnable, or OnDisable, reach every script whose object turns on or off.</summary>
		public void SetActive(bool value) {
			bool wasLive = activeInHierarchy;
			active = value;
			if (wasLive != activeInHierarchy) SetLive(value);
		}

		void SetLive(bool live) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b) b.SetLive(live);
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active) child.gameObject.SetLive(live);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour b && activeInHierarchy) b.SetLive(true);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		/// <summary>This object's and its active children's components of type T.</summary>
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			if (active) {
				foreach (Component c in components)
					if (c is T t) found.Add(t);
				foreach (Transform child in transform.children)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public class Transform : Component {
		public Vector3 position = Vector3.zero;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// Position here is a plain field that parenting never changes, unlike Unity, where
		/// position is the world position derived from the parents.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
	}

	/// <summary>
	/// In this stub RectTransform is a separate component beside the Transform; in Unity it derives
	/// from Transform and takes its place.
	/// </summary>
	public class RectTransform : Component {
		public Vector2 anchoredPosition;
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		/// <summary>
		/// Compares exactly in this stub; Unity's Vector3 == is true for vectors that are only
		/// approximately equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector2 {
		public float x, y;
		public static implicit operator Vector2(Vector3 v) { return new Vector2 { x = v.x, y = v.y }; }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public static class Screen {
		public static int width = 1080;
		public static int height = 1920;
	}

	/// <summary>The saved preferences, held in memory for the life of the process.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object value) ? (int)value : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object value) ? (string)value : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception exception) { Console.WriteLine(exception); }
	}

	public class Animator : Component {
		public string LastTrigger { get; private set; }
		/// <summary>
		/// Only records the trigger's name; no animation runs in this stub.
		/// </summary>
		public void SetTrigger(string name) { LastTrigger = name; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying never goes back to false in this stub, while Unity clears it when the clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class ParticleSystem : Component {
		float gravity;

		public MainModule main { get { return new MainModule(this); } }

		/// <summary>A view of the system: what is written through it lands on the system.</summary>
		public struct MainModule {
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public float gravityModifier {
				get { return system.gravity; }
				set { system.gravity = value; }
			}
		}
	}

	public class Camera : Component { }

	public class Canvas : Component {
		public Camera worldCamera;
	}

	public class Material : Object { }

	public class Sprite : Object { }
}
