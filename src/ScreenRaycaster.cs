using UnityEngine;

/// <summary>
/// Projects raycasts from the screen in the direction of a camera. Useful for generating collision messages from finger contact points.
/// </summary>
[AddComponentMenu( "FingerGestures/Components/Screen Raycaster" )]
public class ScreenRaycaster : MonoBehaviour
{
	/// <summary>
	/// List of cameras to cast rays into
	/// </summary>
	public Camera[] Cameras;

	/// <summary>
	/// Objects set on these layers will be ignored during raycasts
	/// </summary>
	public LayerMask IgnoreLayerMask = 0;

	/// <summary>
	/// Bundle raycasts for each finger into a thick beam. Thickness is measured in world units
	/// </summary>
	public float RayThickness = 0;

	/// <summary>
	/// Turn on Raycast visualization
	/// </summary>
	public bool VisualizeRaycasts = false;

	/// <summary>
	/// Whether to use 3D raycasts or 2D raycasts. Use 2D physics for 2D sprites
	/// </summary>
	public bool UsePhysics2D;

	// Use this for initialization
	void Start()
	{
	}
}
