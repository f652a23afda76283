/*
 * Persistent singleton that runs one round. It keeps the chosen item, three distinct tasks and the
 * running score across scene loads. The pick scene fills the item slots and task frames. Selecting
 * an item starts the task chain t1, t2, t3 and then postgame. Each ReportScore updates the display
 * and moves to the next task two seconds later. SceneSwitcher calls the OnEnter methods once each
 * scene has loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	public static GameManager Instance {get; private set;}
	PickableItem selectedItem;
	TaskInfo t1;
	TaskInfo t2;
	TaskInfo t3;
	TaskInfo currentTask;
	float score;

	void Awake() {
		// singleton
		if (Instance != null) {
			// Only this component goes, not the duplicate's GameObject.
			Destroy(this);
		} else {
			Instance = this;
			// Without this, score, tasks and selectedItem would be lost on every scene change.
			DontDestroyOnLoad (this);
		}
	}
	
	void Start() {
	}

	/// <summary>
	/// Besides storing the item, this starts the first task, because currentTask is null after
	/// Restart.
	/// </summary>
	public void SelectItem(PickableItem item) {
		Debug.Log("name: " + item.info.name);

		selectedItem = item;
		NextTask();
		AudioController.Instance.CrossFadeLoop("jpop", 1f);
	}

	/// <summary>
	/// Advances the state: null goes to t1, t1 to t2, t2 to t3. After t3 it loads the postgame
	/// scene and leaves currentTask at t3.
	/// </summary>
	void NextTask() {
		if (currentTask == null) {
			currentTask = t1;
		} else if (currentTask == t1) {
			currentTask = t2;
		} else if (currentTask == t2) {
			currentTask = t3;
		} else if (currentTask == t3) {
			// no more tasks
			SceneSwitcher.Instance.ChangeScenes("postgame");
			// Returning here keeps the method from loading currentTask.scene again after the
			// postgame switch.
			return;
		}

		// more tasks; keep going
		SceneSwitcher.Instance.ChangeScenes(currentTask.scene);
	}

	public void ReportScore(float taskScore) {
		score += taskScore;
		Debug.Log("new score: " + score);

		// The coroutine only delays NextTask. The code below still runs in this frame.
		StartCoroutine("Wait", 2f);

		// Scores above 7 shock the host and scores below 3 confuse him. Scores from 3 to 7 leave
		// the host's animation unchanged.
		if (taskScore > 7) {
			GameObject.Find("Host").GetComponent<Host>().PlayAnimation(HostEmotion.shock);
		} else if (taskScore < 3) {
			GameObject.Find("Host").GetComponent<Host>().PlayAnimation(HostEmotion.confusion);
		}

		GameObject.Find("Score").GetComponent<Score>().SetScore(score);

		// Floor drops the fraction, so 7.8 shows as "7 POINTS!".
		string pointtext = Mathf.Floor(taskScore).ToString("0") + " POINTS!";
		GameObject.Find("points").animation.Play();
		GameObject.Find("points").GetComponent<TextMesh>().text = pointtext;
		// The first child's TextMesh gets the same string as its parent.
		GameObject.Find("points").transform.GetChild(0).GetComponent<TextMesh>().text = pointtext;
	}

	IEnumerator Wait (float seconds) {
		yield return new WaitForSeconds(seconds);
		NextTask();
	}

	/// <summary>
	/// Needs the task scene's objects and selectedItem to be set already. It runs once
	/// SceneSwitcher reports that a "task" scene has loaded.
	/// </summary>
	public void OnEnterTask() {
		GameObject.Find("Task").GetComponent<Task>().SetupScene(currentTask.prefab);
		GameObject.Find("DraggableItem").GetComponent<DraggableItem>().Initialize(selectedItem.info);
		GameObject.Find("Score").GetComponent<Score>().SetScore(score);
		GameObject.Find("taskframe").transform.FindChild("icon")
			.GetComponent<SpriteRenderer>()
			.sprite = Resources.Load<Sprite>("Art/Textures/task icons/" + currentTask.icon);
		GameObject.Find("taskframe")
			.GetComponentInChildren<TextMesh>()
			.text = currentTask.description;
	}

	public void OnEnterPick() {
		GameObject.Find("logosplash").animation.Play();
		AudioController.Instance.PlaySoundWithPitch("intense_cheer", 1f, .5f);
		AudioController.Instance.PlaySound("cheer");
		GameObject.Find("Host").GetComponent<Host>().PlayAnimation(HostEmotion.happy);
		AudioController.Instance.CrossFadeLoop("elevator", .9f);
		// Puts back the SceneSwitcher that the pregame choreography moved to y = -4.8.
		GameObject.Find("SceneSwitcher").transform.position = new Vector3(0, 0, 0);
		
		SelectItems();
		// The task frames show the t1–t3 chosen earlier, because SetTasks doesn't choose new ones.
		SetTasks();
	}

	public void OnEnterPostGame() {
		GameObject.Find("Score").GetComponent<Score>().SetScore(score);
		GameObject.Find("Host").GetComponent<Host>().PlayAnimation(HostEmotion.happy);
		AudioController.Instance.PlaySound("cheer");
	}

	/// <summary>
	/// The curtains start closing before the state is reset, so the pregame scene loads with zero
	/// score and no current task.
	/// </summary>
	public void Restart() {
		SceneSwitcher.Instance.ChangeScenes("pregame");
		AudioController.Instance.FadeOutLoop();
		currentTask = null;
		score = 0;
	}

	/// <summary>
	/// Gives each slot a different random item. There must be no more slots than the lookup's nine
	/// items, or the redraw loop never ends.
	/// </summary>
	public void SelectItems() {
		PickableItem[] items = GameObject.Find("PickableItems").GetComponentsInChildren<PickableItem>();
		List<PickableItemInfo> chosenSoFar = new List<PickableItemInfo>();

		for (int i=0; i<items.Length; i++) {
			PickableItemInfo pick = PickableItemLookup.RandomItem();
			// PickableItemInfo doesn't override Equals, so repeats are found by reference, and
			// they are found because the lookup hands out the same instances.
			while (chosenSoFar.Contains(pick)) {
				pick = PickableItemLookup.RandomItem();
			}
			chosenSoFar.Add(pick);
			items[i].Initialize(pick);
		}
	}

	/// <summary>
	/// Draws three tasks that differ from one another, redrawing t2 and t3 until they are new.
	/// TaskLookup must offer at least three distinct tasks for this to finish.
	/// </summary>
	public void SelectTasks() {
		List<TaskInfo> chosen = new List<TaskInfo>();

		t1 = TaskLookup.RandomTask();
		chosen.Add(t1);

		t2 = TaskLookup.RandomTask();
		while (chosen.Contains(t2)) {
			t2 = TaskLookup.RandomTask();
		}
		chosen.Add(t2);

		t3 = TaskLookup.RandomTask();
		while (chosen.Contains(t3)) {
			t3 = TaskLookup.RandomTask();
		}
		chosen.Add(t3);
	}

	/// <summary>
	/// Reads t1–t3, so SelectTasks must have run first.
	/// </summary>
	public void SetTasks() {
		GameObject.Find("t1frame").transform.FindChild("icon")
			.GetComponent<SpriteRenderer>()
			.sprite = Resources.Load<Sprite>("Art/Textures/task icons/" + t1.icon);
		GameObject.Find("t1frame")
			.GetComponentInChildren<TextMesh>()
			.text = t1.description;
			
		GameObject.Find("t2frame").transform.FindChild("icon")
			.GetComponent<SpriteRenderer>()
			.sprite = Resources.Load<Sprite>("Art/Textures/task icons/" + t2.icon);
		GameObject.Find("t2frame")
			.GetComponentInChildren<TextMesh>()
			.text = t2.description;
			
		GameObject.Find("t3frame").transform.FindChild("icon")
			.GetComponent<SpriteRenderer>()
			.sprite = Resources.Load<Sprite>("Art/Textures/task icons/" + t3.icon);
		GameObject.Find("t3frame")
			.GetComponentInChildren<TextMesh>()
			.text = t3.description;
	}
}
