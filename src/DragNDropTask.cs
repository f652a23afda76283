/*
 * Spawns the named drag-and-drop target prefab under Target and keeps its name in ddTarget.
 */
using UnityEngine;

public class DragNDropTask : Task {

	public string ddTarget;
	
	public override void SetupScene(string prefab){
		ddTarget = prefab;
		GameObject parent = Instantiate(Resources.Load<GameObject>("Prefabs/dragndropTargets/"+ddTarget)) as GameObject;

		parent.transform.parent = GameObject.Find("Target").transform;
	}

}
