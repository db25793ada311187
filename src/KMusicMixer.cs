using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class KMusicMixer : MonoBehaviour
{
	/// <summary>
	/// The first Awake claims this. Later mixers destroy their own GameObject.
	/// </summary>
	public static KMusicMixer Instance;

    // A structure containing some audio 
    [Serializable]
    public class QueuedMusic
    {
        /// <summary>
        /// RequestMusic always queues with 1, so the decrement in PlayNext only applies to entries
        /// set above 1 elsewhere, such as in the inspector.
        /// </summary>
        public int repeats;		// how many repeats we desire for that music to last
        public AudioClip musicClip;
    }
    private QueuedMusic m_lastPlayedMusic = new QueuedMusic();
    private float m_lastPlayedTime;	// when the last played clip started


    [SerializeField]	// a visible list of items we'd like inside, purely used for debugging since the items cannot be modified
    private List<QueuedMusic> m_musicQueue = new List<QueuedMusic>();

    public void RequestMusic(AudioClip[] musicClips)
    {
	    // add it to a queue in case the music hasn't played yet...
	    foreach (var toPlay in musicClips)
	    {
		    QueuedMusic queueToPlay = new QueuedMusic();
		    queueToPlay.musicClip = toPlay;
		    queueToPlay.repeats = 1;
		    m_musicQueue.Add(queueToPlay);			// NOTE: This will add any music request, even if the track was already requested to play/is repeating. 
	    }
	    
	    // we were playing something before this call, so just continue from where we're up to (so we're not playing yet again from the start)
	    if (KMusicMixer.Instance.m_lastPlayedMusic.musicClip != null)
	    {
            // This only logs. The queue stays as appended above.
            Debug.LogWarning("Last played track was " + KMusicMixer.Instance.m_lastPlayedMusic.musicClip.name + ", injecting it at the start of the queue.");
	    }

        // Update also calls PlayNext each frame once the current clip has loaded.
        this.PlayNext();
    }

    // Arranges the required tracks to properly play in the correct modes (gameplay, loading, etc)
    private void PlayNext()
    {
        // Make sure the last song has been played. If it's currently playing, abort
        if ((this.m_lastPlayedMusic.musicClip != null ) && (this.m_lastPlayedMusic.musicClip.loadState != AudioDataLoadState.Loaded || Time.time < m_lastPlayedTime + this.m_lastPlayedMusic.musicClip.length))
            return;


        // if its repeat count was higher than 1, remove (or decrement) the queue repeat count
        if (m_lastPlayedMusic.repeats > 1)
        {
            // A repeat keeps the entry at index 0, and it is picked up again as m_lastPlayedMusic
            // further down in the same call.
            m_lastPlayedMusic.repeats--;
            Debug.Log("Repeat count is higher than 1 (" + m_lastPlayedMusic.repeats + "), decrementing and NOT removing music from queue: " + m_lastPlayedMusic.musicClip.name);
        }
        else if (m_musicQueue.Count > 0 && m_musicQueue[0] == this.m_lastPlayedMusic)
        {
            // remove the music that was just completed
            m_musicQueue.RemoveAt(0);
            Debug.Log("Repeats on " + m_lastPlayedMusic.musicClip.name + " were  1, removing music from queue: " + m_lastPlayedMusic.musicClip.name);
        }

        // if there is a song still in the playlist... (there should always be)
        if (m_musicQueue.Count > 0)
        {
            // QueuedMusic is a class, so this is the queued entry itself and decrementing repeats
            // changes it in the queue.
            m_lastPlayedMusic = m_musicQueue[0];			// copy details
            // Update holds off calling PlayNext while this clip's loadState is not Loaded.
            m_lastPlayedMusic.musicClip.LoadAudioData();	// load the new sample
            m_lastPlayedTime = Time.time;

			// this keeps our tracks all synced up
			FileInfo track = new FileInfo(m_lastPlayedMusic.musicClip.name);
			string trackName = track.Name;			// MyTrack1.mp3
			int trackIndex = trackName.IndexOf(".mp3");
			string cutName = trackIndex >= 0 ? trackName.Substring(0, trackIndex) : trackName;		// MyTrack1
			Debug.Log("Requested to play track: " + cutName);

			// if it contains a string identifying it as a layered track, play the layers along with it
			if (cutName.Contains("_Layer"))
			{
				KMusicTrack.Instance.PlayLayerForProgress(0.0f);
				Debug.Log ("Loading all clips for similarly named track " + cutName);
			}
			else{
				Debug.LogError("FILE " + cutName + " IS NOT IN FORMAT");
			}
        }
        else
        {
            Debug.LogWarning("No music in queue. No music to play. Should be called again with music from play manager.");
        }
        // otherwise, music is all done and there's nothing to add
    }


	void Awake ()
	{
		// A destroyed instance also tests false here, so a replacement can take over.
		if (Instance)		// simple singleton check
			DestroyObject (gameObject);
		else
		{
			Instance = this;
		}
	}	
	
	void Update ()
	{
        // if the track which was last played is still loading
        if (m_lastPlayedMusic.musicClip != null && m_lastPlayedMusic.musicClip.loadState != AudioDataLoadState.Loaded)
        {
            // wait until it has loaded
        }
        else	// time to play some more music!
        {
            // This runs every frame whenever nothing is loading. With an empty queue that means a
            // warning every frame.
            this.PlayNext();
        }
	}
}
