/*
 * Pools the BloodSpurt children on a stack. SpawnBloodAtPosition pops one, places it and fires it,
 * and each spurt pushes itself back after its delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BloodSpurtsManager : MonoBehaviour {
	/// <summary>
	/// Each 0–255 channel is divided by 255 to give Unity's 0–1 color range.
	/// </summary>
	Color defaultGreen = new Color(95, 160, 85, 255) / 255;
	public static BloodSpurtsManager Instance { get; set; }
	Stack<BloodSpurt> bloodStack = new Stack<BloodSpurt>();

	void Awake() {
		if (Instance != null)
			Destroy(this);
		else
			Instance = this;
		
		// Only spurts that are children of this object enter the pool.
		BloodSpurt[] bloodSprays = GetComponentsInChildren<BloodSpurt>();
		foreach (BloodSpurt s in bloodSprays) {
			bloodStack.Push(s);
		}
	}

	public void Push(BloodSpurt blood) {
		bloodStack.Push (blood);
	}

	public void SpawnBloodAtPosition(Vector3 pos, Color color, float magnitude) {
		// With an empty stack the request is dropped, until a spurt returns through Push.
		if (bloodStack.Count > 0) {
			BloodSpurt spurt = bloodStack.Pop();
			// The z value is fixed at -9, whatever z the caller passes.
			spurt.transform.position = new Vector3(pos.x, pos.y, -9);
			spurt.Spurt(color, magnitude);
		}
	}
}
