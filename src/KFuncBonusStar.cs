/*
 * Runs timed star and coin bonuses from one scene instance. startStarBonus and startCoinBonus each
 * set a flag and its countdown, then raise a static event. The star bonus also swaps
 * detectingObject for detectTransformObject for the same time. FixedUpdate counts every timer down
 * only while the game mode is in game. When a timer reaches zero it clears its flag, and for the
 * star bonus it restores the objects.
 */
using System;
using UnityEngine;

public class KFuncBonusStar : KFunc
{
	
	/// <summary>
	/// Set in Awake, so the last instance awakened is the one reached through Instance.
	/// </summary>
	public static KFuncBonusStar Instance;
	public GameObject detectingObject;
	public GameObject detectTransformObject;
	
	//=========================================================
	// Star parameter
	//=========================================================
	public float comboValue_Star;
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
		Instance = this;
	}
	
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
		// combos and their times hold while the mode is not in game (not started, paused, over)
		if (KIGameMode.Instance == null || !KIGameMode.Instance.isInGame) {
			return;
		}
		// All three timers count down every in-game step, even when idle. An idle timer simply
		// goes negative until a start call overwrites it.
		_bonusDuration_Star -= Time.fixedDeltaTime;
		_bonusDuration_Coin -= Time.fixedDeltaTime;
		_objectChangingDuration -= Time.fixedDeltaTime;
		if (_isStarBonusOn && _bonusDuration_Star <= 0) {
			isStarBonusOn = false;
		}
		if (_isCoinBonusOn && _bonusDuration_Coin <= 0) {
			isCoinBonusOn = false;
		}
		if (_isObjectTransformingNow && _objectChangingDuration <= 0) {
			_isObjectTransformingNow = false;
			detectingObject.SetActive(true);
			detectTransformObject.SetActive(false);
		}
	}

	public bool isStarBonusOn {
		get {
			return _isStarBonusOn;
		}
		set {
			_isStarBonusOn = value;
		}
	}
	
	public float bonusDuration_Star {
		set {
			_bonusDuration_Star = value;
		}
	}

	public bool isCoinBonusOn {
		get {
			return _isCoinBonusOn;
		}
		set {
			_isCoinBonusOn = value;
		}
	}

	/// <summary>
	/// Restarting while the bonus is active resets the time to the full comboDuration_Star rather
	/// than adding to it.
	/// </summary>
	public void startStarBonus() {
		isStarBonusOn = true;
		// For example, comboDuration_Star 5 with a fixed step of 0.02 ends the bonus after 250
		// in-game steps.
		bonusDuration_Star = comboDuration_Star;
		startObjectChanging(comboDuration_Star);
		if (BonusStarEvent != null) {
			BonusStarEvent(this);
		}
	}

	/// <summary>
	/// Unlike the star bonus, the coin bonus leaves detectingObject and detectTransformObject as
	/// they are.
	/// </summary>
	public void startCoinBonus() {
		isCoinBonusOn = true;
		_bonusDuration_Coin = comboDuration_Coin;
		if (BonusCoinEvent != null) {
			BonusCoinEvent(this);
		}
	}

	// 星星连击时, 把检测到的物体换成星星
	public void startObjectChanging(float duration) {
		_isObjectTransformingNow = true;
		_objectChangingDuration = duration;
		detectingObject.SetActive(false);
		detectTransformObject.SetActive(true);
	}
	
}
