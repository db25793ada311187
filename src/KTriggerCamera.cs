/*
 * Each frame, asks KGameModeRelay.Touch in passing mode, keeping _passed by reference, and on a
 * pass has the mode switch the camera to cameraState.
 */
using UnityEngine;

/// <summary>
/// 切换摄像机状态的触发器
/// </summary>
public class KTriggerCamera : MonoBehaviour
{
	public string cameraState;
	bool _passed;

	void Update()
	{
		KGameModeRelay mode = KGameModeRelay.Touch(transform, true, ref _passed);
		if (mode != null)
			mode.ChangeCameraState(this);
	}
}
