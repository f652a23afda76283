/*
 * Passes its collisions to the DragNDropTarget on its parent.
 */
using UnityEngine;

public class GoalZone : MonoBehaviour {
	
	void OnCollisionEnter2D(Collision2D coll){
		transform.parent.GetComponent<DragNDropTarget>().GoalZoneCollision(coll);
	}

}
