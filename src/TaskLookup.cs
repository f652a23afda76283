/*
 * Holds a static table of tasks and picks tasks from it. The static constructor fills the table
 * once, before the class is first used. A task is picked either at random or by the first task
 * whose icon equals the given name, with null if none matches.
 */
using UnityEngine;
using System.Collections.Generic;

public enum HostEmotion{ shock, confusion, serious, happy}

public class TaskLookup : MonoBehaviour {
	
	public static List<TaskInfo> tasks;
	
	static public TaskInfo RandomTask(){
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1.
		return tasks[Random.Range(0, tasks.Count)];
	}
	
	static public TaskInfo TaskWithName(string name){
		for(int i=0; i < tasks.Count; i++){
			if(name == tasks[i].icon)
				return tasks[i];
		}
		return null;
	}
	
	static TaskLookup(){
		List<TaskInfo> taskList = new List<TaskInfo>();

		taskList.Add(new TaskInfo("Slay a vampire", TaskType.fight, "vampire", "vampire", "fight_task"));
		taskList.Add(new TaskInfo("Cook a stew", TaskType.dragndrop, "pot", "pot", "dragndrop_task"));
		taskList.Add(new TaskInfo("Feed a fire", TaskType.dragndrop, "fire", "fire", "dragndrop_task"));
		taskList.Add(new TaskInfo("Calm a baby", TaskType.dragndrop, "baby", "baby", "fight_task"));
		taskList.Add(new TaskInfo("Anger a bull", TaskType.dragndrop, "bull", "bull", "fight_task"));
		taskList.Add(new TaskInfo("Squish an orange", TaskType.dragndrop, "orange", "orange", "dragndrop_task"));
		taskList.Add(new TaskInfo("Roll down a ramp", TaskType.dragndrop, "ramp", "ramp", "timed_task"));
		
		tasks = taskList;
	}

}
