using UnityEngine;

public class KMusicTrack : MonoBehaviour
{
	/// <summary>
	/// The first Awake claims this. Later tracks destroy their GameObject.
	/// </summary>
	public static KMusicTrack Instance = null;
	public AudioClip[] layerClips;

	void Awake()
	{
		if (Instance != null)
		{
			Debug.LogError("You've got 2 track objects. Bad! Destroying the second one.");
			DestroyObject (gameObject);
		}
		else
		{
			Instance = this;
		}
	}

	public void PlayFinalLayer()		// EPIC
	{
		// The fixed index 4 needs at least five layerClips. With fewer, an error is logged.
		Instance.PlayLayer(4);
	}

	/// <summary>
	/// PlayLayer only logs, it starts no audio itself. layerIndex must not be negative, since only
	/// the upper bound is checked.
	/// </summary>
	public void PlayLayer(int layerIndex)		// index ranging from 0 to N
	{
		// check index is in array
		if (layerIndex >= layerClips.Length)
		{
			Debug.LogError("Attempting to play a layer index that is larger than your layered track" +
			               "'s layers, index: " + layerIndex + "; layer count: " + layerClips.Length);
		}
		else
		{
			Debug.Log("Playing layer " + layerIndex + ", " + layerClips[layerIndex].name);
		}
	}

	/// <summary>
	/// Bands are 20% wide: 0.35 gives layer 1 and 0.8 gives layer 4. Anything from 1 up stays on
	/// layer 4. Anything below 0.2, including negatives, gives layer 0, so only NaN reaches the
	/// error branch.
	/// </summary>
	public void PlayLayerForProgress(float progress)	// progress ranging from 0.001f to 1.0f
	{
		// ORC
		if (progress < 0.20f)		// 0 - 20%
		{
			Debug.Log("Playing level track: ORC typing " + progress);
			Instance.PlayLayer(0);
		}
		// WARRIOR
		else if (progress >= 0.20f && progress < 0.40f)		// Player reached 20% - 39.999% (NOT 40%)
		{
			Debug.Log("Playing level track: WARRIOR typing " + progress);
			Instance.PlayLayer(1);
		}
		// RANGER
		else if (progress >= 0.40f && progress < 0.60f)		// Player reached 40% - 59.999% (NOT 60%)
		{
			Debug.Log("Playing level track: RANGER typing " + progress);
			Instance.PlayLayer(2);
		}
		// MAGIC
		else if (progress >= 0.60f && progress < 0.80f)		// Player reached 60% - 79.999% (NOT 80%)
		{
			Debug.Log("Playing level track: MAGIC typing " + progress);
			Instance.PlayLayer(3);
		}
		// EPIC
		else if (progress >= 0.80f && progress < 1.00f)		// Player reached 80% - 99.999% (NOT 100%)
		{
			Debug.Log("Playing level track: EPIC typing " + progress);
			Instance.PlayLayer(4);
		}
		else if (progress >= 1.00f)		// the level has run out of tracks; play the last available track, layer 5
		{
			Debug.Log("Playing level track - level exceeded max tracks, playing the maximum track: EPIC typing " + progress);
			Instance.PlayLayer(4);

		}
		else
		{
			Debug.LogError("Unknown float found, attempted to play a track based on unknown:" + progress);
		}

	}
}
