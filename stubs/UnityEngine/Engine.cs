// Stand-in for the Unity engine: the frame loop, level loading and 2D physics that the Unity player runs.
// The player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float due;
		}

		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static string level;
		internal static int frame;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Component> unawake = new List<Component>();
		static int building;
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void AddScene(string name, Action build) {
			scenes[name] = build;
		}

		// A prefab stands outside the scene: it is never awoken nor updated.
		public static void AddPrefab(string path, Func<GameObject> build) {
			Build(() => {
				GameObject prefab = build();
				foreach (GameObject g in prefab.Tree(true))
					objects.Remove(g);
				Resources.prefabs[path] = prefab;
			});
		}

		// Destroys everything, for a test to start clean.
		public static void Reset() {
			foreach (GameObject g in objects.ToArray())
				Kill(g);
			doomed.Clear();
			routines.Clear();
			contacts.Clear();
			level = null;
			frame = 0;
			Input.Reset();
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		// Every object not kept is destroyed, then the scene's builder runs.
		public static void Load(string name) {
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.kept)
					Kill(g);
			Application.loadedLevelName = name;
			Build(scenes[name]);
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
				Step();
		}

		public static void Step() {
			frame++;
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (!b.started && b.enabled) {
					b.started = true;
					Call(b, "Start", null);
				}
			Physics2D();
			Input.Frame();
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					Call(b, "Update", null);
			foreach (Routine r in routines.ToArray())
				if (r.owner == null || (Time.time >= r.due - 0.001f && !Advance(r)))
					routines.Remove(r);
			foreach (Animation a in Live<Animation>())
				if (a.enabled)
					a.Advance();
			Flush();
			if (level != null) {
				string name = level;
				level = null;
				Load(name);
				Flush();
			}
		}

		internal static List<T> Live<T>() where T : Component {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		// While a scene or a copy is being built, Awake waits until all of it is built.
		internal static void Build(Action make) {
			building++;
			try {
				make();
			} finally {
				building--;
			}
			if (building > 0)
				return;
			Component[] list = unawake.ToArray();
			unawake.Clear();
			foreach (Component c in list)
				if (!c.destroyed && objects.Contains(c.gameObject))
					Call(c, "Awake", null);
		}

		internal static void Attach(GameObject g, Component c) {
			c.gameObject = g;
			g.components.Add(c);
			if (building > 0)
				unawake.Add(c);
			else
				Call(c, "Awake", null);
		}

		// A copy with its children and each component's fields.
		internal static GameObject Copy(GameObject original, Transform parent) {
			GameObject copy = new GameObject(original.name);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.SetActive(original.activeSelf);
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component clone = (Component)Activator.CreateInstance(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(clone, f.GetValue(c));
				Attach(copy, clone);
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		static void Kill(GameObject g) {
			if (g.destroyed)
				return;
			foreach (GameObject d in g.Tree(true).ToArray()) {
				d.destroyed = true;
				d.components.ForEach(c => c.destroyed = true);
				objects.Remove(d);
			}
			if (g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
		}

		static void Flush() {
			Object[] list = doomed.ToArray();
			doomed.Clear();
			foreach (Object o in list) {
				if (o is GameObject g) {
					Kill(g);
				} else if (o is Component c && !c.destroyed) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}

		// A message reaches methods of any access level with no parameter or one.
		internal static object Call(Component c, string name, object value) {
			if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m)) {
				for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(c.GetType(), name)] = m;
			}
			if (m == null)
				return null;
			try {
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				// As in Unity, a script's exception is logged and the frame goes on.
				Debug.Log(e.InnerException);
				return null;
			}
		}

		internal static void Start(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r))
				routines.Add(r);
		}

		static bool Advance(Routine r) {
			try {
				if (!r.body.MoveNext())
					return false;
			} catch (Exception e) {
				Debug.Log(e);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.due = Time.time + (wait != null ? wait.seconds : 0.01f);
			return true;
		}

		// Bodies move by their velocity; colliders that begin to touch, one of them on a moving body,
		// are both told.
		static void Physics2D() {
			foreach (Rigidbody2D r in Live<Rigidbody2D>())
				if (!r.isKinematic)
					r.transform.position += (Vector3)(r.velocity * Time.deltaTime);
			Collider2D[] live = Live<Collider2D>().Where(c => c.enabled).ToArray();
			HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D, Vector2)> entered = new List<(Collider2D, Collider2D, Vector2)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++) {
					Collider2D a = live[i], b = live[j];
					Vector2 pa = a.transform.position, pb = b.transform.position, ha = a.Size() / 2, hb = b.Size() / 2;
					if (a.gameObject == b.gameObject || !(Moves(a) || Moves(b))
						|| Mathf.Abs(pa.x - pb.x) >= ha.x + hb.x || Mathf.Abs(pa.y - pb.y) >= ha.y + hb.y)
						continue;
					touching.Add((a, b));
					if (!contacts.Contains((a, b)))
						entered.Add((a, b, new Vector2(Mid(pa.x, ha.x, pb.x, hb.x), Mid(pa.y, ha.y, pb.y, hb.y))));
				}
			contacts = touching;
			// Only OnCollisionEnter2D is sent; Unity also sends OnCollisionStay2D and
			// OnCollisionExit2D, which nothing here produces.
			foreach ((Collider2D a, Collider2D b, Vector2 point) in entered) {
				a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(b.gameObject, point));
				b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(a.gameObject, point));
			}
		}

		static bool Moves(Collider2D c) {
			Rigidbody2D r = c.rigidbody2D;
			return r != null && !r.isKinematic;
		}

		// The middle of the overlap of two spans.
		static float Mid(float a, float halfA, float b, float halfB) {
			return (Mathf.Max(a - halfA, b - halfB) + Mathf.Min(a + halfA, b + halfB)) / 2;
		}
	}
}
