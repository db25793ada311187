/*
 * An empty subclass of KTrack that adds no members or behaviour.
 */
using UnityEngine;

public class KTrackMusic : KTrack
{
    
}
