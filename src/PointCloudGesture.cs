using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////

/// <summary>
/// Event that gets fired when a PointCloud gesture is recognized
/// </summary>
public class PointCloudGesture : DiscreteGesture
{
	#region Public Members

	/// <summary>
	/// If this gesture was recognized, this is the recognized template
	/// </summary>
	public PointCloudGestureTemplate RecognizedTemplate;

	/// <summary>
	/// If this gesture was recognized, this is the euclidian distance between the template point cloud and the gesture's point cloud
	/// </summary>
	public float MatchDistance;

	/// <summary>
	/// If this gesture was recognized, this is the score computed for the recognized template
	/// </summary>
	public float MatchScore;

	#endregion
}

/////////////////////////////////////////////////////////////////////////////////////
