// A plain stand-in of the Unity 4 engine, not Unity: only the members that the scripts call, written
// from those callers, and Engine, through which the host and the tests load scenes and run frames.
// Nothing is rendered, played or simulated: GUI calls are recorded, collisions come from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		public string name;

		internal bool destroyed;

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

		// A destroyed object compares equal to null and tests false.
		public static bool operator ==(Object a, Object b) { return Alive(a) ? (object)a == b : !Alive(b); }

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return Alive(o); }

		// Clones a GameObject with its components; references to the original's own parts point at
		// the clone's.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned in this stub; Unity also clones a component or other
			// Object and returns the same type.
			var o = (GameObject)original;
			var c = new GameObject(o.name + "(Clone)") { tag = o.tag };
			var map = new Dictionary<object, object> { { o, c } };
			foreach (var k in o.components)
				map[k] = k is Transform ? c.transform : c.AddComponent(k.GetType());
			foreach (var k in o.components)
				for (var t = k.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(k);
						f.SetValue(map[k], v != null && map.ContainsKey(v) ? map[v] : v);
					}
			c.transform.position = position;
			c.transform.rotation = rotation;
			return c;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Engine.destroys.Add(new Engine.Wait { who = obj, at = Time.time + t });
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public Transform transform;

		bool active = true;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// A prefab: kept out of the scene, so it is only instantiated.
		public static GameObject Prefab(string name)
		{
			var g = new GameObject(name);
			Engine.objects.Remove(g);
			return g;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return active; } }

		/// <summary>
		/// In this stub only the flag changes, and no OnEnable or OnDisable is called, unlike
		/// Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.active && g.name == name); }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.active && g.tag == tag); }

		/// <summary>
		/// In this stub only public methods are reached and a missing receiver is silent, while
		/// Unity also calls non-public methods and by default logs an error when nothing receives
		/// the message.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.ToArray())
				c.GetType().GetMethod(methodName)?.Invoke(c, new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public Light light { get { return gameObject.GetComponent<Light>(); } }

		public Animation animation { get { return gameObject.animation; } }
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward = new Vector3(0f, 0f, 1f);

		/// <summary>
		/// Only forward changes here; rotation is left as it was, whereas in Unity forward follows
		/// from rotation.
		/// </summary>
		public void LookAt(Vector3 worldPosition) { forward = (worldPosition - position) * (1f / Vector3.Distance(worldPosition, position)); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.waits.Add(new Engine.Wait { who = this, method = methodName, at = Time.time + time }); }

		public void CancelInvoke(string methodName) { Engine.waits.RemoveAll(w => w.who == this && w.method == methodName); }

		// Runs the routine up to its next yield; WaitForSeconds resumes it after scaled seconds.
		public void StartCoroutine(IEnumerator routine)
		{
			// A routine whose first step was started from Start is due at once and resumes later
			// in the same Frame, while in Unity a yield of null resumes on the next frame.
			if (routine.MoveNext())
			{
				var w = routine.Current as WaitForSeconds;
				Engine.waits.Add(new Engine.Wait { who = this, routine = routine, at = Time.time + (w == null ? 0f : w.seconds) });
			}
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		public string played;

		public void Play(string animation) { played = animation; }
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collision
	{
		public GameObject gameObject;

		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 point;

		public Vector3 normal;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }

		// The shortest rotation from one direction to another: their cross product, and w from their
		// dot product, normalised.
		public static Quaternion FromToRotation(Vector3 a, Vector3 b)
		{
			var q = new Quaternion { x = a.y * b.z - a.z * b.y, y = a.z * b.x - a.x * b.z, z = a.x * b.y - a.y * b.x };
			q.w = Vector3.Distance(a, default(Vector3)) * Vector3.Distance(b, default(Vector3)) + a.x * b.x + a.y * b.y + a.z * b.z;
			var n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion { x = q.x / n, y = q.y / n, z = q.z / n, w = q.w / n };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }

		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, width, height); }
	}

	public class GUIStyle
	{
		public string name;

		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;

		// A skin of blank styles, each named by its index.
		public GUISkin(int styles) { customStyles = Enumerable.Range(0, styles).Select(i => new GUIStyle { name = i.ToString() }).ToArray(); }
	}

	// Draws nothing: each call is recorded for the frame, and a button takes the frame's click.
	public static class GUI
	{
		public static void Box(Rect position, string text, GUIStyle style) { Engine.drawn.Add(("Box", style.name, position)); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add(("Button", style.name, position));
			if (Engine.click == null || !position.Contains(Engine.click.Value))
				return false;
			Engine.click = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Engine.drawn.Add(("Label", text, position)); }

		public static void DrawTexture(Rect position, Texture image) { Engine.drawn.Add(("DrawTexture", image.name, position)); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub; Unity reports the real screen size.
		/// </summary>
		public const int width = 1280, height = 720;
	}

	// Kept in memory for the run; a missing key reads 0 or "".
	public static class PlayerPrefs
	{
		public static Dictionary<string, string> stored = new Dictionary<string, string>();

		public static void SetInt(string key, int value) { stored[key] = value.ToString(); }

		/// <summary>
		/// Here GetInt parses whatever string is stored, so a value set with SetString("1") reads
		/// as 1; Unity keeps ints and strings apart and would return 0.
		/// </summary>
		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetString(string key, string value) { stored[key] = value; }

		public static string GetString(string key)
		{
			string value;
			return stored.TryGetValue(key, out value) ? value : "";
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index) { Engine.pending = index; }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum AndroidActivityIndicatorStyle { Small }

	// The device's spinner: nothing to show here.
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }

		public static void StartActivityIndicator() { }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	// The engine's part: the scene, frames, level loads, and the player's keys and click.
	public static class Engine
	{
		public class Wait
		{
			public Object who;

			public float at;

			public string method;

			public IEnumerator routine;
		}

		public static List<GameObject> objects = new List<GameObject>();

		public static List<Wait> waits = new List<Wait>(), destroys = new List<Wait>();

		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();

		public static List<(string kind, string what, Rect rect)> drawn = new List<(string, string, Rect)>();

		public static HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static Vector3? click;

		public static bool quit;

		internal static int pending;

		public static void Reset()
		{
			objects.Clear();
			waits.Clear();
			destroys.Clear();
			drawn.Clear();
			held.Clear();
			PlayerPrefs.stored.Clear();
			click = null;
			quit = false;
			pending = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
		}

		public static void Load(int level)
		{
			foreach (var g in objects.ToArray())
				Kill(g);
			pending = 0;
			Application.loadedLevel = level;
			Console.WriteLine("LoadLevel " + level);
			scenes[level]();
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			drawn.Clear();
			var all = objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in all)
				if (b.enabled && !b.started)
				{
					b.started = true;
					var routine = Call(b, "Start") as IEnumerator;
					if (routine != null)
						b.StartCoroutine(routine);
				}
			foreach (var w in Due(waits))
				if (w.who)
				{
					if (w.routine != null)
						((MonoBehaviour)w.who).StartCoroutine(w.routine);
					else
						Call(w.who, w.method);
				}
			foreach (var b in all)
				if (b.enabled && b.started)
					Call(b, "Update");
			foreach (var b in all)
				if (b.enabled && b.started)
					Call(b, "OnGUI");
			click = null;
			foreach (var w in Due(destroys))
				Kill(w.who);
			if (pending > 0)
				Load(pending);
		}

		static List<Wait> Due(List<Wait> list)
		{
			var due = list.Where(w => w.at <= Time.time).ToList();
			list.RemoveAll(due.Contains);
			return due;
		}

		static object Call(object target, string method)
		{
			var m = target.GetType().GetMethod(method, Type.EmptyTypes);
			return m == null ? null : m.Invoke(target, null);
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			var g = o as GameObject;
			if ((object)g == null)
				return;
			objects.Remove(g);
			foreach (var c in g.components)
				c.destroyed = true;
		}
	}
}
