/*
 * Tweens a named scene camera, and optionally a named target, with HOTween toward the poses of
 * this object's children "camera" and "target", using the settings in two separate configs. The
 * field of view is tweened on this component's animFiledOfView and copied to the camera in OnGUI.
 * beginCamera and beginTarget stay true until their tweens complete.
 */
using UnityEngine;
using Holoville.HOTween;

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
		// the tweened field of view reaches the camera
		if (_camera != null && camera.useFieldOfView)
			_camera.GetComponent<Camera>().fieldOfView = animFiledOfView;
	}

	// the scene objects the configs name go to this object's children "camera" and "target"
	public void onCameraUpdate ()
	{
		_camera = GameObject.Find(camera.name);
		beginCamera = true;
		Tween(_camera.transform, camera, Pose(camera, transform.FindChild("camera")).OnComplete(() => beginCamera = false));
		if (camera.useFieldOfView)
		{
			// The value starts from the camera's current field of view, so the tween begins there;
			// the int cast drops any fraction.
			animFiledOfView = (int)_camera.GetComponent<Camera>().fieldOfView;
			Tween(this, camera, new TweenParms().Prop("animFiledOfView", camera.fieldOfView));
		}
		if (animationTarget)
		{
			_target = GameObject.Find(target.name);
			beginTarget = true;
			Tween(_target.transform, target, Pose(target, transform.FindChild("target")).OnComplete(() => beginTarget = false));
		}
	}

	static TweenParms Pose(HoTweenConfig.TweenParmsConfig c, Transform to)
	{
		var p = new TweenParms();
		if (c.usePos) p.Prop("position", to.position);
		if (c.useRot) p.Prop("rotation", to.rotation);
		if (c.useScale) p.Prop("localScale", to.localScale);
		return p;
	}

	static void Tween(object target, HoTweenConfig.TweenParmsConfig c, TweenParms p)
	{
		p.Delay(c.delayTime).TimeScale(c.timeScale).Loops(c.loops, c.loopType).Ease(c.easyTpye).UpdateType(c.updateType);
		// With isFrom set, the properties jump to the given values and tween back to their current
		// ones.
		if (c.isFrom)
			HOTween.From(target, c.durationTime, p);
		else
			HOTween.To(target, c.durationTime, p);
	}
}
