// Stand-in for the Unity 4 engine (UnityEngine and UnityEngine.UI): not the engine, a plain host
// with the members that src/ calls, that builds levels from code and runs frames at a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		// Copies the object with its children, components and field values; references into the
		// copied tree point at the copies. The copy is a root object.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = Copy((GameObject)original, map);
			foreach (var pair in map.ToList())
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(GameObject))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject source, Dictionary<object, object> map)
		{
			// The copy keeps the source's name, unlike Unity, which names a cloned root with a
			// (Clone) suffix.
			var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object copy)) return copy;
			if (value is Object[] array)
			{
				var result = (Object[])array.Clone();
				for (int i = 0; i < array.Length; i++) result[i] = (Object)Remap(array[i], map);
				return result;
			}
			// A plain serializable class of the project's is copied, as the engine does.
			if (value.GetType().IsClass && !(value is Object) && value.GetType().Assembly != typeof(object).Assembly)
				return typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(value, null);
			return value;
		}

		public static void Destroy(Object obj, float seconds = 0)
		{
			Engine.destroys.Add((obj, Time.time + seconds));
		}

		/// <summary>
		/// Only a GameObject is accepted here, and a component gives an InvalidCastException; Unity
		/// instead keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).kept = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws for a tag that is not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public void SetActive(bool value) { activeSelf = value; }

		public void SetActiveRecursively(bool value)
		{
			SetActive(value);
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// No Awake or OnEnable is called when a component is added, unlike Unity; the host calls
		/// only Start, on the next frame.
		/// </summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		// Calls the method of that name on each component, by reflection.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToList())
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(m => m.Name == methodName))
				{
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
					received = true;
				}
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public string tag { get { return gameObject.tag; } }
		public bool active { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add(r);
			r.Step();
		}

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// The world position adds only the parents' positions; parent rotation and scale are
		/// ignored, unlike Unity.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// World angles equal local ones whatever the parent is, unlike Unity.
		/// </summary>
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

		public Transform parent
		{
			get { return parentTransform; }
			// Reparenting keeps localPosition, so the world position moves; Unity's parent setter
			// keeps the world position instead.
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
	}

	public class Renderer : Behaviour { public Material material; }
	public class Collider : Behaviour { }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class GUIText : Behaviour { public string text = ""; public Color color = new Color(1, 1, 1, 1); }
	public class GUITexture : Behaviour { public Color color = new Color(1, 1, 1, 1); }
	public class Texture : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// Only the clip's name is printed, and no sound plays.
			Console.WriteLine("plays clip " + clip.name);
		}
	}

	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
	}

	public static class Mathf
	{
		public static float PingPong(float t, float length)
		{
			t = t - (float)Math.Floor(t / (length * 2)) * length * 2;
			return length - Math.Abs(t - length);
		}

		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime stays 0.02 every frame, whereas Unity measures it from each real frame.
		/// </summary>
		public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f, timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 800;
	}

	public enum KeyCode { None, Space, Escape, LeftArrow, RightArrow }

	public struct Touch
	{
		public Vector2 position;
	}

	// The host sets keys and touches each frame.
	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static List<Touch> touches = new List<Touch>();
		internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool anyKeyDown { get { return keys.Any(k => !lastKeys.Contains(k)); } }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static float GetAxisRaw(string axis)
		{
			return axis != "Horizontal" ? 0 : GetKey(KeyCode.LeftArrow) ? -1 : GetKey(KeyCode.RightArrow) ? 1 : 0;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Always false here, while Unity reports the running platform.
		/// </summary>
		public static bool isWebPlayer { get { return false; } }
		public static int loadedLevel = -1;
		public static string loadedLevelName;

		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// An unregistered name throws from First here, while Unity logs an error instead.
		/// </summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = Engine.levels.First(l => l.Value.name == name).Key; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	// Colliders are boxes centred on their object's position and sized by its localScale.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float nearest = distance;
			foreach (Collider c in Engine.Live<Collider>())
			{
				Vector3 min = Engine.Min(c), max = Engine.Max(c);
				if (Engine.Inside(origin, min, max)) continue;
				float enter = 0, exit = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float o = Engine.Axis(origin, i), d = Engine.Axis(direction, i), lo = Engine.Axis(min, i), hi = Engine.Axis(max, i);
					if (d == 0) { if (o < lo || o > hi) exit = -1; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}
	}

	// The host: it registers the levels' builders and runs frames.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
		internal static int? pendingLevel;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;

		public static void Register(int index, string name, Action build) { levels[index] = (name, build); }

		// Empties the scene, for a host that starts again.
		public static void Reset()
		{
			objects.Clear();
			destroys.Clear();
			routines.Clear();
			touching.Clear();
			Input.keys.Clear();
			Input.touches.Clear();
			pendingLevel = null;
			frame = 0;
			Time.time = 0;
		}

		public static void Step()
		{
			frame++;
			Time.time = frame * Time.deltaTime;
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			Call("FixedUpdate");
			var now = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody body in Live<Rigidbody>())
			{
				body.transform.position = body.transform.position + body.velocity * Time.fixedDeltaTime;
				Collider own = body.collider;
				if (own == null || !own.enabled) continue;
				// OnTriggerEnter goes only to the moving body's own MonoBehaviours and needs no
				// trigger flag, whereas Unity requires a trigger collider and sends the message to
				// both objects.
				foreach (Collider other in Live<Collider>().Where(c => c.gameObject != body.gameObject && Overlaps(own, c)))
					if (now.Add((own, other)) && !touching.Contains((own, other)))
						foreach (MonoBehaviour b in body.gameObject.components.OfType<MonoBehaviour>().ToList())
							Call(b, "OnTriggerEnter", other);
			}
			touching = now;
			Call("Update");
			foreach (Routine r in routines.ToList())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.wake - 0.0001f) r.Step();
			foreach (var d in destroys.Where(d => d.at <= Time.time + 0.0001f).ToList())
			{
				destroys.Remove(d);
				Kill(d.obj);
			}
			if (pendingLevel is int index)
			{
				pendingLevel = null;
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
				Application.loadedLevel = index;
				Application.loadedLevelName = levels[index].name;
				levels[index].build();
				Console.WriteLine("level " + index + " " + levels[index].name + " loaded");
			}
			Input.lastKeys = new HashSet<KeyCode>(Input.keys);
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wake;
			public int frame;

			public void Step()
			{
				frame = Engine.frame;
				if (!body.MoveNext()) routines.Remove(this);
				else wake = Time.time + (body.Current is WaitForSeconds w ? w.seconds : 0);
			}
		}

		// Enabled components of active objects.
		internal static List<T> Live<T>() where T : Component
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>())
				.Where(c => !(c is Behaviour b) || b.enabled).ToList();
		}

		static void Call(string method)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started))
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, method);
		}

		static void Call(Component c, string method, params object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null && m.GetParameters().Length == args.Length) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Kill(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
				foreach (Component c in g.components) c.destroyed = true;
				g.transform.parent = null;
				objects.Remove(g);
			}
			else if (obj is Component c) c.gameObject.components.Remove(c);
		}

		internal static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		internal static Vector3 Min(Component c) { return c.transform.position - Half(c); }
		internal static Vector3 Max(Component c) { return c.transform.position + Half(c); }
		static Vector3 Half(Component c) { Vector3 s = c.transform.localScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f; }

		internal static bool Inside(Vector3 p, Vector3 min, Vector3 max)
		{
			return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
		}

		static bool Overlaps(Collider a, Collider b)
		{
			Vector3 aMin = Min(a), aMax = Max(a), bMin = Min(b), bMax = Max(b);
			return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Button : Behaviour { public bool interactable = true; }
}
