/*
 * Plays background music and named voice clips for the scene, and drives KGameSource effects.
 * Awake publishes this object as Instance and builds KGameSource.Instance from its GameObject,
 * which Update then advances every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class KBGMPlayManager : MonoBehaviour {
	
	
	
	static Dictionary<String, int> eh;
	
	
	public static KBGMPlayManager Instance;
	public AudioClip[] bGMs;
	
	
	[Serializable]
	public class Voice{
		public string voiceID;
		public	AudioClip[]  voiceClips;
	}
	public	Voice[] voiceArray;
	
	void Awake(){
		Instance =this;
		KGameSource.Instance = new KGameSource(gameObject);
	}
	
	// Use this for initialization
	void	 Start () {
	}

	// Update is called once per frame
	void	 Update () {
		KGameSource.Instance.EffectUpdate();
	}
	
	public void	 PlayBGMusic(int index)
	{
		KAudio.StopBGMusic();
		KAudio.PlayBGMusic(bGMs[index]);
	}
	
	public	void  StopBGMusic()
	{
		KAudio.StopBGMusic();
	}
	public	void  PlayVoiceByString(String voiceName)
	{
		
		this.gameObject.GetComponent<AudioSource>().Stop();
		
		for(int  i =0  ; i <voiceArray.Length;i++)
		{
			
			// Each entry whose voiceID matches plays, because the loop does not stop at the first
			// match.
			if(voiceName == voiceArray[i].voiceID)
			{
				
				if(voiceArray[i].voiceClips.Length>1)
				{
					// Random.Range with int bounds excludes the upper bound, so three clips pick
					// index 0, 1 or 2.
					this.gameObject.GetComponent<AudioSource>().PlayOneShot(voiceArray[i].voiceClips[UnityEngine.Random.Range(0,voiceArray[i].voiceClips.Length)]);
				}
				else
				{
					this.gameObject.GetComponent<AudioSource>().PlayOneShot(voiceArray[i].voiceClips[0]);
				}
			}
		}
	}
}
