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
		KGameModeRelay mode = _passed ? null : KGameModeRelay.Touch(transform, true);
		if (mode != null)
		{
			_passed = true;
			mode.ChangeCameraState(this);
		}
	}
}
