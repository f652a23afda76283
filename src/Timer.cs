/*
 * Counts down ten seconds, shows whole seconds, and at zero disables itself and calls rampReal's
 * TimeOut.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	float time = 10;

	
	// Update is called once per frame
	void Update () {
		time -= Time.deltaTime;
		
		GetComponent<TextMesh>().text = time.ToString("0");
		
		if(time <= 0){
			this.enabled = false;
			GameObject.Find("rampReal").GetComponent<DragNDropTarget>().TimeOut();
		}
	}
}
