using UnityEngine;

/// <summary>
/// 切换移动方式的触发器
/// </summary>
public class KTriggerGameStates : MonoBehaviour
{
	public KPlayerController.MoveType moveType;
}
