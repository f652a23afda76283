using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the pregame intro. It draws and displays the three tasks at once, then plays a timed
/// coroutine of text, camera, task-frame and sound cues. About 9.5 seconds after Start it switches
/// to the pick scene.
/// </summary>
public class PregameHandler : MonoBehaviour {

	void Start() {
		StartCoroutine("ChoreographScene");
		// SelectTasks must come before SetTasks, because SetTasks reads the tasks it chooses.
		GameObject.Find("GameManager").GetComponent<GameManager>().SelectTasks();
		GameObject.Find("GameManager").GetComponent<GameManager>().SetTasks();
		AudioController.Instance.CrossFadeLoop("cheer", 1f);
	}
	
	IEnumerator ChoreographScene() {
		AudioController.Instance.PlaySound("drumroll");
		yield return new WaitForSeconds(0.75f);

		GameObject.Find("IntroText1").animation.Play();
		yield return new WaitForSeconds(1.5f);

		GameObject.Find("IntroText2").animation.Play();
		yield return new WaitForSeconds(0.4f);

		GameObject.Find("IntroText3").animation.Play();
		yield return new WaitForSeconds(0.4f);

		Camera.main.animation.Play();
		// Moves the persistent SceneSwitcher away, and GameManager.OnEnterPick puts it back at the
		// origin.
		GameObject.Find("SceneSwitcher").transform.position = new Vector3(0, -4.8f, 0);
		yield return new WaitForSeconds(1.2f);

		GameObject.Find("t1frame").animation.Play();
		yield return new WaitForSeconds(0.15f);

		GameObject.Find("t2frame").animation.Play();
		yield return new WaitForSeconds(0.15f);

		GameObject.Find("t3frame").animation.Play();
		// The three task frames stay on screen for four seconds before sliding out.
		yield return new WaitForSeconds(4f);

		GameObject.Find("t1frame").animation.Play("TaskSlideOut");
		GameObject.Find("t2frame").animation.Play("TaskSlideOut");
		GameObject.Find("t3frame").animation.Play("TaskSlideOut");
		yield return new WaitForSeconds(0.1f);

		GameObject.Find("BUT").animation.Play();
		GameObject.Find("Host").GetComponent<Host>().ChangeFace(HostEmotion.shock);
		AudioController.Instance.PlaySound("dj_scratch");
		// Ends the cheer loop that Start began.
		AudioController.Instance.FadeOutLoop();

		yield return new WaitForSeconds(0.85f);
		// The cues add up to 9.5 seconds: 0.75, 1.5, 0.4, 0.4, 1.2, 0.15, 0.15, 4, 0.1 and 0.85.
		SceneSwitcher.Instance.ChangeScenes("pick");
	}
}
