using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds an item's name and seven trait scores keyed by Trait. Both constructors create all seven
/// keys with 0 first, so a read of any trait finds its key. The full constructor then overwrites
/// each key with its argument. Equals isn't overridden, so two infos are equal only when they are
/// the same instance.
/// </summary>
public class PickableItemInfo {
	public string name;
	public Dictionary<Trait, float> traits;

	public PickableItemInfo() {
		traits = new Dictionary<Trait, float>() {
			{Trait.taste, 0},
			{Trait.sharpness, 0},
			{Trait.hardness, 0},
			{Trait.intimidation, 0},
			{Trait.weight, 0},
			{Trait.flammability, 0},
			{Trait.odor, 0}
		};
	}

	public PickableItemInfo(string itemName, float taste, float sharpness, float hardness, float intimidation, float weight, float flammability, float odor) {
		traits = new Dictionary<Trait, float>() {
			{Trait.taste, 0},
			{Trait.sharpness, 0},
			{Trait.hardness, 0},
			{Trait.intimidation, 0},
			{Trait.weight, 0},
			{Trait.flammability, 0},
			{Trait.odor, 0}
		};

		name = itemName;
		traits[Trait.taste] = taste;
		traits[Trait.sharpness] = sharpness;
		traits[Trait.hardness] = hardness;
		traits[Trait.intimidation] = intimidation;
		traits[Trait.weight] = weight;
		traits[Trait.flammability] = flammability;
		traits[Trait.odor] = odor;
	}
}
