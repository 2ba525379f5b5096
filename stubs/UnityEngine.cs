// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI): the members
// that the game's scripts call, working on a simulated clock of 60 frames a second. Host, at the end,
// is the editor's and player loop's part, for example/ and tests/ only: scene builders, prefabs,
// frames, input and reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		// As in Unity, a destroyed object equals null.
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>
		/// Only a GameObject can be copied here, and passing a component fails the cast, while
		/// Unity's Instantiate copies the component's whole game object and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate(Object original) => Host.Clone((GameObject)original);
		/// <summary>
		/// Removal waits for the end of the frame as in Unity, but the host removes only
		/// GameObjects, so a destroyed component stays in place, while Unity removes it.
		/// </summary>
		public static void Destroy(Object o) => Host.destroying.Add(o);
		public static void DestroyObject(Object o) => Destroy(o);
		/// <summary>
		/// A component passed here fails the cast, whereas Unity keeps that component's game
		/// object.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
		public static Object FindObjectOfType(Type type) =>
			Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab, self = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = Attach(new Transform());
			Host.objects.Add(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { self = value; Host.Refresh(this); }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() { var c = Attach(new T()); Host.Refresh(this); return c; }
		/// <summary>
		/// The component's name is copied once, so its components never see a later rename of the
		/// game object, while in Unity a component's name is always its game object's name.
		/// </summary>
		internal T Attach<T>(T c) where T : Component { c.gameObject = this; c.name = name; components.Add(c); return c; }

		/// <summary>
		/// A message that no component has is dropped without a word, whereas Unity logs an error
		/// by default when no receiver is found.
		/// </summary>
		public void SendMessage(string method, object arg = null)
		{
			foreach (var mb in components.OfType<MonoBehaviour>().ToArray()) Host.Call(mb, method, arg);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled { get => on; set { on = value; Host.Refresh(gameObject); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;
		public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(this, routine);
		public Coroutine StartCoroutine(string method) => StartCoroutine((IEnumerator)Host.Call(this, method, null));
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The host treats this like a yield of null and resumes the coroutine on the next frame after
	/// Update, since no fixed-step loop runs.
	/// </summary>
	public class WaitForFixedUpdate { }

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform value)
		{
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
		}

		public Transform root => _parent == null ? this : _parent.root;
		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}
		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		/// <summary>
		/// Scale is left out here, so a scaled parent does not stretch its children's positions,
		/// unlike Unity's TransformPoint, which applies scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float this[int i]
		{
			get => i == 0 ? x : i == 1 ? y : z;
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
		public static Vector3 operator /(Vector3 a, float k) => new Vector3(a.x / k, a.y / k, a.z / k);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			float h = degrees * Mathf.Deg2Rad / 2, s = MathF.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(Vector3 e) => Axis(Vector3.up, e.y) * Axis(Vector3.right, e.x) * Axis(Vector3.forward, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3(Wrap(MathF.Asin(Math.Clamp(-m12, -1, 1))), Wrap(MathF.Atan2(m02, m22)), Wrap(MathF.Atan2(m10, m11)));
			}
		}

		static float Wrap(float radians) => ((radians * Mathf.Rad2Deg) % 360 + 360) % 360;
		static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		static Quaternion Mix(Quaternion a, Quaternion b, float wa, float wb) =>
			new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			Quaternion q = Mix(a, b, 1 - t, Dot(a, b) < 0 ? -t : t);
			float n = MathF.Sqrt(Dot(q, q));
			return Mix(q, q, 1 / n, 0);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float cos = Dot(a, b);
			if (cos < 0) { b = Mix(b, b, -1, 0); cos = -cos; }
			if (cos > 0.9995f) return Lerp(a, b, t);
			float angle = MathF.Acos(cos), sin = MathF.Sin(angle);
			return Mix(a, b, MathF.Sin((1 - t) * angle) / sin, MathF.Sin(t * angle) / sin);
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross(up, f).normalized, u = Vector3.Cross(f, r);
			if (f.magnitude == 0 || r.magnitude == 0) return identity;
			float trace = r.x + u.y + f.z, s;
			if (trace > 0)
			{
				s = MathF.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = MathF.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public static implicit operator Color32(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
		static byte Byte(float v) => (byte)MathF.Round(Mathf.Clamp01(v) * 255);
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Clamp01(float v) => Math.Clamp(v, 0, 1);
		public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Min(float a, float b) => Math.Min(a, b);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => unscaledDeltaTime * timeScale;
		/// <summary>
		/// Every frame lasts exactly Host.frame, 1/60 of a second, so frame timing does not vary
		/// from run to run.
		/// </summary>
		public static float unscaledDeltaTime => Host.frame;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed, set again by Host.Reset, makes every run draw the same sequence, unlike
		/// Unity, which seeds from the system at start.
		/// </summary>
		internal static System.Random rng = new System.Random(1);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}

	public enum KeyCode { None, Space, Escape }

	public static class Input
	{
		internal static bool held;
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can be held here, and other buttons always read false.
		/// </summary>
		public static bool GetMouseButton(int button) => held && button == 0;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM, tvOS }

	// The host and tests set the platform fields in place of a device.
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isMobilePlatform;
		public static int targetFrameRate = -1;
		public static void Quit() => Host.quit = true;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "PC";
	}

	// Kept in memory for the run of the program.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> data = new Dictionary<string, object>();
		public static int GetInt(string key, int value = 0) => data.TryGetValue(key, out var v) && v is int i ? i : value;
		public static float GetFloat(string key, float value = 0) => data.TryGetValue(key, out var v) && v is float f ? f : value;
		public static void SetInt(string key, int value) => data[key] = value;
		public static void SetFloat(string key, float value) => data[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message?.ToString());
		public static void LogError(object message) => Host.Print("Error: " + message);
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// Logs what it plays in place of a sound device.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Debug.Log($"Sound: {clip?.name} at {volumeScale}");
		public void Play() => Debug.Log($"Sound: {clip?.name} at {volume}{(loop ? ", looped" : "")}");
		public void Stop() => Debug.Log("Sound stopped");
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material();
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; Debug.Log(name + " plays"); }
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		/// <summary>
		/// No gravity, drag or collision response is simulated, and Force scales by the frame's
		/// deltaTime where Unity uses the fixed physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		/// <summary>
		/// The box size is not multiplied by the transform's scale in Center, Extent or Raycast,
		/// whereas Unity scales a box collider with its transform.
		/// </summary>
		public Vector3 center, size = Vector3.one;
		internal Vector3 Center() => transform.position + transform.rotation * center;

		// Half the size of the box's bounds along the world axes.
		internal Vector3 Extent()
		{
			Quaternion r = transform.rotation;
			Vector3 a = r * new Vector3(size.x / 2, 0, 0), b = r * new Vector3(0, size.y / 2, 0), c = r * new Vector3(0, 0, size.z / 2);
			return new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	// Orthographic: a screen point becomes a ray along the camera's forward.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Ray ScreenPointToRay(Vector3 p)
		{
			float k = 2 * orthographicSize / Host.height;
			Vector3 offset = new Vector3((p.x - Host.width / 2) * k, (p.y - Host.height / 2) * k, 0);
			return new Ray(transform.position + transform.rotation * offset, transform.forward);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Only enabled box colliders on active objects are tested, triggers included, and a ray
		/// that starts inside a box hits it at the ray's origin, whereas Unity reports no hit for a
		/// collider that contains the origin.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float best = float.MaxValue;
			foreach (var box in Host.Boxes())
			{
				Quaternion back = Quaternion.Inverse(box.transform.rotation);
				Vector3 o = back * (ray.origin - box.Center()), d = back * ray.direction;
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float h = box.size[i] / 2;
					if (Math.Abs(d[i]) < 1e-6f) { if (Math.Abs(o[i]) > h) near = float.MaxValue; continue; }
					float a = (-h - o[i]) / d[i], b = (h - o[i]) / d[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far && near < best)
				{
					best = near;
					hit = new RaycastHit { point = ray.origin + ray.direction * near, collider = box };
				}
			}
			return hit.collider != null;
		}
	}

	// Fetches its URL when made, with a short timeout; text is empty on failure.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
		public string text = "";
		/// <summary>
		/// The download has already finished or failed when the constructor returns, so isDone is
		/// true at once, while Unity's WWW downloads in the background.
		/// </summary>
		public bool isDone = true;
		public WWW(string url)
		{
			try { text = client.GetStringAsync(url).Result; }
			catch (Exception) { }
		}
		public void Dispose() { }
	}

	public static class Host
	{
		public const float frame = 1 / 60f, width = 800, height = 600;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(float due, Action act)> later = new List<(float, Action)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static bool building;
		static int frames;
		internal static string scene, loading;
		public static bool quit;
		public static readonly List<string> log = new List<string>();

		public static void Scene(string name, Action build) => builders[name] = build;

		// Builds a scene as loading its file would: Awake and OnEnable wait until every object is in.
		public static void Load(string name)
		{
			foreach (var go in objects.ToArray()) if (!go.transform.root.gameObject.kept) Kill(go);
			scene = name;
			Print("Scene: " + name);
			building = true;
			try { builders[name](); }
			finally { building = false; }
			foreach (var go in objects.ToArray()) Sync(go);
		}

		// An object outside every scene, for Instantiate to copy.
		public static void Prefab(GameObject go) => go.prefab = true;

		public static GameObject Find(string name) =>
			objects.Where(g => g.name == name && !g.prefab).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
		public static IEnumerable<GameObject> Active => objects.Where(g => g.activeInHierarchy);
		public static void Mouse(float x, float y) { Input.held = true; Input.mousePosition = new Vector3(x, y); }
		public static void Release() => Input.held = false;
		public static void Key(KeyCode key) => Input.down.Add(key);
		internal static void Later(float seconds, Action act) => later.Add((Time.realtimeSinceStartup + seconds, act));

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / frame); i > 0 && !quit; i--) Frame();
		}

		public static void Frame()
		{
			frames++;
			Time.realtimeSinceStartup += frame;
			Time.time += Time.deltaTime;
			foreach (var l in later.Where(l => l.due <= Time.realtimeSinceStartup).ToArray()) { later.Remove(l); l.act(); }
			foreach (var mb in Behaviours()) if (mb.live && !mb.started) { mb.started = true; Call(mb, "Start", null); }
			Simulate();
			// Only Start and Update are sent each frame, and FixedUpdate and LateUpdate, which
			// Unity also calls, are never called here.
			foreach (var mb in Behaviours()) if (mb.live && mb.started) Call(mb, "Update", null);
			for (bool stepped = true; stepped;)
			{
				stepped = false;
				foreach (var c in coroutines.ToArray())
					if (!c.done && c.frame < frames && (c.wait is WaitForSeconds ? Time.time >= c.until : !(c.wait is Coroutine w) || w.done))
					{
						Step(c);
						stepped = true;
					}
				coroutines.RemoveAll(c => c.done);
			}
			LeanTween.update();
			Input.down.Clear();
			foreach (var o in destroying.ToArray()) if (o is GameObject g) Kill(g);
			destroying.Clear();
			if (loading != null) { string s = loading; loading = null; Load(s); }
		}

		public static void Reset()
		{
			foreach (var go in objects.ToArray()) Kill(go);
			coroutines.Clear(); destroying.Clear(); later.Clear(); touching.Clear(); log.Clear(); PlayerPrefs.data.Clear();
			Input.down.Clear(); Input.held = false;
			Time.timeScale = 1; Time.time = Time.realtimeSinceStartup = 0; frames = 0; quit = false; loading = null;
			Application.platform = RuntimePlatform.LinuxPlayer; Application.isMobilePlatform = false; Application.targetFrameRate = -1;
			SystemInfo.deviceModel = "PC";
			Random.rng = new System.Random(1);
			LeanTween.tweens.Clear();
			UnityEngine.Purchasing.UnityPurchasing.Reset();
			AMEvents.Ad.Banner.disabled = false;
		}

		internal static void Print(string message)
		{
			string line = $"[{Time.realtimeSinceStartup,6:F2}] {message}";
			log.Add(line);
			Console.WriteLine(line);
		}

		static MonoBehaviour[] Behaviours() => objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		internal static IEnumerable<BoxCollider> Boxes() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled);

		// Calls a message by name, private methods included; an exception is logged, as Unity does.
		internal static object Call(MonoBehaviour mb, string name, object arg)
		{
			var key = (mb.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
			if (m == null) return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		// Awake once the object is first active, then OnEnable/OnDisable as it turns on or off.
		static void Sync(GameObject go)
		{
			if (building) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (go.activeInHierarchy && !mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
				bool live = go.activeInHierarchy && mb.enabled;
				if (live == mb.live) continue;
				mb.live = live;
				if (!go.activeInHierarchy) foreach (var c in coroutines) if (c.owner == mb) c.done = true;
				Call(mb, live ? "OnEnable" : "OnDisable", null);
			}
		}

		internal static void Refresh(GameObject go)
		{
			Sync(go);
			foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (var t in go.transform.children.ToArray()) Kill(t.gameObject);
			Sync(go);
			foreach (var c in go.components)
			{
				if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
				c.destroyed = true;
			}
			objects.Remove(go);
		}

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{mb.name}' is inactive!");
				return null;
			}
			var c = new Coroutine { routine = routine, owner = mb };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = frames;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (c.done) return;
			if (!more) { c.done = true; return; }
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds s) c.until = Time.time + s.seconds;
		}

		// Rigidbodies move, then OnTriggerEnter goes to both objects of each pair of boxes that starts
		// to overlap, where one box is a trigger and one object has a Rigidbody.
		static void Simulate()
		{
			foreach (var g in objects.Where(g => g.activeInHierarchy).ToArray())
				if (g.GetComponent<Rigidbody>() is Rigidbody rb) g.transform.position += rb.velocity * Time.deltaTime;
			var boxes = Boxes().ToArray();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			var enter = new List<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Vector3 d = a.Center() - b.Center(), e = a.Extent() + b.Extent();
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || Math.Abs(d.x) >= e.x || Math.Abs(d.y) >= e.y || Math.Abs(d.z) >= e.z
						|| a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a))) enter.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in enter)
			{
				if (a.gameObject.activeInHierarchy) a.gameObject.SendMessage("OnTriggerEnter", b);
				if (b.gameObject.activeInHierarchy) b.gameObject.SendMessage("OnTriggerEnter", a);
			}
		}

		// Instantiate: a deep copy, held from Awake until the copy's references point into the copy.
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			bool held = building;
			building = true;
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
						else if (v is IList list && list.OfType<Object>().Any())
						{
							IList copied = v is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType(), v);
							for (int i = 0; i < copied.Count; i++)
								if (copied[i] is Object x && map.TryGetValue(x, out var y)) copied[i] = y;
							f.SetValue(c, copied);
						}
					}
			building = held;
			Refresh(copy);
			return copy;
		}

		static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(o.name) { tag = o.tag, self = o.self };
			Transform t = g.transform, from = o.transform;
			t.Attach(parent);
			t.localPosition = from.localPosition;
			t.localRotation = from.localRotation;
			t.localScale = from.localScale;
			map[o] = g;
			map[from] = t;
			foreach (var c in o.components.Where(c => !(c is Transform)))
			{
				Component k = g.Attach(c.Copy());
				if (k is MonoBehaviour mb) mb.awoken = mb.started = mb.live = false;
				map[c] = k;
			}
			foreach (var child in from.children) Copy(child.gameObject, t, map);
			return g;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// Loads at the end of the frame: objects not kept by DontDestroyOnLoad go, then the scene is built.
	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Host.scene };
		public static void LoadScene(string name) => Host.loading = name;
	}
}

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour { }
}
