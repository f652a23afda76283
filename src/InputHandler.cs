/*
 * Turns mouse input, or the first touch on Android and iPhone, into public flags that other
 * scripts read each frame. It raycasts into 3D colliders for the object under the pointer. When a
 * release lands on the transform that was pressed, it broadcasts ButtonPress. A horizontal drag of
 * more than 100 pixels broadcasts InputSwipe once for each hold.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour {
	bool mobilePlatform = false;
	public Vector2 inputVector;
	public bool inputSignalDown = false;
	public bool inputSignalHold = false;
	public bool inputSignalUp = false;
	public bool inputSignalSwipe = false;
	public bool rightClickDown = false;
	Vector2 inputOrigin = new Vector2(0, 0);
	float swipeDistance = 100f;
	bool swiped;
	public Transform inputHit;
	public Transform inputTapped;
	Transform downHit;

	Ray ray;
	RaycastHit hit;

	void Start() {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			mobilePlatform = true;
		}
	}

	public bool HitNameContains(string s) {
		// True only on the frame of the press.
		return (inputSignalDown && inputHit && inputHit.name.Contains(s));
	}

	void Update() {
		// reset frame values
		inputHit = null;

		// get input
		if (mobilePlatform && Input.touchCount > 0) {
			inputVector = Input.touches[0].position;
			inputSignalDown = Input.touches[0].phase == TouchPhase.Began;
			// With a touch present, Hold is true on every frame, including the frames where the
			// touch begins and ends.
			inputSignalHold = true;
			inputSignalUp = Input.touches[0].phase == TouchPhase.Ended;
		} else {
			inputVector = Input.mousePosition;
			inputSignalDown = Input.GetMouseButtonDown(0);
			inputSignalHold = Input.GetMouseButton(0);
			inputSignalUp = Input.GetMouseButtonUp(0);
			// Only the mouse branch updates this, so during touch input it keeps its last mouse
			// value.
			rightClickDown = Input.GetMouseButtonDown(1);
		}

		// note mouse/touch origin position
		if (inputSignalDown) {
			inputOrigin = inputVector;
		}

		// get hit object
		if (inputSignalDown || inputSignalHold || inputSignalUp || rightClickDown) {
			ray = Camera.main.ScreenPointToRay(inputVector);
			// Physics.Raycast only finds 3D colliders. Objects with only 2D colliders leave
			// inputHit null.
			if(Physics.Raycast(ray, out hit)) {
				inputHit = hit.transform;
			}
		}

		// clicks
		if (inputSignalDown) {
			downHit = inputHit;
		}

		if (inputSignalUp) {
			// If both the press and the release hit nothing, the values match, so inputTapped
			// becomes null and nothing is broadcast.
			if (downHit == inputHit) {
				inputTapped = inputHit;
				if (inputHit != null) {
					// BroadcastMessage reaches this GameObject and its children.
					BroadcastMessage("ButtonPress", hit.transform, SendMessageOptions.DontRequireReceiver);
				}
			} else {
				inputTapped = null;
			}
		}

		// check if input has swiped
		if (inputSignalHold && Vector3.Distance(inputOrigin, inputVector) > swipeDistance && !swiped) {
			// determine swipe direction
			Vector2 direction = new Vector2(1, 0);
			// Origin (300,200) to current (150,210) is about 150 pixels, and since origin x is
			// greater the message carries (1,0). A drag toward larger x sends (-1,0).
			if (inputOrigin.x > inputVector.x) {
				direction = new Vector2(1, 0);	// left
			} else {
				direction = new Vector2(-1, 0);	// right
			}

			// broadcast swipe message
			BroadcastMessage("InputSwipe", direction, SendMessageOptions.DontRequireReceiver);

			// only generate once per swipe
			swiped = true;
		}

		// reset swipe boolean for next swipe
		if (!inputSignalHold) {
			// While the pointer is up the origin follows it, and swiped resets so the next hold
			// can swipe again.
			inputOrigin = inputVector;
			swiped = false;
		}
	}
}
