using UnityEngine;

/// <summary>
/// A hover-zoom button. A press calls GameManager.Restart, or loads the pregame scene directly when
/// no GameManager object exists.
/// </summary>
public class RetryButton : MonoBehaviour {

	InputHandler input;
	GameManager game;
	bool zoomed;

	void Start() {
		// Find can return null here, which leaves game unset.
		if (GameObject.Find("GameManager")) {
			game = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		input = GameObject.Find("InputHandler").GetComponent<InputHandler>();
	}
	
	void Update() {
		bool hovering = collider2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));

		if (hovering && !zoomed) {
			animation.Play("ItemGrow");
			zoomed = true;
		} else if (!hovering && zoomed) {
			animation.Play("ItemShrink");
			zoomed = false;
		} else if (hovering && input.inputSignalDown) {
			if (game) {
				game.Restart();
			} else {
				// Without a GameManager nothing resets score or tasks, so only the scene changes.
				SceneSwitcher.Instance.ChangeScenes("pregame");
			}
		}
	}
}
