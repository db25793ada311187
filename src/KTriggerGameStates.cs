/*
 * Each frame, asks KGameModeRelay.Touch in passing mode, keeping _passed by reference, and on a
 * pass has the mode change the player's move type.
 */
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
		KGameModeRelay mode = KGameModeRelay.Touch(transform, true, ref _passed);
		if (mode != null)
			mode.ChangeGameState(this);
	}
}
