// Stand-in for the Unity 4 engine: what the scripts, the start and the tests call. Engine.Frame runs a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z) {
		public float magnitude => (float) Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public record struct Quaternion(Vector3 eulerAngles) {
		public static Quaternion Euler(Vector3 e) => new(e);
	}

	public record struct Rect(float x, float y, float width, float height);
	public record struct Ray(Vector3 origin);
	public struct RaycastHit { public Collider collider; }
	public enum TouchPhase { Stationary, Ended, Canceled }
	public record struct Touch(Vector2 position, TouchPhase phase);
	public record WaitForSeconds(float seconds);

	public static class Mathf {
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public static class Random {
		static System.Random rng = new();
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
	}

	public static class Time { public static float deltaTime = 1 / 30f, time; }
	public static class Screen { public static int width = 800, height = 480; }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class PlayerPrefs {
		/// <summary>
		/// Prefs live only in memory for the run and hold only ints, unlike Unity, which saves them
		/// to disk.
		/// </summary>
		static Dictionary<string, int> prefs = new();
		public static int GetInt(string key) => prefs.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => prefs[key] = value;
	}

	// Set by the host.
	public static class Input {
		public static Touch[] touches = { };
		public static HashSet<string> keys = new();
		public static bool GetKey(string key) => keys.Contains(key);
	}

	public class Object {
		public string name;
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var o = (GameObject) original;
			var g = new GameObject(o.name + "(Clone)") { tag = o.tag };
			// Copies only the object's own components, shallowly, and not its children, unlike
			// Unity, which clones the whole hierarchy.
			foreach (var c in o.components.Skip(1)) g.components.Add((Component) c.MemberwiseClone());
			g.components.ForEach(c => c.gameObject = g);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
		public static void Destroy(Object o) => Engine.destroyed.Add((GameObject) o);
	}

	public class GameObject : Object {
		public string tag;
		public bool activeSelf = true;
		public List<Component> components = new();
		public Transform transform;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component => (T) components.Find(c => c is T);
		// Active or not.
		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);
		public void SendMessage(string method, object value = null) { if (!Call(method, value)) Debug.Log("SendMessage " + method + " has no receiver!"); }
		internal bool Call(string method, object value = null) => components.OfType<MonoBehaviour>().ToArray().Count(b => b.Call(method, value)) > 0;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Animation animation => gameObject.GetComponent<Animation>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal bool Call(string method, object value = null) {
			var m = GetType().GetMethod(method);
			if (m?.Invoke(this, m.GetParameters().Length > 0 ? new[] { value } : null) is IEnumerator e) StartCoroutine(e);
			return m != null;
		}
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) Engine.routines.Add((this, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}
	}

	public class Transform : Component {
		public Vector3 localPosition, localScale = new(1, 1, 1);
		public Quaternion rotation;
		public Transform parent;
		public Vector3 position {
			// World position is the parent's position plus the local one, ignoring the parent's
			// rotation and scale, both of which Unity applies.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public void Translate(Vector3 v) => position += v;
		public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
	}

	// A box of this size around its object.
	public class Collider : Behaviour {
		public Vector3 size = new(1, 1, 1);
		internal bool Meets(Vector3 p, Vector3 s) {
			var d = p - transform.position;
			return Math.Abs(d.x) * 2 <= size.x + s.x && Math.Abs(d.y) * 2 <= size.y + s.y && Math.Abs(d.z) * 2 <= size.z + s.z;
		}
	}

	public class Renderer : Behaviour { public bool isVisible; }
	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float end;
		public bool isPlaying => enabled && Time.time < end;
		public void Play() { if (enabled) end = Time.time + clip.length; }
	}

	// Each clip plays for length seconds.
	public class Animation : Behaviour {
		public float length = 1;
		public string playing;
		float end;
		public void Play(string clip) { playing = clip; end = Time.time + length; }
		public void CrossFade(string clip, float fadeLength) { if (!IsPlaying(clip)) Play(clip); }
		public bool IsPlaying(string clip) => playing == clip && Time.time < end;
	}

	// One unit a pixel from the camera, looking along +z.
	public class Camera : Behaviour {
		public float farClipPlane = 1000;
		/// <summary>
		/// Gives a ray from the camera's position shifted by the pixel, always along +z, unlike
		/// Unity's ray projected through the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector2 p) => new(transform.position + new Vector3(p.x, p.y, 0));
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { collider = Engine.Colliders().Where(c => c.Meets(ray.origin + new Vector3(0, 0, 5000), new Vector3(0, 0, 10000))).MinBy(c => c.transform.position.z) };
			return hit.collider != null;
		}
	}

	// True when a touch ends in the rect (GUI y from the top).
	public static class GUI {
		public static bool Button(Rect r, string text) => Input.touches.Any(t => t.phase == TouchPhase.Ended && (t.position.x - r.x) / r.width is >= 0 and <= 1 && (Screen.height - t.position.y - r.y) / r.height is >= 0 and <= 1);
	}

	// Quit and OpenURL are recorded, not done.
	public static class Application {
		public static string loadedLevelName, url;
		public static bool quit;
		public static void LoadLevel(string name) => Engine.next = name;
		public static void LoadLevel(int index) => Engine.next = Engine.levels.Keys.ElementAt(index);
		public static void Quit() => quit = true;
		public static void OpenURL(string address) => url = address;
	}

	// The host's side: the levels in build order, the scene, one frame.
	public static class Engine {
		public static Dictionary<string, Action> levels = new();
		public static List<GameObject> objects = new();
		internal static List<(MonoBehaviour b, IEnumerator e, float due)> routines = new();
		internal static List<GameObject> destroyed = new();
		internal static string next;
		static HashSet<(Collider, Collider)> contacts = new();

		public static void Load(string name) {
			objects.Clear(); routines.Clear(); contacts.Clear();
			next = null;
			Application.loadedLevelName = name;
			levels[name]();
		}

		static IEnumerable<T> Live<T>() where T : Component => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		internal static IEnumerable<Collider> Colliders() => Live<Collider>().Where(c => c.enabled);

		public static void Frame() {
			Time.time += Time.deltaTime;
			// Start and Update reach disabled behaviours too, unlike Unity.
			foreach (var b in Live<MonoBehaviour>()) if (!b.started) { b.started = true; b.Call("Start"); }
			foreach (var b in Live<MonoBehaviour>()) b.Call("Update");
			// A routine that yields null during Start or Update is due at once and resumes in this
			// same frame, unlike Unity, which resumes it on the next frame.
			foreach (var r in routines.ToArray()) if (r.due <= Time.time) { routines.Remove(r); r.b.StartCoroutine(r.e); }
			var cs = Colliders().ToArray();
			var touching = new HashSet<(Collider, Collider)>();
			// Triggers fire here, after Update, for any two enabled colliders that begin to
			// overlap, with no Rigidbody or trigger flag. Unity runs them before Update and needs
			// both.
			for (int i = 0; i < cs.Length; i++) for (int j = i + 1; j < cs.Length; j++) if (cs[i].Meets(cs[j].transform.position, cs[j].size)) {
				touching.Add((cs[i], cs[j]));
				if (!contacts.Contains((cs[i], cs[j]))) { cs[i].gameObject.Call("OnTriggerEnter", cs[j]); cs[j].gameObject.Call("OnTriggerEnter", cs[i]); }
			}
			contacts = touching;
			foreach (var b in Live<MonoBehaviour>()) b.Call("OnGUI");
			var cams = Live<Camera>();
			foreach (var r in Live<Renderer>()) {
				var seen = r.enabled && cams.Any(c => (c.transform.position - r.transform.position).magnitude <= c.farClipPlane);
				if (r.isVisible && !seen) r.gameObject.Call("OnBecameInvisible");
				r.isVisible = seen;
			}
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			if (next != null) Load(next);
		}
	}
}
