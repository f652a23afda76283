/// <summary>
/// Traits that index an item's trait values during scoring.
/// </summary>
public enum Trait {taste, sharpness, hardness, intimidation, weight, flammability, odor};
