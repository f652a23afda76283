// Stand-in for the Unity engine: bodies, colliders, the camera and input. The frame loop in Engine moves
// the bodies and tells colliders that begin to touch.
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float mass = 1;

		// A force for one physics step of 0.02 s.
		public void AddForce(Vector2 force) {
			velocity += force / mass * 0.02f;
		}
	}

	// A box centred on its object.
	public class Collider2D : Behaviour {
		internal virtual Vector2 Size() {
			return new Vector2(1, 1);
		}

		public bool OverlapPoint(Vector2 point) {
			Vector2 centre = transform.position, half = Size() / 2;
			return Mathf.Abs(point.x - centre.x) <= half.x && Mathf.Abs(point.y - centre.y) <= half.y;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 Size() {
			return size;
		}
	}

	// The 1x1 box of its placeholder sprite.
	public class PolygonCollider2D : Collider2D {
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	public class Collision2D {
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public ContactPoint2D[] contacts { get; private set; }

		internal Collision2D(GameObject other, Vector2 point) {
			gameObject = other;
			contacts = new[] { new ContactPoint2D { point = point } };
		}
	}

	public class BoxCollider : Behaviour {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics {
		// The nearest box that the ray crosses; rays from the camera run along +z.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Engine.Live<BoxCollider>().Where(b => b.enabled)) {
				Vector3 p = box.transform.position, half = box.size * 0.5f;
				float distance = p.z - half.z - ray.origin.z;
				if (Mathf.Abs(ray.origin.x - p.x) <= half.x && Mathf.Abs(ray.origin.y - p.y) <= half.y
					&& p.z + half.z >= ray.origin.z && distance < nearest) {
					nearest = distance;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	// Orthographic on an 800x600 screen, 100 pixels to a world unit, pixel (400, 300) at its x, y.
	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.Live<Camera>().FirstOrDefault(c => c.enabled); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - 400) / 100, c.y + (position.y - 300) / 100, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) * 100 + 400, (position.y - c.y) * 100 + 300, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(ScreenToWorldPoint(position), Vector3.forward);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// The player or a test sets the pointer and the held buttons; each frame works out presses and releases.
	public static class Input {
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		static bool[] held = new bool[2], was = new bool[2], down = new bool[2], up = new bool[2];

		public static int touchCount { get { return touches.Length; } }

		public static void SetMouseButton(int button, bool isHeld) {
			held[button] = isHeld;
		}

		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }

		internal static void Frame() {
			for (int i = 0; i < held.Length; i++) {
				down[i] = held[i] && !was[i];
				up[i] = !held[i] && was[i];
				was[i] = held[i];
			}
		}

		internal static void Reset() {
			mousePosition = new Vector3(0, 0, 0);
			touches = new Touch[0];
			held = new bool[2];
			was = new bool[2];
		}
	}
}
