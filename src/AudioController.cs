using UnityEngine;

public class AudioController : MonoBehaviour {
	const float FADE_TIME = 1f;
	public static AudioController Instance { get; private set; }
	AudioSource effects;
	AudioSource[] loops;
	float[] loopVolumes = new float[2];
	int currentLoop;

	/// <summary>
	/// Only the first instance survives scene loads, as in GameManager.
	/// </summary>
	void Awake() {
		// singleton
		if (Instance != null) {
			Destroy(this);
		} else {
			Instance = this;
			DontDestroyOnLoad (this);
			effects = gameObject.AddComponent<AudioSource>();
			loops = new AudioSource[] {gameObject.AddComponent<AudioSource>(), gameObject.AddComponent<AudioSource>()};
		}
	}

	/// <summary>
	/// Each loop moves toward its volume at full scale per FADE_TIME, and stops once faded out.
	/// </summary>
	void Update() {
		for (int i=0; i<loops.Length; i++) {
			loops[i].volume = Mathf.MoveTowards(loops[i].volume, loopVolumes[i], Time.deltaTime / FADE_TIME);
			if (loops[i].isPlaying && loopVolumes[i] == 0 && loops[i].volume == 0) {
				loops[i].Stop();
			}
		}
	}

	public void PlaySound(string name) {
		PlaySoundWithPitch(name, 1f, 1f);
	}

	public void PlaySoundWithPitch(string name, float pitch, float volume) {
		effects.pitch = pitch;
		effects.PlayOneShot(Clip(name), volume);
	}

	/// <summary>
	/// The loop playing now fades out while the named clip starts looping and fades in.
	/// </summary>
	public void CrossFadeLoop(string name, float volume) {
		FadeOutLoop();
		currentLoop = 1 - currentLoop;
		loops[currentLoop].clip = Clip(name);
		loops[currentLoop].loop = true;
		loops[currentLoop].volume = 0;
		loops[currentLoop].Play();
		loopVolumes[currentLoop] = volume;
	}

	public void FadeOutLoop() {
		loopVolumes[currentLoop] = 0;
	}

	AudioClip Clip(string name) {
		return Resources.Load<AudioClip>("Audio/" + name);
	}
}
