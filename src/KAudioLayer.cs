using UnityEngine;

 // RequireComponent functions as a validity check
 // Given an AudioLayer component to add, it will add the AudioSource component first, then add it to the GameObject
 // There is no way to add an AudioLayer without first adding an AudioSource
[RequireComponent(typeof(AudioSource))]
public class KAudioLayer : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    // Removal of component approach
        if (this.GetComponent<AudioSource>() == null)
        {
            // Destroy(this) removes only this component and leaves the GameObject and its
            // AudioSource. The return stops the rest of Start.
            KLog.LogError("3 - KAudioLayer - Null reference in the audio source. Removing audio layer");
            GameObject.Destroy(this);
            return;
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
