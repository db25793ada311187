/*
 * Plays clips through three AudioSources on one KAudio object. Every Play and Stop goes through
 * Source, which creates that object on first use. Playing on a channel replaces the clip already
 * there.
 */
using UnityEngine;

public static class KAudio
{
	// one player object, one AudioSource per channel: 0 sounds, 1 effects and voices, 2 background music
	static GameObject player;
	static AudioSource[] sources;

	static AudioSource Source(int channel)
	{
		// A destroyed object also compares equal to null in Unity, so in that case the object and
		// all three sources are rebuilt.
		if (player == null) {
			player = new GameObject("KAudio");
			sources = new AudioSource[] { player.AddComponent<AudioSource>(), player.AddComponent<AudioSource>(), player.AddComponent<AudioSource>() };
		}
		return sources[channel];
	}

	static void Play(int channel, AudioClip clip, bool loop)
	{
		var source = Source(channel);
		source.clip = clip;
		source.loop = loop;
		source.Play();
	}

	public static void PlaySound(AudioClip clip, bool loop)
	{
		Play(0, clip, loop);
	}

	public static void StopSound()
	{
		Source(0).Stop();
	}

	public static void PlayEffect(AudioClip clip, bool loop)
	{
		Play(1, clip, loop);
	}

	public static void StopEffect()
	{
		Source(1).Stop();
	}

	/// <summary>
	/// Background music always loops, and it has its own channel, so sounds and effects never cut
	/// it off.
	/// </summary>
	public static void PlayBGMusic(AudioClip clip)
	{
		Play(2, clip, true);
	}

	public static void StopBGMusic()
	{
		Source(2).Stop();
	}
}
