/*
 * Each frame, asks KGameModeRelay.Touch about contact with the player, keeping _hit by reference,
 * and on contact passes this obstacle to the mode's HitPlayer.
 */
using UnityEngine;

/// <summary>
/// 障碍: Hit扣血, 其他类型直接结束游戏
/// </summary>
public class KItemObstacle : MonoBehaviour
{
	public KIGameMode.GameOverType gameOverType = KIGameMode.GameOverType.Hit;
	bool _hit;

	void Update()
	{
		KGameModeRelay mode = KGameModeRelay.Touch(transform, false, ref _hit);
		if (mode != null)
			mode.HitPlayer(this);
	}
}
