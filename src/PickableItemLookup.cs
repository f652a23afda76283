using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the fixed list of nine items and hands out random entries. Each entry gives the name and
/// then taste, sharpness, hardness, intimidation, weight, flammability and odor, all from 1 to 5.
/// </summary>
public class PickableItemLookup {
	public static List<PickableItemInfo> items;

	/// <summary>
	/// A static constructor builds the list once, on the first use of the class.
	/// </summary>
	static PickableItemLookup() {
		items = new List<PickableItemInfo>() {
			new PickableItemInfo("pickle", 5, 1, 2, 1, 2, 2, 3),
			new PickableItemInfo("shuriken", 1, 5, 4, 5, 2, 1, 1),
			new PickableItemInfo("hatchet", 1, 5, 4, 4, 3, 4, 1),
			new PickableItemInfo("garlic", 4, 1, 2, 2, 1, 4, 5),
			new PickableItemInfo("scissors", 1, 5, 3, 2, 2, 2, 1),
			new PickableItemInfo("smartphone", 1, 1, 2, 1, 2, 2, 1),
			new PickableItemInfo("tomato", 5, 1, 2, 1, 2, 1, 2),
			new PickableItemInfo("santahat", 1, 1, 1, 1, 1, 5, 1),
			new PickableItemInfo("cat", 4, 2, 2, 1, 3, 3, 2),
		};
	}
	
	public static PickableItemInfo RandomItem() {
		// Random.Range on ints leaves out the maximum, so the index stays between 0 and Count - 1.
		return items[Random.Range(0, items.Count)];
	}
}
