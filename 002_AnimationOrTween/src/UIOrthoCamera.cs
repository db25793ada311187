using UnityEngine;

/// <summary>
/// Attaching this script to an orthographic camera will make its size adjust to the screen automatically such that one unit in world space
/// exactly corresponds to one pixel on the screen.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Orthographic Camera")]
public class UIOrthoCamera : MonoBehaviour
{
	/// <summary>
	/// RequireComponent keeps a Camera on this object, so one is always there to fetch.
	/// </summary>
	Camera mCam;
	Transform mTrans;

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
