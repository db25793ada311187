using UnityEngine;

/// <summary>
/// 切换摄像机状态的触发器
/// </summary>
public class KTriggerCamera : MonoBehaviour
{
	public string cameraState;
}
