using UnityEngine;

/// <summary>
/// This script will modify the viewport rect of the camera by specifying two transforms, the top-left and the bottom-right corners of the viewport.
/// You could thus use it to limit the viewport to the size of a panel for example.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;			// Source camera from which to sample the viewport size
	public Transform topLeft;			// Transform specifying the top-left corner of the viewport
	public Transform bottomRight;		// Transform specifying the bottom-right corner of the viewport
	public float fullSize = 1f;			// Size when using the full screen

	/// <summary>
	/// The camera whose viewport is changed; RequireComponent keeps it on this object, apart from
	/// sourceCamera.
	/// </summary>
	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
	}

	/// <summary>
	/// LateUpdate runs after every Update, so the corner transforms have already moved this frame.
	/// </summary>
	void LateUpdate ()
	{
		Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
		Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
		Rect r = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
		mCam.rect = r;
		mCam.orthographicSize = fullSize * r.height;
	}
}
