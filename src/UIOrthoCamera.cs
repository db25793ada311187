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
		mCam = GetComponent<Camera>();
		mTrans = transform;
		mCam.orthographic = true;
	}

	// Update is called once per frame
	void Update ()
	{
		// Half the height in pixels of the camera's part of the screen, in the transform's units.
		mCam.orthographicSize = Screen.height * mCam.rect.height * 0.5f * mTrans.lossyScale.y;
	}
}
