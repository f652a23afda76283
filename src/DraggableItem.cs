using UnityEngine;

/// <summary>
/// Lets the player drag an item sprite with mouse or touch. Initialize must come after Awake,
/// because it uses the child sprite found there. A press over the sprite's collider starts the drag
/// and a release ends it. While dragging, the object follows the pointer at the offset where it was
/// grabbed.
/// </summary>
public class DraggableItem : MonoBehaviour {
	public PickableItemInfo info;

	InputHandler input;
	Transform itemSprite;
	public bool dragging;
	Vector2 posAdjust;
	float moveSpeed = 20f;
	
	public void Initialize (PickableItemInfo i) {
		info = i;
		itemSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Art/Textures/items/" + info.name);
		// The polygon collider is built from the loaded sprite's shape and is what Update tests
		// for hovering.
		itemSprite.gameObject.AddComponent<PolygonCollider2D>();
	}
	
	void Awake() {
		input = GameObject.Find("InputHandler").GetComponent<InputHandler>();
		itemSprite = transform.GetChild(0);
	}

	void Update() {
		// toggle drag state when item is pressed on
		bool hovering = itemSprite.collider2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));

		if (input.inputSignalDown && hovering) {
			dragging = true;
			// Keeping the grab offset stops the item from jumping its center to the pointer.
			posAdjust = (Vector2)transform.position - (Vector2)Camera.main.ScreenToWorldPoint(input.inputVector);
		} else if (input.inputSignalUp && dragging) {
			dragging = false;
		}

		// always move toward mouse when dragging
		if (dragging) {
			Vector3 inputPos = Camera.main.ScreenToWorldPoint(input.inputVector);
			transform.position = new Vector3(inputPos.x + posAdjust.x, inputPos.y + posAdjust.y, transform.position.z);
		}

		// Physics stays off the body while it is dragged, so gravity and collisions don't fight
		// the position set above.
		itemSprite.rigidbody2D.isKinematic = dragging;
	}
}
