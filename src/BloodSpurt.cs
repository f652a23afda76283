/*
 * Plays one pooled burst of particles from every child particle system, scaled by magnitude, then
 * returns itself to BloodSpurtsManager's stack 0.7 seconds later.
 */
using UnityEngine;

public class BloodSpurt : MonoBehaviour {

	ParticleSystem[] pSystems;
	float timer = 0;

	// Use this for initialization
	void Start () {
		// Cached once, so Spurt must not run before Start.
		pSystems = GetComponentsInChildren<ParticleSystem> ();
	}

	void PushToQueue() {
		BloodSpurtsManager.Instance.Push (this);
	}
	
	public void Spurt(Color color, float magnitude) {
		Invoke ("PushToQueue", 0.7f);
		
		// randomize particle spray direction
		transform.Rotate(Vector3.forward * Random.Range (-180, 180));

		foreach (ParticleSystem pSystem in pSystems) {
			// Magnitude 5 gives 1 second lifetime, speed 5 and 500 particles per second.
			pSystem.startLifetime = magnitude * 0.2f;
			pSystem.startSpeed = magnitude;
			pSystem.emissionRate = magnitude * 100;
			pSystem.startColor = color;
			pSystem.Play();
		}
	}
}
