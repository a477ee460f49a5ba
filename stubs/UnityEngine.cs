// Stand-in for the Unity engine, which is not rebuilt here: only the members the game's scripts and
// the start call, and a host side (Engine) that runs frames, keys and scene loads as Unity would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static double clock;
		internal static List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)> ();
		internal static List<(GameObject target, double due)> destroys = new List<(GameObject, double)> ();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> (), next = new HashSet<KeyCode> ();
		internal static string loading;

		// The key is down in the next frame.
		public static void Press (KeyCode key) => next.Add (key);

		public static void Frame (float seconds)
		{
			keys = next;
			next = new HashSet<KeyCode> ();
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			var all = objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var b in all)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (var b in all)
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Send (b, "Update");
			foreach (var i in invokes.FindAll (i => i.due <= clock + 1e-9)) {
				invokes.Remove (i);
				Send (i.target, i.method);
			}
			foreach (var d in destroys.FindAll (d => d.due <= clock + 1e-9)) {
				destroys.Remove (d);
				Remove (d.target);
			}
			if (loading != null)
				Load (loading);
		}

		public static void Load (string name)
		{
			loading = null;
			foreach (var o in objects.ToArray ())
				Remove (o);
			Application.loadedLevelName = name;
			if (scenes.TryGetValue (name, out var build))
				build ();
		}

		static void Remove (GameObject o)
		{
			if (!objects.Remove (o))
				return;
			foreach (var c in o.components)
				Send (c, "OnDestroy");
			foreach (var t in o.transform.children)
				Remove (t.gameObject);
			invokes.RemoveAll (i => i.target.gameObject == o);
		}

		// Unity calls its messages by name, private ones and a base class's too.
		internal static void Send (object target, string method)
		{
			for (var t = target.GetType (); t != null; t = t.BaseType) {
				var m = t.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					m.Invoke (target, null);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Unlike Unity, a component's name is its own field and stays null instead of giving its
	/// GameObject's name. The == operator is not overloaded, so a destroyed object never compares
	/// equal to null.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>
		/// Unlike Unity, this copies only the GameObject's own components, not its children, and
		/// ignores rotation; anything other than a GameObject throws at the cast.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)");
			foreach (var c in source.components)
				if (!(c is Transform))
					copy.Add ((Component)c.MemberwiseClone ());
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// Unity also destroys a component passed here, but this stub casts to GameObject and
		/// throws.
		/// </summary>
		public static void Destroy (Object obj, float delay = 0) => Engine.destroys.Add (((GameObject)obj, Engine.clock + delay));
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public bool active = true;
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer> ();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();
		public void SetActive (bool value) => active = value;

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T ();
			Add (c);
			return c;
		}

		internal void Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			// Awake is sent at once even on an inactive object, while Unity waits until the object
			// becomes active.
			Engine.Send (c, "Awake");
		}

		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof (T));
		public Component GetComponent (Type type) => components.Find (type.IsInstanceOfType);

		public T GetComponentInChildren<T> () where T : Component
			=> GetComponent<T> () ?? transform.children.Select (t => t.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);

		public static GameObject Find (string name) => Engine.objects.Find (o => o.name == name && o.activeInHierarchy);

		public void SendMessage (string method)
		{
			foreach (var c in components.ToArray ())
				Engine.Send (c, method);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public Renderer renderer => GetComponent<Renderer> ();
		public Collider2D collider2D => GetComponent<Collider2D> ();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem> ();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke (string method, float delay) => Engine.invokes.Add ((this, method, Engine.clock + delay));
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles, localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			// Here children keep their own position, while in Unity they move with the parent;
			// setting null throws instead of detaching, and the old parent keeps the child in its
			// list.
			set {
				parentTransform = value;
				value.children.Add (this);
			}
		}

		public Transform GetChild (int index) => children[index];
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color (1, 1, 1);
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
	}

	public class Collision2D { }

	/// <summary>
	/// Unlike Unity, nothing here moves a body by its velocity, and there is no gravity.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		// One physics step of 0.02 s at mass 1.
		public void AddForce (Vector2 force) => velocity += force * 0.02f;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int> ();
		public int GetInteger (string name) => integers.TryGetValue (name, out var value) ? value : 0;
		public void SetInteger (string name, int value) => integers[name] = value;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5, aspect = 16 / 9f;

		/// <summary>
		/// Picks the first active object with a Camera, while Unity picks by the MainCamera tag.
		/// </summary>
		public static Camera main => Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play () => isPlaying = true;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
		public static float Distance (Vector2 a, Vector2 b) => (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		// A critically damped spring towards target, over this frame's deltaTime.
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
		{
			// Unlike Unity, there is no speed cap and no overshoot check.
			float omega = 2 / Math.Max (0.0001f, smoothTime), x = omega * Time.deltaTime;
			float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = current - target, step = (velocity + change * omega) * Time.deltaTime;
			velocity = (velocity - step * omega) * decay;
			return target + (change + step) * decay;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs (float f) => Math.Abs (f);
		public static int Max (int a, int b) => Math.Max (a, b);
		public static float Cos (float f) => (float)Math.Cos (f);
		public static float Sin (float f) => (float)Math.Sin (f);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Time
	{
		public static float time => (float)Engine.clock;
		public static float deltaTime, timeScale = 1;
	}

	public enum KeyCode { Space, Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Engine.keys.Contains (key);
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static string persistentDataPath = Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "game")).FullName;
		public static void LoadLevel (string name) => Engine.loading = name;
		/// <summary>
		/// Writes an empty file where Unity writes a PNG.
		/// </summary>
		public static void CaptureScreenshot (string path) => File.WriteAllBytes (path, new byte[0]);
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
	}

	public static class Screen
	{
		public static int width = 800;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Resources
	{
		// Text files load as TextAsset, anything else as a Material of that name.
		public static Object Load (string path, Type type = null)
		{
			var file = Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path)), Path.GetFileName (path) + ".*").FirstOrDefault ();
			if (file == null)
				return null;
			return file.EndsWith (".txt") ? new TextAsset { text = File.ReadAllText (file) } : new Material { name = path };
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Material : Object { }
	public class Sprite : Object { }
}
