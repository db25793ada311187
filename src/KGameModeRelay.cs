/*
 * Runs the relay game mode. startMode readies the main KPlayer and its pet, clones a paused
 * partner and starts the run; while isInGame is set, FixedUpdate adds distance every physics step.
 * Items call Touch, HitPlayer and CollectPlayer, and triggers call ChangeCameraState and
 * ChangeGameState. A loss goes StartGameOver, then GameOver, and Revive, ExitGame or BreakGame
 * leave that state. The isInGame, isGameOver and isGameOverStart flags come from the KIGameMode
 * base and gate both Touch and the distance count.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class KGameModeRelay : KIGameMode 
{
	KPlayer main;
	KPlayer pair;

	bool turn = true;
	
	float delayGameOver = 0;
	float timeGameOver = 0;
	float tempFloat;
	
	KIGameMode.GameOverType gameOverType;

	Transform target;

	Dictionary<string, KPlayerModel> otherPlayer;

	/// <summary>
	/// Position in the list of path cameras used by NextFeatureCamera; it starts at 0, so the first
	/// advance picks index 1.
	/// </summary>
	int featureCameraIndex;
	
	//bonus time
	float timePassed;
	
	public KGameModeRelay ()
	{

	}


	#region KIGameMode Methods
	/// <summary>
	/// Enabling or disabling the component also starts or stops its engine-driven FixedUpdate, and
	/// with it the distance count.
	/// </summary>
	public override void setEnable (bool value)
	{
		this.enabled = value;
	}


	public override void startMode ()
	{
		main = KPlayer.Instance;
		// 主角和宠物拿到装载的属性; 字母集齐时的加时取主角的bounsTime
		KPlayerManager.Instance.fillPlayerSkill(main);
		KFuncBonusTime.Instance.durationOfBonusTime = main.bounsTime;
		// 接力的伙伴: 复制主角的控制参数, 暂停待命
		pair = Instantiate(main.gameObject).GetComponent<KPlayer>();
		// Points KPlayer.Instance back at main after cloning, so the static keeps naming the main
		// player rather than the copy.
		KPlayer.Instance = main;
		main.cloneControler(pair);
		// The partner only holds main's control settings copied by cloneControler, and it stays
		// inactive.
		pair.gameObject.SetActive(false);
		// Set before base.startMode so the base sees this value when it starts.
		timeCheckPointTotal = 10;
		base.startMode();
		// The run starts only after the base mode has started.
		main.startRun();
		// 宠物跟随主角
		if (main.kPet != null)
		{
			// The pet gets its stats and kPlayer before startRun is set, because KPet.Update reads
			// kPlayer as soon as startRun is true.
			KPetManager.Instance.fillPetSkill(main.kPet);
			main.kPet.kPlayer = main;
			main.kPet.startRun = true;
		}
	}

	#region NextFeatureCamera

	void NextFeatureCamera(){
		// Steps the index by featureMultipler and wraps it: with 3 cameras and a step of 1 the
		// index goes 0, 1, 2, 0 and so on. The order follows the dictionary's values list, and
		// with no path cameras the modulo divides by zero and throws.
		featureCameraIndex = (featureCameraIndex + featureMultipler) % KGameSource.Instance.pathCameras.Count;
		KGameSource.Instance.pathCamera = new List<PathCamera>(KGameSource.Instance.pathCameras.Values)[featureCameraIndex];
		onCameraUpdate();
	}
	#endregion
	
	/// <summary>
	/// Called when the camera is updated.
	/// </summary>
	#region CameraUpdate

	public void onCameraUpdate()
	{
		KGameSource.Instance.pathCamera.onCameraUpdate();
	}
	#endregion
	

	/// <summary>
	/// called when the camera completed an update.
	/// </summary>
	#region CameraComplete
	public void onCameraComplete()
	{
		// Copies the camera state that ChangeCameraState requested into the current state once the
		// camera reports that it has finished.
		cameraState = targetCameraState;
	}

	#endregion

	#region Pause and Play

	public override void PauseGame(bool pausePlayer = true, bool pauseCamera = true)
	{
		// isInGame is cleared even when both flags are false, which stops Touch and the distance
		// count without freezing the player or the tweens.
		isInGame = false;
		if (pausePlayer)
		{
			main.SetPause(true);
		}
		if (pauseCamera)
		{
			// HOTween.Pause pauses every tween at once, including the path camera's movement.
			HOTween.Pause();
		}
	}

	public override void PlayGame()
	{
		// Unlike PauseGame, this always resumes both the player and every tween.
		isInGame = true;
		main.SetPause(false);
		HOTween.Play();
	}

	public override void BackFromMiniGame()
	{
		PlayGame();
	}

	#endregion
	
	#region HitPlayer/CollectPlayer
	
	/// <summary>
	/// 游戏中主角第一次碰到(passed: 跑过)该位置时返回当前模式, 否则返回null
	/// </summary>
	public static KGameModeRelay Touch(Transform item, bool passed, ref bool touched)
	{
		// Returns null when the active mode is not a relay or the run is not live, and also when
		// touched is already true, so each item reacts only once.
		KGameModeRelay mode = Instance as KGameModeRelay;
		if (touched || mode == null || !mode.isInGame)
		{
			return null;
		}
		Vector3 p = mode.main.transform.position;
		// With passed, the item counts once the player's x reaches the item's x (player at 10.2,
		// item at 10 gives true); otherwise the item counts when the distance is within
		// main.radius.
		touched = passed ? p.x >= item.position.x : Vector3.Distance(p, item.position) <= mode.main.radius;
		return touched ? mode : null;
	}
	
	public void HitPlayer (KItemObstacle obstacle)
	{
		// 变大, 加速, 闪现时无敌; 忽视坑时坑无效
		if (main.isBigger || main.isSpeedUp || main.isFlash || (main.isIgnoreHole && obstacle.gameOverType == KIGameMode.GameOverType.Hole))
		{
			return;
		}
		// Hit obstacles cost HP and play the hit animation; any other type, for example Hole, ends
		// the run with that type.
		if (obstacle.gameOverType == KIGameMode.GameOverType.Hit)
		{
			main.PlayAnimation(KPlayerModel.AnimatorState.HitLeft);
			DamageHP(main);
		}
		else
		{
			StartGameOver(obstacle.gameOverType);
		}
	}



	public void CollectPlayer(KItemCollectable collectItem)
	{
		KFuncBonusStar bonus = KFuncBonusStar.Instance;
		switch (collectItem.itemType)
		{
		case KItemCollectable.ItemType.Coin:
			// The value is multiplied by the combo while the coin bonus is on and then truncated:
			// 5 with a combo of 2 gives 10, and 1.5 with a combo of 3 gives 4.
			KPointManager.point.gameCoin += (int)(collectItem.value * (bonus.isCoinBonusOn ? bonus.comboValue_Coin : 1));
			break;
		case KItemCollectable.ItemType.Star:
			KGameUI.Instance.kScoreController.kScore.score += (int)(collectItem.value * (bonus.isStarBonusOn ? bonus.comboValue_Star : 1));
			break;
		case KItemCollectable.ItemType.Letter:
			// Letters go to the bonus-time counter, whose bonus length startMode took from
			// main.bounsTime.
			KFuncBonusTime.Instance.CollectedCharacter(collectItem.character);
			break;
		default:
			UseSkill(collectItem);
			break;
		}
		// The item leaves the magnet's absorb list before it is hidden and destroyed.
		KFuncMagnet.Instance.RemoveObjectFromAbsorbArray(collectItem);
		// Hidden at once, because Destroy only takes effect at the end of the frame.
		collectItem.gameObject.SetActive(false);
		Destroy(collectItem.gameObject);
	}

	void UseSkill(KItemCollectable item)
	{
		// Skill types not listed here do nothing.
		switch (item.skill)
		{
		case KSkillItem.playerSkillType.SpeedUp: SpeedUp(item.duration); break;
		case KSkillItem.playerSkillType.Bigger: Bigger(item.duration); break;
		case KSkillItem.playerSkillType.Magnet: Magnet(item.duration, item.value); break;
		case KSkillItem.playerSkillType.Flash: Flash(item.duration); break;
		case KSkillItem.playerSkillType.IgnoreHole: IgnoreHole(item.duration); break;
		case KSkillItem.playerSkillType.BonusTime: BonusTime(item.duration); break;
		case KSkillItem.playerSkillType.AddLife: AddLife(item.value, true); break;
		case KSkillItem.playerSkillType.BonusStar: KFuncBonusStar.Instance.startStarBonus(); break;
		case KSkillItem.playerSkillType.BonusCoin: KFuncBonusStar.Instance.startCoinBonus(); break;
		}
	}

	#endregion

	#region ChangeState

	/// <summary>
	/// Step size for NextFeatureCamera; it stays at 1, so cameras are visited one after another.
	/// </summary>
	int featureMultipler = 1;
	public void ChangeCameraState(KTriggerCamera kTriggerCamera)
	{
		targetCameraState = kTriggerCamera.cameraState;
		// An empty or null state name means the next camera in order; a name picks that camera
		// directly and throws KeyNotFoundException if no camera has that name.
		if (string.IsNullOrEmpty(targetCameraState))
		{
			NextFeatureCamera();
		}
		else
		{
			KGameSource.Instance.pathCamera = KGameSource.Instance.pathCameras[targetCameraState];
			onCameraUpdate();
		}
	}
	
	public void ChangeGameState(KTriggerGameStates kTriggerGameStates)
	{
		main.kPlayerController.ChangeMoveMode(kTriggerGameStates.moveType);
		ChangeBgMusic();
	}

    void ChangeBgMusic()
	{
		// The Run move mode plays track 0 and any other mode plays track 1.
		KBGMPlayManager.Instance.PlayBGMusic(main.kPlayerController.moveType == KPlayerController.MoveType.Run ? 0 : 1);
	}

 
	#endregion


	#region KPlayer Respond
	/// <summary>
	/// Respond to kPlayer
	/// </summary>
	/// <param name="animName">Anim name.</param>
	public override void OnPlayerAnimationComplete(string animName)
	{

	}

	#endregion 

	#region Game over

	public override void StartGameOver(KIGameMode.GameOverType gameOverType) 
	{
		isGameOverStart = true;
		// The loss type is stored before the base runs, so GameOver and later code see the type of
		// this loss.
		this.gameOverType = gameOverType;
		base.StartGameOver(gameOverType);
	}

	public override void GameOver(KIGameMode.GameOverType gameOverType)
	{
		isGameOver = true;
		isInGame = false;
		// Skill loss is checked before the player is frozen and the failure animation starts.
		CheckSkillLose();
		main.SetPauseMove(true);
		// Falling into a hole plays Failed2, and every other loss plays Failed1.
		main.PlayAnimation(gameOverType == KIGameMode.GameOverType.Hole ? KPlayerModel.AnimatorState.Failed2 : KPlayerModel.AnimatorState.Failed1);
		// Reports the round result; the reply is ignored, and nothing is sent while KUser.gameID
		// is 0.
		KUser.GameOut((code, msg) => {});
	}

	public override void ExitGame()
	{
		isInGame = false;
		RemoveAllSkillEffect();
		RemoveAllParticle();
		setEnable(false);
	}

	public override void BreakGame()
	{
		// Ends the run as a forced loss, so the round result is still reported, and then tears
		// down skills, particles and the component.
		GameOver(KIGameMode.GameOverType.Must);
		ExitGame();
	}


	public override void CancelGameOver()
	{
		Revive();
	}

	#endregion

	#region Revive

    public void Revive()
	{
		// Clears both game-over flags and restores HP, control, movement and the revive animation,
		// in that order.
		isGameOverStart = false;
		isGameOver = false;
		isInGame = true;
		ReviveHP(main);
		main.kPlayerController.Revive();
		main.SetPauseMove(false);
		main.PlayAnimation(KPlayerModel.AnimatorState.Revive);
	}

	public override void ReviveByUI (bool enterBonusTime = false, bool isSuper = false)
	{
		Revive();
		// The local revive runs before the base handles the UI options.
		base.ReviveByUI(enterBonusTime, isSuper);
	}
	#endregion 

	public override void FixedUpdate ()
	{
		if (isInGame)
		{
			// Distance per step is the smaller of speed and speedMax times the fixed step: speed
			// 12, max 10 and a step of 0.02 s add 0.2.
			AddDis(Mathf.Min(main.kPlayerController.speed, main.kPlayerController.speedMax) * Time.fixedDeltaTime);
		}

	}

	#endregion
}
