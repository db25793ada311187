/*
 * Store of sounds and path cameras for a scene. It is built from a GameObject, loads every
 * AudioClip under Resources/Sounds and every PathCamera in the scene, and keys both by object
 * name. PlaySound and PlayVoice look clips up by name and pass them to KAudio, skipping names that
 * are not found. Delayed voices wait in nextVoiceTime and voiceName until EffectUpdate, which has
 * to be called every frame, plays them.
 */
using UnityEngine;
using System.Collections.Generic;

public class KGameSource{

	public static KGameSource Instance;

	Dictionary<string, AudioClip> audioClips;
	AudioClip audioClip;

	public Dictionary<string, PathCamera> pathCameras;
	public PathCamera pathCamera;

	public Dictionary<string, GameObject> petModules;
	public Dictionary<string, GameObject> playerModules;
	public Dictionary<string, GameObject> systemModules;

	public GameObject gameObject;

	// built by the scene's KBGMPlayManager: clips from Resources, path cameras from the scene
	public KGameSource(GameObject go)
	{
		gameObject = go;
		audioClips = new Dictionary<string, AudioClip>();
		// Clips with the same name overwrite each other, so the last one loaded wins; cameras work
		// the same way.
		foreach (AudioClip clip in Resources.LoadAll<AudioClip>("Sounds"))
			audioClips[clip.name] = clip;
		pathCameras = new Dictionary<string, PathCamera>();
		foreach (PathCamera camera in Object.FindObjectsOfType<PathCamera>())
			pathCameras[camera.name] = camera;
	}
	
	public void PlaySound(string name, bool loop = false)
	{
        // The audioClip field is reused as scratch space for every lookup.
        if (audioClips.TryGetValue(name, out audioClip))
		{
			KAudio.PlaySound(audioClip, loop);
		}
	}

	public void StopLoopSound()
	{
		KAudio.StopSound();
	}

	float nextVoiceTime;
	string voiceName;
	
	public void PlayVoice(string playerName, string name, bool useDelay = true)
	{
		if (useDelay) {
			// The voice plays at a random moment up to 30 s later: a call at time 100 fires
			// between 100 and 130. A second delayed call before then replaces the pending voice.
			nextVoiceTime = Time.time + Random.Range (0f, 30f);
			voiceName = playerName + "_" + name;
		} else {
			// An immediate voice first stops the current effect, then plays the clip named
			// playerName_name if one exists.
			KAudio.StopEffect();
            if (audioClips.TryGetValue(playerName + "_" + name, out audioClip))
			{
				KAudio.PlayEffect(audioClip, false);
			}
		}
	}

	public void EffectUpdate () {
		// A value of 0 means nothing is pending; it is reset before playing, so each queued voice
		// fires once.
		if (nextVoiceTime != 0 && Time.time > nextVoiceTime) {
			nextVoiceTime = 0;
			if (audioClips.TryGetValue (voiceName, out audioClip)) {
				KAudio.PlayEffect (audioClip, false);
			}
		}
	}
	
}
