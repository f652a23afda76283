/*
 * Base task whose subclasses override SetupScene to spawn their prefab.
 */
using UnityEngine;

public enum TaskType {dragndrop, fight, misc};

public class Task : MonoBehaviour {
	public string icon;
	public string description;
	
	public virtual void SetupScene(string prefab){
		
	}
	
}
