// Stand-in for the Unity engine: animators, sprites and audio. There is no audio device: a clip played is written to the console.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Animator : Behaviour {
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) {
			integers[name] = value;
		}

		public int GetInteger(string name) => integers.GetValueOrDefault(name);
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Console.WriteLine("sound: " + clip.name);
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) {
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class Sprite : Object {
	}
}
