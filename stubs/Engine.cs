// Stands in for the Unity engine, which can't be had here: the objects, components, frame loop and
// plain 2D box physics that src/ calls, and the host's part (Engine) that loads scenes and runs frames.
// Renderer and speakers are not rebuilt: what they would show or play is printed as a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool gone;
		internal virtual bool Alive => !gone;

		/// <summary>
		/// This stub defines no == operator, so a destroyed object still compares unequal to null,
		/// unlike Unity, where == null is true for it; only this bool conversion treats it as gone.
		/// </summary>
		public static implicit operator bool(Object o) => o != null && o.Alive;

		public static void Destroy(Object obj) {
			// A component passed here is ignored, unlike Unity, which removes it, and no OnDestroy
			// is sent, unlike Unity.
			if (obj is GameObject go && !Engine.doomed.Contains(go)) {
				Engine.Log(go, "destroyed");
				Engine.Call(go, "OnDisable");
				Engine.doomed.Add(go);
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// The rotation is ignored and the original must be a GameObject, unlike Unity, which
			// applies the rotation and also accepts a component.
			var copy = ((GameObject)original).Clone(original.name + "(Clone)");
			copy.transform.position = position;
			Engine.Log(copy, "instantiated at " + position);
			Engine.Wake(copy);
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type) {
			var found = Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			var array = Array.CreateInstance(type, found.Length);
			Array.Copy(found, array, found.Length);
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			Engine.Log(this, value ? "shown" : "hidden");
			if (value) Engine.Wake(this); else Engine.Call(this, "OnDisable");
		}

		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		/// <summary>
		/// Inactive children are included, unlike Unity's GetComponentsInChildren, which skips them
		/// by default.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

		public T AddComponent<T>() where T : Component, new() {
			// No Awake or OnEnable runs here, unlike Unity, which calls them at once on an active
			// object; this stub sends them only through Engine.Wake.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public AudioSource audio => GetComponent<AudioSource>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public GUIText guiText => GetComponent<GUIText>();

		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

		// Copies this object with its components and children into the scene.
		internal GameObject Clone(string copyName) {
			// Components are copied field by field, so a reference to an object inside the copied
			// hierarchy still points at the original, unlike Unity, which redirects such
			// references to the copies.
			var copy = new GameObject(copyName) { tag = tag, activeSelf = activeSelf };
			copy.transform.local = transform.local;
			foreach (var c in components.Where(c => !(c is Transform)))
				copy.components.Add(c.CopyTo(copy));
			foreach (var child in transform.children)
				child.gameObject.Clone(child.name).transform.SetParent(copy.transform, child.local);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool Alive => gameObject;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>().FirstOrDefault();

		public AudioSource audio => gameObject.audio;
		public Collider2D collider2D => gameObject.collider2D;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public GUIText guiText => gameObject.guiText;

		internal Component CopyTo(GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		internal Vector3 local;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		// The world position: a child moves with its parent.
		public Vector3 position {
			get => _parent ? _parent.position + local : local;
			set => local = _parent ? value - _parent.position : value;
		}

		// Setting the parent keeps the world position, as Unity's does.
		public Transform parent { get => _parent; set => SetParent(value, position - (value ? value.position : Vector3.zero)); }

		internal void SetParent(Transform value, Vector3 localPosition) {
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
			local = localPosition;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = 2 * orthographicSize / Screen.height;
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class Animator : Behaviour {
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string trigger) {
			triggers.Add(trigger);
			Engine.Log(this, "trigger " + trigger);
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Engine.Log(this, "plays its sound");
		}

		public void Stop() {
			if (isPlaying) Engine.Log(this, "sound stops");
			isPlaying = false;
		}
	}

	public class GUIText : Behaviour {
		string _text;
		public int fontSize;
		public Color color;

		public string text {
			get => _text;
			set {
				if (value != _text) Engine.Log(this, "text " + value.Replace("\n", " / "));
				_text = value;
			}
		}
	}

	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		public Bounds bounds => new Bounds(transform.position, size);

		// Touching counts the edges, so a body resting on a box keeps one contact.
		internal bool Touches(Vector3 p, Vector2 s) {
			var c = transform.position;
			return Math.Abs(c.x - p.x) <= (size.x + s.x) / 2 + 1e-4f && Math.Abs(c.y - p.y) <= (size.y + s.y) / 2 + 1e-4f;
		}
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public static class Physics2D {
		const float gravity = -9.81f;
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

		// Where several colliders are under the point, the one with the lowest z.
		public static Collider2D OverlapPoint(Vector2 point) =>
			Colliders().Where(c => c.Touches(point, new Vector2(0, 0))).OrderBy(c => c.transform.position.z).FirstOrDefault();

		internal static void Clear() => contacts.Clear();

		/// <summary>
		/// Only the Enter messages are ever sent, never Stay or Exit, unlike Unity.
		/// </summary>
		internal static void Step() {
			float dt = Time.deltaTime;
			var cols = Colliders();
			foreach (var rb in Engine.Live().Select(g => g.rigidbody2D).Where(r => r && !r.isKinematic)) {
				rb.velocity.y += gravity * rb.gravityScale * dt;
				var t = rb.transform;
				t.position += (Vector3)rb.velocity * dt;
				var own = rb.collider2D;
				if (!own || !own.enabled || own.isTrigger) continue;
				foreach (var c in cols.Where(c => c.gameObject != rb.gameObject && !c.isTrigger)) {
					// A solid body stops at the edge of the solid box it ran into, on the shallower axis.
					Vector3 a = t.position, b = c.transform.position;
					float dx = (own.size.x + c.size.x) / 2 - Math.Abs(a.x - b.x), dy = (own.size.y + c.size.y) / 2 - Math.Abs(a.y - b.y);
					if (dx <= 0 || dy <= 0) continue;
					if (dx < dy) { a.x += a.x < b.x ? -dx : dx; rb.velocity.x = 0; }
					else { a.y += a.y < b.y ? -dy : dy; rb.velocity.y = 0; }
					t.position = a;
				}
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			var begun = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider2D a = cols[i], b = cols[j];
					if (a.gameObject == b.gameObject || !a.rigidbody2D && !b.rigidbody2D || !a.Touches(b.transform.position, b.size)) continue;
					now.Add((a, b));
					if (!contacts.Contains((a, b))) begun.Add((a, b));
				}
			contacts = now;
			// A contact whose collider an earlier message turned off is not sent.
			foreach (var (a, b) in begun.Where(p => p.Item1.enabled && p.Item2.enabled)) {
				Hit(a, b);
				Hit(b, a);
			}
		}

		static void Hit(Collider2D own, Collider2D other) {
			foreach (var script in own.gameObject.components.OfType<MonoBehaviour>().ToList()) {
				if (own.isTrigger || other.isTrigger) Engine.Send(script, "OnTriggerEnter2D", other);
				else Engine.Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
			}
		}
	}

	// The host's part of the engine: scenes, messages and the frame loop.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static int frame;
		public static bool quit;
		internal static string next;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void Log(string line) => Console.WriteLine($"[{frame}] {line}");
		public static void Log(Object o, string what) => Log(o.name + ": " + what);

		public static void Register(string scene, Action build) => scenes[scene] = build;

		// Keeps a prefab out of the scene until Instantiate copies it in.
		public static GameObject Prefab(GameObject go) {
			foreach (var g in go.Tree()) objects.Remove(g);
			return go;
		}

		// The old scene's objects go, the builder makes the new ones, then each gets Awake and OnEnable.
		public static void Load(string scene) {
			foreach (var g in Live()) Call(g, "OnDisable", false);
			Physics2D.Clear();
			objects = new List<GameObject>();
			scenes[scene]();
			foreach (var g in objects.Where(g => !g.transform.parent).ToList()) Wake(g);
		}

		public static void Frame() {
			frame++;
			if (Time.timeScale > 0) {
				Run("FixedUpdate");
				Physics2D.Step();
			}
			Run("Update");
			Run("OnGUI");
			foreach (var g in doomed)
				foreach (var t in g.Tree().ToList()) {
					objects.Remove(t);
					t.gone = true;
				}
			doomed.Clear();
			if (next != null) {
				var scene = next;
				next = null;
				Load(scene);
			}
		}

		internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

		static IEnumerable<MonoBehaviour> Scripts(GameObject go, bool deep) =>
			(deep ? go.Tree() : new[] { go }).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Run(string message) {
			var live = Live().SelectMany(g => Scripts(g, false)).Where(b => b.enabled).ToList();
			foreach (var b in live.Where(b => !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (var b in live.Where(b => b.gameObject.activeInHierarchy)) Send(b, message);
		}

		internal static void Wake(GameObject go) {
			foreach (var b in Scripts(go, true).Where(b => b.gameObject.activeInHierarchy)) {
				if (!b.awoken) {
					b.awoken = true;
					Send(b, "Awake");
				}
				Send(b, "OnEnable");
			}
		}

		internal static void Call(GameObject go, string message, bool deep = true) {
			foreach (var b in Scripts(go, deep).Where(b => b.awoken)) Send(b, message);
		}

		// Messages reach private methods by name, as Unity's do.
		internal static void Send(MonoBehaviour b, string message, params object[] args) {
			var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
