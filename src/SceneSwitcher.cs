using UnityEngine;

/// <summary>
/// Persistent singleton for curtain-animated scene changes. ChangeScenes records the target and
/// closes the curtains. Load then loads the level, opens the curtains and clears sceneEnding.
/// Update waits until the loaded level's name matches the target. It then calls the GameManager
/// hook that the name selects, once.
/// </summary>
public class SceneSwitcher : MonoBehaviour {
	string incomingScene;
	public bool sceneEnding;
	public static SceneSwitcher Instance { get; private set; }

	void Awake() {
		// singleton
		if (Instance != null) {
			Destroy(this);
		} else {
			Instance = this;
			DontDestroyOnLoad (this);
		}
	}
	
	public void ChangeScenes(string newSceneName) {
		incomingScene = newSceneName;
		// Update makes no hook call while this stays true.
		sceneEnding = true;
		animation.Play("CurtainsClose");
	}
	
	void Load() {
		Application.LoadLevel(incomingScene);
		animation.Play ("CurtainsOpen");
		sceneEnding = false;
	}

	void Update() {
		// once new scene is loaded
		if (!sceneEnding && incomingScene == Application.loadedLevelName && incomingScene.Contains("task")) {
			incomingScene = null;
			GameObject.Find("GameManager").GetComponent<GameManager>().OnEnterTask();
		}

		// once new scene is loaded
		if (!sceneEnding && incomingScene == Application.loadedLevelName && incomingScene.Contains("pick")) {
			incomingScene = null;
			GameObject.Find("GameManager").GetComponent<GameManager>().OnEnterPick();
		}

		// once new scene is loaded
		if (!sceneEnding && incomingScene == Application.loadedLevelName && incomingScene.Contains("post")) {
			incomingScene = null;
			GameObject.Find("GameManager").GetComponent<GameManager>().OnEnterPostGame();
		}
	}
}
