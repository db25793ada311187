using UnityEngine;

public class PathCamera : MonoBehaviour
{
	
	public bool beginCamera; 
	public bool beginTarget;
	public bool animationTarget;
	/// <summary>
	/// Separate tween settings for the camera object and for the target.
	/// </summary>
	public HoTweenConfig.TweenParmsConfig camera;
	public HoTweenConfig.TweenParmsConfig target;
	public int animFiledOfView;
	
	GameObject _camera;
	GameObject _target;

	public PathCamera ()
	{
	}

	void OnGUI ()
	{
	}

	public void onCameraUpdate ()
	{
	}
}
