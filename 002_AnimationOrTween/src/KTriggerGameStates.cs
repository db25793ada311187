using UnityEngine;

/// <summary>
/// 切换移动方式的触发器
/// </summary>
public class KTriggerGameStates : MonoBehaviour
{
	public KPlayerController.MoveType moveType;
	bool _passed;

	void Update()
	{
		KGameModeRelay mode = _passed ? null : KGameModeRelay.Touch(transform, true);
		if (mode != null)
		{
			_passed = true;
			mode.ChangeGameState(this);
		}
	}
}
