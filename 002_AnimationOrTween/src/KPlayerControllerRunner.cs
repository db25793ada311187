using UnityEngine;

public class KPlayerControllerRunner : MonoBehaviour {

	public int trackSegment;
	
	public KTrack track;
	
	// Use this for initialization
	void Start () {	
	}
	
	void Update () {
	}
	
	void FixedUpdate () {
	}
}
