using UnityEngine;

/// <summary>
/// Shows the score floored, with its tens and ones digits split by a space.
/// </summary>
public class Score : MonoBehaviour {

	TextMesh scoreText;

	void Start() {
		scoreText = transform.FindChild("text").GetComponent<TextMesh>();
	}

	public void SetScore(float score) {
		float tens = Mathf.Floor(score / 10);
		// 27.6 gives tens 2 and ones 7, so "2 7". 123 gives "12 3".
		scoreText.text = tens.ToString("0") + " " + (Mathf.Floor(score) - tens*10).ToString("0");
	}
}
