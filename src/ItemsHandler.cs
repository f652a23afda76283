using UnityEngine;

/// <summary>
/// Logs the name of the item it is given and does nothing else.
/// </summary>
public class ItemsHandler : MonoBehaviour {

	public void SelectItem(PickableItem item) {
		Debug.Log(item.info.name);
	}
}
