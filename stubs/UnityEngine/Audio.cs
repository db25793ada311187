// Stand-in for the Unity engine API (UnityEngine): audio clips and a recording audio source.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded, Loaded }

	public class AudioClip : Object
	{
		public AudioDataLoadState loadState { get; private set; }
		public float length;
		public AudioClip(string name) { this.name = name; }
		/// <summary>
		/// Loads at once and always succeeds; Unity may pass through Loading or fail.
		/// </summary>
		public bool LoadAudioData() { loadState = AudioDataLoadState.Loaded; return true; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public List<AudioClip> played = new List<AudioClip>();
		public void Play() { isPlaying = clip != null; if (clip != null) played.Add(clip); }
		public void PlayOneShot(AudioClip c) { if (c != null) played.Add(c); }
		public void Stop() { isPlaying = false; }
	}
}
