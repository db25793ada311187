using System;
using UnityEngine;

public class KFuncBonusStar : KFunc
{
	
	/// <summary>
	/// Static reference shared by every caller.
	/// </summary>
	public static KFuncBonusStar Instance;
	public GameObject detectingObject;
	public GameObject detectTransformObject;
	
	//=========================================================
	// Star parameter
	//=========================================================
	public float comboValue_Star;
	/// <summary>
	/// Star and coin combos each keep their own value, duration, on flag and remaining duration.
	/// </summary>
	public float comboDuration_Star;
	bool _isStarBonusOn = false;
	float _bonusDuration_Star;
	
	//=========================================================
	// Coin parameter
	//=========================================================
	public float comboValue_Coin;
	public float comboDuration_Coin;
	bool _isCoinBonusOn = false;
	float _bonusDuration_Coin;
	
	//=========================================================
	// For changing object
	//=========================================================
	bool _isObjectTransformingNow = false;
	float _objectChangingDuration;

	void Awake ()
	{
	}
	
	/// <summary>
	/// Static events outlive any one instance; subscribers stay referenced until they remove
	/// themselves. Handlers receive the bonus object.
	/// </summary>
	public static event Action<KFuncBonusStar> BonusStarEvent;
	
	public static event Action<KFuncBonusStar> BonusCoinEvent;

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	void FixedUpdate () {
	}

	public bool isStarBonusOn {
		set {
		}
	}
	
	public float bonusDuration_Star {
		set {
		}
	}

	public bool isCoinBonusOn {
		set {
		}
	}

	public void startStarBonus() {
	}

	public void startCoinBonus() {
	}

	public void startObjectChanging(float duration) {
	}
	
}
