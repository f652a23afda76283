// Stand-in for the Unity engine (4.x API): objects, components, messages, coroutines and assets, with
// only the members that the game's scripts, the scenes stand-in, the player and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Carried out at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			Transform t = target is GameObject g ? g.transform : ((Component)target).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.kept = true;
		}

		public static Object Instantiate(Object original) {
			GameObject copy = null;
			Engine.Build(() => {
				copy = Engine.Copy((GameObject)original, null);
				copy.name += "(Clone)";
			});
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Active objects by name, the earliest made first.
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
		/// enabled scripts.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Engine.Attach(this, c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		// Itself, then its children depth first; inactive ones only when all is set.
		internal IEnumerable<GameObject> Tree(bool all = false) {
			if (!activeSelf && !all)
				yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree(all))
					yield return g;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			// The options are ignored, so a message that no method takes passes silently; Unity
			// logs an error for one sent with RequireReceiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(b, methodName, value);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			foreach (GameObject g in Tree().ToArray())
				g.SendMessage(methodName, parameter, options);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			gameObject.BroadcastMessage(methodName, parameter, options);
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 rotation;
		public Vector3 localPosition;

		// World position: the parent's position plus the local one; no rotation or scale is carried.
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public void Rotate(Vector3 eulerAngles) {
			rotation += eulerAngles;
		}

		public Transform FindChild(string name) {
			return children.FirstOrDefault(t => t.name == name);
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			StartCoroutine(Delay(methodName, time));
		}

		IEnumerator Delay(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName, null);
		}

		public void StartCoroutine(string methodName, object value = null) {
			StartCoroutine((IEnumerator)Engine.Call(this, methodName, value));
		}

		// Runs at once up to its first yield.
		public void StartCoroutine(IEnumerator routine) {
			Engine.Start(this, routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; }

		// Loads at the end of the frame.
		public static void LoadLevel(string name) {
			Engine.level = name;
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts exactly 0.02 s here, whereas Unity gives the measured frame time; so
		/// Time.time at frame 50 is 1 s.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frame * 0.02f; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Resources {
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// Sprites and clips are the placeholder files in Resources/ beside the program.
		public static T Load<T>(string path) where T : Object {
			if (typeof(T) == typeof(GameObject))
				return prefabs.TryGetValue(path, out GameObject prefab) ? prefab as T : null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + (typeof(T) == typeof(Sprite) ? ".png" : ".wav"));
			if (!File.Exists(file))
				return null;
			T asset = (T)Activator.CreateInstance(typeof(T));
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}
