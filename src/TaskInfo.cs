/// <summary>
/// Holds one task's description, type, icon, prefab and scene name, as listed by TaskLookup.
/// </summary>
public class TaskInfo
{
	public string description;
	public TaskType type;
	public string icon;
	public string prefab;
	public string scene;
	
	public TaskInfo(string tDescription, TaskType tType, string tIcon, string tPrefab, string tScene)
	{
		description = tDescription;
		type = tType;
		icon = tIcon;
		prefab = tPrefab;
		scene = tScene;
	}
}
