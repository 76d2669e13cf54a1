// Stand-in for the Unity engine (not rebuilt): the members that src/ calls, plus the frame loop
// (Engine) that Unity itself would run. Written from the callers in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public override string ToString() => $"({x:0.00}, {y:0.00})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		/// <summary>
		/// Unlike Unity's Vector3.Lerp, t is not clamped here, so a t above 1 goes past b.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>
		/// t is not clamped here, whereas Unity's Color.Lerp clamps it to the range 0 to 1.
		/// </summary>
		public static Color Lerp(Color x, Color y, float t) =>
			new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		/// <summary>
		/// The upper bound is never returned, whereas Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}

	public static class Time
	{
		public static float deltaTime => Engine.DeltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Only null gives false here, whereas in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// This only sets the flag, whereas Unity also sends OnEnable or OnDisable to the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			// As the serializer would, every UnityEvent field holds an event, wired or not.
			for (var t = c.GetType(); t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.FieldType == typeof(Events.UnityEvent) && f.GetValue(c) == null) f.SetValue(c, new Events.UnityEvent());
			if (c is MonoBehaviour mb)
			{
				// Awake is sent even on an inactive object, and OnEnable never follows it; Unity
				// waits to send Awake until the object is active and then sends OnEnable.
				Engine.Send(mb, "Awake");
				Engine.unstarted.Add(mb);
			}
			return c;
		}

		// Calls the method of that name on every component, whatever its access.
		public void SendMessage(string methodName)
		{
			// A name that no component has is skipped without a word, whereas Unity's SendMessage
			// logs an error when it finds no receiver.
			foreach (var c in components.ToArray()) Engine.Send(c, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get => parentTransform;
			// localPosition is kept, so the world position moves with the new parent, whereas
			// Unity's parent setter keeps the world position.
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public Vector3 position
		{
			// Positions are only added, so parent rotation and scale are ignored here, whereas
			// Unity applies both.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		/// <summary>
		/// Only direct children are matched, by exact name, whereas Unity's Find also takes
		/// slash-separated paths.
		/// </summary>
		public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this);
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		internal double resumeAt;
		internal bool done;
	}

	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (var line in File.ReadAllLines(file))
					{
						var cut = line.IndexOf('\t');
						if (cut > 0) values[line.Substring(0, cut)] = line.Substring(cut + 1);
					}
			}
			return values;
		}

		static void Save() => File.WriteAllLines(file, Values().Select(p => p.Key + "\t" + p.Value));

		public static bool HasKey(string key) => Values().ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values().TryGetValue(key, out var v) ? v : defaultValue;
		/// <summary>
		/// Each setter rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values()[key] = value.ToString(); Save(); }
		public static void SetString(string key, string value) { Values()[key] = value; Save(); }
		public static void DeleteAll() { Values().Clear(); Save(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only the path plus .txt is looked for, whereas Unity also loads text assets with
			// extensions such as .json or .bytes.
			return File.Exists(file) ? new T { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, int value) => fields[fieldName] = value.ToString();
	}

	// A download; a coroutine that yields it resumes once it is done.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly System.Threading.Tasks.Task task;
		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }

		public WWW(string url, WWWForm form = null)
		{
			task = Fetch(url, form);
		}

		async System.Threading.Tasks.Task Fetch(string url, WWWForm form)
		{
			try
			{
				var answer = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await answer.Content.ReadAsStringAsync();
				if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		internal void Wait() => task.Wait();
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// Read by the code; the example (the device) writes it.
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static bool mouseDown, mouseHeld;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		// One screen pixel is one world unit; the ray runs along +z.
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + p;
		public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = transform.position + new Vector3(p.x, p.y, 0f) };
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal bool Live => enabled && gameObject.activeInHierarchy;
		internal bool Contains(Vector3 p) => Within(p, transform.position, size);
		// Whether the point lies in the box of that size around the centre, on x and y.
		internal static bool Within(Vector2 p, Vector3 centre, Vector2 size) =>
			Math.Abs(p.x - centre.x) <= size.x / 2 && Math.Abs(p.y - centre.y) <= size.y / 2;
		internal bool Overlaps(Collider o)
		{
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2
				&& Math.Abs(a.z - b.z) < (size.z + o.size.z) / 2;
		}
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class Collision
	{
		public Transform transform { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		public void AddForce(float x, float y, float z) => velocity = velocity + new Vector3(x, y, z) * (Engine.DeltaTime / mass);
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity)
		{
			hit = default;
			var best = Engine.objects.SelectMany(o => o.components.OfType<Collider>())
				.Where(c => c.Live && c.Contains(ray.origin) && c.transform.position.z + c.size.z / 2 >= ray.origin.z)
				.OrderBy(c => c.transform.position.z - c.size.z / 2).FirstOrDefault();
			if (best == null || best.transform.position.z - best.size.z / 2 - ray.origin.z > maxDistance) return false;
			hit.collider = best;
			return true;
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point) => Engine.objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<Collider2D>())
			.FirstOrDefault(c => c.enabled && Collider.Within(point, c.transform.position, c.size));
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		/// <summary>
		/// Clear also marks the system as stopped, whereas Unity's Clear only removes the particles
		/// and leaves isPlaying unchanged.
		/// </summary>
		public void Clear() { isPlaying = false; }
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Vector2 GetTextureOffset(string property) => offsets.TryGetValue(property, out var v) ? v : default;
		public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1f, 1f, 1f);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class TextArea : Attribute
	{
		public TextArea(int minLines, int maxLines) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	// The engine's part: the frame loop that Unity runs. Time goes in fixed frames of 1/60 s.
	public static class Engine
	{
		public const float DeltaTime = 1f / 60f;
		static double time;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Collider mouseTarget;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static IReadOnlyList<GameObject> Objects => objects;

		// Drops the loaded scene.
		public static void Clear()
		{
			objects.Clear(); unstarted.Clear(); coroutines.Clear(); touching.Clear();
			mouseTarget = null; time = 0;
			Input.mouseDown = Input.mouseHeld = false; Input.touches = new Touch[0]; Input.acceleration = default;
		}

		// The method of that name on the class or its bases, whatever its access.
		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		public static object Send(Component target, string name, params object[] args)
		{
			var m = Method(target.GetType(), name);
			if (m == null || m.GetParameters().Length != args.Length) return null;
			try
			{
				var result = m.Invoke(target, args);
				if (result is IEnumerator routine && target is MonoBehaviour mb) return mb.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, the exception is logged and the frame goes on.
				Console.WriteLine("exception: " + e.InnerException);
				return null;
			}
		}

		public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines.Where(c => c.owner == owner)) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Console.WriteLine("exception: " + e);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waiting = top.Current;
				if (top.Current is WaitForSeconds w) co.resumeAt = time + w.seconds - 1e-6;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waiting)
			{
				case WaitForSeconds _: return time >= co.resumeAt;
				case Coroutine other: return other.done;
				// Waiting blocks the whole frame until the download ends, so the coroutine always
				// resumes in this frame; Unity keeps running frames and resumes the coroutine once
				// the download is done.
				case WWW www: www.Wait(); return true;
				default: return true;
			}
		}

		static IEnumerable<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		// One frame: Start, the physics step, the mouse, Update, then the coroutines.
		public static void Step()
		{
			time += DeltaTime;
			foreach (var b in unstarted.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList())
			{
				unstarted.Remove(b);
				Send(b, "Start");
			}
			// Physics takes one step per frame at the frame's 1/60 s and no FixedUpdate is sent,
			// whereas Unity steps physics on its own fixed interval and calls FixedUpdate there.
			PhysicsStep();
			if (Input.mouseDown)
			{
				Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit);
				mouseTarget = hit.collider;
				if (mouseTarget != null) foreach (var c in mouseTarget.gameObject.components.ToArray()) Send(c, "OnMouseDown");
			}
			else if (Input.mouseHeld && mouseTarget != null)
				foreach (var c in mouseTarget.gameObject.components.ToArray()) Send(c, "OnMouseDrag");
			if (!Input.mouseHeld) mouseTarget = null;
			foreach (var b in Live()) Send(b, "Update");
			foreach (var co in coroutines.ToList())
				if (!co.done && Ready(co)) Advance(co);
			coroutines.RemoveAll(c => c.done);
			Input.mouseDown = false;
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / DeltaTime); i < n; i++) Step();
		}

		// A pause or resume of the application.
		public static void Pause(bool paused)
		{
			foreach (var b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) Send(b, "OnApplicationPause", paused);
		}

		static void PhysicsStep()
		{
			var colliders = objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToList();
			foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null))
			{
				if (body.useGravity) body.velocity.y -= 9.81f * DeltaTime;
				var own = body.GetComponent<Collider>();
				// Only the downward speed is zeroed while the body overlaps a solid collider;
				// nothing pushes the body out or stops sideways motion, as Unity's physics would.
				if (body.velocity.y < 0 && own != null && colliders.Any(c => c.gameObject != body.gameObject && !c.isTrigger && !own.isTrigger && own.Overlaps(c)))
					body.velocity.y = 0;
				body.transform.localPosition = body.transform.localPosition + body.velocity * DeltaTime;
			}
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Overlaps(b))
						now.Add((a, b));
				}
			foreach (var pair in now) Contact(pair, touching.Contains(pair) ? "Stay" : "Enter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Contact(pair, "Exit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Contact((Collider a, Collider b) pair, string phase)
		{
			bool trigger = pair.a.isTrigger || pair.b.isTrigger;
			foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
				foreach (var c in self.gameObject.components.ToArray())
					if (trigger) Send(c, "OnTrigger" + phase, other);
					else Send(c, "OnCollision" + phase, new Collision { transform = other.transform });
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	// Scrub names this namespace; nothing of it is used.
	internal class Namespace { }
}
