/*
 * Spawns the named enemy under Target, keeps its name for Enemy.Die, and launches the draggable
 * item with a fixed force.
 */
using UnityEngine;

public class FightTask : Task {

	public string enemy;
	
	public override void SetupScene(string prefab){
		
		enemy = prefab;
		GameObject parent = Instantiate(Resources.Load<GameObject>("Prefabs/enemies/"+enemy)) as GameObject;

		parent.transform.parent = GameObject.Find("Target").transform;	
		
		GameObject.Find("DraggableItem").GetComponentInChildren<Rigidbody2D>().AddForce(new Vector2(700,300));
	}
	
}
