/*
 * Tracks which of nine bonus letters have been collected and starts bonus time once all nine are
 * held.
 */
using System;
using UnityEngine;

public class KFuncBonusTime : KFunc {
	
	public static KFuncBonusTime Instance;
	
	int _collectionNum = 0;
	float _durationOfBonusTime;

	void Awake ()
	{
		Instance = this;
	}

	public static event Action BonusTimeEvent;
	
	public float durationOfBonusTime {
		set {
			_durationOfBonusTime = value;
		}
	}
	
	/// <summary>
	/// Each letter is one bit, so the nine together sum to 511.
	/// </summary>
	public enum BonusCharacter{
		Bounus_B = 1,
		Bonus_O = 2,
		Bonus_N = 4,
		Bonus_U = 8,
		Bonus_S = 16,
		Bonus_T = 32,
		Bonus_I = 64,
		Bonus_M = 128,
		Bonus_E = 256,
	}
	
	void FixedUpdate ()
	{
	}

	public void CollectedCharacter(BonusCharacter character) {
		// OR makes a repeated letter count only once. The set resets only when it is complete.
		_collectionNum |= (int)character;
		if (_collectionNum == 511) {
			_collectionNum = 0;
			KIGameMode.Instance.BonusTime(_durationOfBonusTime);
			if (BonusTimeEvent != null) {
				BonusTimeEvent();
			}
		}
	}
}
