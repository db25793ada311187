/*
 * Inspector data tagging a track with a KTrack index, defaulting to None, and a token.
 */
using UnityEngine;

public class KTrackParams : MonoBehaviour
{
	public KTrack.Index trackIndex = KTrack.Index.None;
    public KTrack.Token trackToken;
}
