using UnityEngine;

/// <summary>
/// One item slot on the pick screen. It grows while the pointer hovers and shrinks when the pointer
/// leaves. A press over it hands the item to GameManager. Initialize must run before the first
/// Update, because Update needs the child sprite set there.
/// </summary>
public class PickableItem : MonoBehaviour {
	public PickableItemInfo info;
	GameManager game;
	InputHandler input;
	Transform itemSprite;
	bool zoomed;

	void Start() {
		game = GameObject.Find("GameManager").GetComponent<GameManager>();
		input = GameObject.Find("InputHandler").GetComponent<InputHandler>();
	}

	public void Initialize(PickableItemInfo i) {
		info = i;
		itemSprite = transform.GetChild(0);
		itemSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Art/Textures/items/" + info.name);
	}
	
	void Update() {
		// Hovering uses the raw mouse position, not InputHandler's touch-aware vector.
		bool hovering = itemSprite.collider2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));

		if (hovering && !zoomed) {
			itemSprite.animation.Play("ItemGrow");
			zoomed = true;
		} else if (!hovering && zoomed) {
			itemSprite.animation.Play("ItemShrink");
			zoomed = false;
		} else if (hovering && input.inputSignalDown) {
			Debug.Log("pick");
			game.SelectItem(this);
		}
	}
}
