/*
 * Each frame, asks KGameModeRelay.Touch whether the player has reached this item, passing
 * _collected by reference so Touch can mark it. On a hit, the mode collects the item.
 */
using UnityEngine;

/// <summary>
/// 可收集的道具: 金币, 星星, BONUS TIME字母, 技能
/// </summary>
public class KItemCollectable : MonoBehaviour
{
	public enum ItemType
	{
		Coin,
		Star,
		Letter,
		Skill,
	}

	public ItemType itemType;
	public int value = 1;
	public KFuncBonusTime.BonusCharacter character;
	public KSkillItem.playerSkillType skill;
	public float duration;
	bool _collected;

	void Update()
	{
		KGameModeRelay mode = KGameModeRelay.Touch(transform, false, ref _collected);
		if (mode != null)
			mode.CollectPlayer(this);
	}
}
