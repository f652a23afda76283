// Stand-in for the Unity engine: animations, particles, sprites, text and sound. Nothing is drawn; the
// sound device prints a line "sound <clip>" when a clip starts.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationEvent {
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object {
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public float length;

		public void AddEvent(AnimationEvent evt) {
			events.Add(evt);
		}
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip defaultClip;
		float time;

		// The clip playing now, or null.
		public AnimationClip current { get; private set; }
		public bool isPlaying { get { return current != null; } }

		public AnimationClip clip {
			get { return defaultClip; }
			set {
				defaultClip = value;
				AddClip(value, value.name);
			}
		}

		public void AddClip(AnimationClip clip, string newName) {
			clips[newName] = clip;
		}

		public bool Play() {
			return Play(defaultClip.name);
		}

		public bool Play(string animation) {
			if (!clips.TryGetValue(animation, out AnimationClip c))
				return false;
			current = c;
			time = 0;
			return true;
		}

		public void Stop() {
			current = null;
		}

		// Sends the events that the frame passes to the object; a clip stops at its end.
		internal void Advance() {
			AnimationClip c = current;
			if (c == null)
				return;
			float from = time;
			time += Time.deltaTime;
			foreach (AnimationEvent e in c.events.ToArray())
				if (e.time > from && e.time <= time + 0.001f)
					gameObject.SendMessage(e.functionName);
			if (current == c && time >= c.length - 0.001f)
				current = null;
		}
	}

	public class ParticleSystem : Component {
		public float startLifetime, startSpeed, emissionRate;
		public Color startColor;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}

	public class ParticleEmitter : Component {
		public int particleCount { get; private set; }

		public void Emit(int count) {
			particleCount += count;
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Sound(clip);
		}

		public void Stop() {
			isPlaying = false;
		}

		// One-shots overlap whatever the source plays.
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Sound(clip);
		}

		static void Sound(AudioClip clip) {
			if (clip != null)
				Console.WriteLine("sound " + clip.name);
		}
	}
}
