// Stand-in for the Unity engine, not the engine itself: only the members the game's scripts call, plus
// the player's side that the example drives (Engine: scenes, frame loop; sphere-only physics).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 left => new(-1, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
	}
	public struct Quaternion { public static Quaternion identity => new Quaternion(); }
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
	public class SerializeField : Attribute { }
	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }
	public enum ForceMode { Impulse }
	/// <summary>
	/// deltaTime is fixed at 1/60 s here, whereas Unity measures each frame's real duration.
	/// </summary>
	public static class Time { public static float deltaTime => 1 / 60f; }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
	public static class Random
	{
		static readonly System.Random random = new();
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
	}
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are lost when the process exits, unlike Unity, which
		/// persists them.
		/// </summary>
		static readonly Dictionary<string, int> ints = new();
		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonDown, button;
		public static bool GetMouseButtonDown(int button) => buttonDown;
		/// <summary>
		/// The button argument is ignored, so every mouse button reads the same state. Unity tracks
		/// each button separately.
		/// </summary>
		public static bool GetMouseButton(int button) => Input.button;
	}

	public class Object
	{
		public string name;
		internal bool destroyed;
		static bool Gone(Object o) => o is null || (o is Component c ? c.gameObject.destroyed : o.destroyed);
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);
		public static void Destroy(GameObject obj, float t = 0) => Engine.destroys.Add((obj, Engine.time + t));
		public static void DontDestroyOnLoad(GameObject target) => target.keep = true;
		/// <summary>
		/// Only the name, tag and position are copied. Unity clones every component and child of
		/// the original.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
			new GameObject(original.name + "(Clone)") { tag = original.tag, transform = { position = position } };
		public static T FindObjectOfType<T>() where T : Component =>
			Engine.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c is not null);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true, keep;
		internal readonly List<Component> components = new();
		public Transform transform { get; }
		public GameObject gameObject => this;
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (activeInHierarchy) Wake();
		}
		void Wake()
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Wake();
			foreach (Transform child in transform) if (child.gameObject.activeSelf) child.gameObject.Wake();
		}
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour b && activeInHierarchy) b.Wake();
			return component;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponent<T>(); // this object's own comes first; no caller looks further
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal void Wake()
		{
			if (!awoken) { awoken = true; Send("Awake"); }
		}
		internal void Send(string message, object argument = null)
		{
			var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
		}
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1), eulerAngles;
		internal readonly List<Transform> children = new();
		public Transform parent { get; private set; }
		/// <summary>
		/// A null parent throws here, while Unity detaches the object to the root. An old parent
		/// also keeps the child in its list.
		/// </summary>
		public void SetParent(Transform p) { parent = p; p.children.Add(this); }
		public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
		public IEnumerator GetEnumerator() => children.GetEnumerator();
		public void Translate(Vector3 translation) => position += translation;
		/// <summary>
		/// Angles simply add up without wrapping. Unity reports eulerAngles in the range 0 to 360.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		/// <summary>
		/// upwardsModifier and mode are ignored, and velocity changes without regard to mass. For
		/// example, force 10 at distance 1 inside radius 2 adds a speed of 5 away from the centre.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			var away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance > 0 && distance <= explosionRadius) velocity += away * (explosionForce * (1 - distance / explosionRadius) / distance);
		}
	}
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public PhysicMaterial material;
	}
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class Collision { public GameObject gameObject; }
	public class PhysicMaterial : Object { }
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }
	public class Material { public Color color; }
	public class Renderer : Behaviour { public Material material = new(); }
	public class MeshRenderer : Renderer { }
	public class Sprite : Object { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class TextMesh : Component { public string text; }
	public class AudioSource : Behaviour { }
	public class AudioClip : Object { }
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		/// <summary>
		/// Screen x and y are used directly as world coordinates, and the ray always points along
		/// +z. fieldOfView plays no part, unlike Unity's projection through the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = new Vector3(pos.x, pos.y, transform.position.z) };
	}

	public class AndroidJavaObject
	{
		internal object target;
		public void Call(string methodName) => Call<object>(methodName);
		public T Call<T>(string methodName) =>
			(T)target.GetType().GetMethod(methodName).Invoke(target, null);
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;
		public AndroidJavaClass(string className) => type = Type.GetType(className);
		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject { target = type.GetField(fieldName).GetValue(null) };
	}

	public static class Physics
	{
		static HashSet<(SphereCollider, SphereCollider)> contacts = new();
		static float Radius(SphereCollider c) => c.radius * Math.Max(c.transform.localScale.x, Math.Max(c.transform.localScale.y, c.transform.localScale.z));
		static bool Meet(SphereCollider c, Vector3 position, float radius) => (c.transform.position - position).magnitude <= Radius(c) + radius;
		static bool Meet(SphereCollider a, SphereCollider b) => a.gameObject != b.gameObject && Meet(a, b.transform.position, Radius(b));
		static bool Dynamic(GameObject g) => g.GetComponent<Rigidbody>() is { isKinematic: false };
		static List<SphereCollider> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<SphereCollider>()).Where(c => c.enabled).ToList();
		public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c => Meet(c, position, radius)).ToArray();
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float nearest = float.MaxValue;
			foreach (var c in Colliders().Where(c => c.gameObject.layer != 2))
			{
				var d = c.transform.position - ray.origin;
				float r = Radius(c), off = d.x * d.x + d.y * d.y, entry = d.z - MathF.Sqrt(r * r - off);
				if (off <= r * r && d.z + r >= 0 && entry < nearest) { nearest = entry; hitInfo.collider = c; }
			}
			return hitInfo.collider is not null;
		}
		// Bodies fall unless resting on a solid collider of a non-dynamic object; new overlaps send the messages.
		internal static void Step()
		{
			var all = Colliders();
			foreach (var body in Engine.Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b is { isKinematic: false }))
			{
				bool rests = all.Any(a => a.gameObject == body.gameObject && !a.isTrigger &&
					all.Any(b => !b.isTrigger && !Dynamic(b.gameObject) && Meet(a, b)));
				body.velocity = rests ? new Vector3() : body.velocity + new Vector3(0, -9.81f * Time.deltaTime, 0);
				body.transform.position += body.velocity * Time.deltaTime;
			}
			HashSet<(SphereCollider, SphereCollider)> now = new();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (Meet(all[i], all[j])) now.Add((all[i], all[j]));
			foreach (var (a, b) in now.Where(p => !contacts.Contains(p)))
			{
				bool trigger = a.isTrigger || b.isTrigger;
				Engine.SendAll(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { gameObject = b.gameObject });
				Engine.SendAll(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { gameObject = a.gameObject });
			}
			contacts = now;
		}
	}

	public static class Engine
	{
		public static readonly List<(string name, Action build)> scenes = new();
		public static readonly List<GameObject> objects = new();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new();
		internal static readonly List<(GameObject target, float time)> destroys = new();
		internal static readonly List<Func<bool>> tweens = new();
		internal static int active, pending = -1, frame;
		internal static float time => frame * Time.deltaTime;
		internal static IEnumerable<GameObject> Live() => objects.ToList().Where(g => g.activeInHierarchy);
		static IEnumerable<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled);
		internal static void SendAll(GameObject g, string message, object argument)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) if (b.enabled && g.activeInHierarchy) b.Send(message, argument);
		}
		static bool Due(float t) => t <= time + 0.001f;
		public static void Frame()
		{
			if (pending >= 0)
			{
				foreach (var g in objects.Where(g => !g.keep).ToList()) Kill(g);
				active = pending;
				pending = -1;
				scenes[active].build();
			}
			frame++;
			foreach (var b in Behaviours().Where(b => !b.started)) { b.started = true; b.Send("Start"); }
			Physics.Step();
			foreach (var b in Behaviours().Where(b => b.started)) b.Send("Update");
			foreach (var i in invokes.Where(i => Due(i.time)).ToList())
			{
				invokes.Remove(i);
				if (i.target && i.target.enabled && i.target.gameObject.activeInHierarchy) i.target.Send(i.method);
			}
			foreach (var b in Behaviours().Where(b => b.started)) b.Send("LateUpdate");
			tweens.RemoveAll(step => step());
			foreach (var d in destroys.Where(d => Due(d.time)).ToList()) { destroys.Remove(d); Kill(d.target); }
		}
		static void Kill(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.transform) Kill(child.gameObject);
		}
		public static void Reset()
		{
			foreach (var g in objects.ToList()) Kill(g);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex; public string name; }
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
		/// <summary>
		/// An unknown name gives index -1, which leaves nothing pending, so no scene loads. Unity
		/// logs an error instead.
		/// </summary>
		public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
		/// <summary>
		/// This returns nothing and loads on the next frame. Unity returns an AsyncOperation.
		/// </summary>
		public static void LoadSceneAsync(int sceneBuildIndex) => LoadScene(sceneBuildIndex);
		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.active, name = Engine.scenes[Engine.active].name };
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new();
		public class ButtonClickedEvent
		{
			Action calls;
			public void AddListener(Action call) => calls += call;
			public void Invoke() => calls?.Invoke();
		}
	}
	public class Text : Behaviour { public string text; }
	public class Image : Behaviour { public Color color = new Color(1, 1, 1); }
}
