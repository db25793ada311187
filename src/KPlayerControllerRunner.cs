/*
 * Starts a controller in run mode on a given track, then skips ahead trackSegment lines.
 */
using UnityEngine;

public class KPlayerControllerRunner : MonoBehaviour {

	public int trackSegment;
	
	public KTrack track;
	
	// Use this for initialization
	// 在track的第trackSegment段上开始跑
	void Start () {	
		KPlayerController controller = GetComponent<KPlayerController>();
		controller.kTrackCur = track;
		controller.ChangeMoveMode(KPlayerController.MoveType.Run, true);
		controller.pauseAll = false;
		// NextTrack sets the point count before StartWay's NextLine reads it.
		controller.NextTrack();
		controller.StartWay();
		for (int i = 0; i < trackSegment; i++)
			controller.NextLine();
	}
	
	void Update () {
	}
	
	void FixedUpdate () {
	}
}
