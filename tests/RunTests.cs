/*
 * Runs the relay game mode end to end. StartRelay builds the scene, with a registered player
 * prefab carrying the stats, a player with controller and model, the bonus and magnet functions
 * and both managers, then starts Relay after one frame. The tests step frames and check distance,
 * hp, game over and revive, speed-up, bonus letters, magnet, pause, check points, collisions and
 * move-mode triggers.
 */
using System;
using UnityEngine;
using Xunit;

public class RunTests
{
	// The scene as the program builds it: the player's prefab with its stats, a player, the bonus
	// functions, the player manager and the mode manager.
	internal static KGameModeRelay StartRelay()
	{
		GameObject prefab = new GameObject("prefab");
		prefab.AddComponent<BoxCollider>();
		KPlayer pro = prefab.AddComponent<KPlayer>();
		pro.playerName = "p";
		// These stats drive the hp checks: hp starts at 100, drains 1 per second, and a hit costs
		// hpHitLossRatio · 100 = 30.
		pro.playerPro = new KCharacterPropertyItem { hp = 100, hpLossPerSecond = 1, hpHitLossRatio = 0.3f, bounsTime = 1 };
		Resources.Register("KPlayerAssets/Player", prefab);
		Resources.Register("KPlayerAssets/PlayerModel/Roboy2_IN_Lib", new GameObject("model"));
		GameObject p = new GameObject("player");
		p.AddComponent<BoxCollider>();
		p.AddComponent<KPlayerController>().testDir = new GameObject("dir");
		GameObject model = new GameObject("model");
		model.AddComponent<Animator>();
		model.AddComponent<KPlayerModel>().transform.parent = p.transform;
		p.AddComponent<KPlayer>().playerName = "p";
		GameObject f = new GameObject("func");
		f.AddComponent<KFuncBonusStar>();
		f.AddComponent<KFuncBonusTime>();
		f.AddComponent<KFuncMagnet>();
		f.AddComponent<KFuncManager>();
		new GameObject("mode").AddComponent<KGameModeManager>().gameObject.AddComponent<KPlayerManager>();
		EngineLoop.RunFrames(1);
		KGameModeManager.Instance.StartMode(KGameModeManager.GameMode.Relay);
		// StartMode is expected to leave a relay mode in KIGameMode.Instance; the cast fails if
		// another mode is there.
		return (KGameModeRelay)KIGameMode.Instance;
	}

	static KItemCollectable Item(KItemCollectable.ItemType type, Vector3 at)
	{
		KItemCollectable item = new GameObject("item").AddComponent<KItemCollectable>();
		item.itemType = type;
		item.transform.position = at;
		return item;
	}

	[Fact]
	public void RelayRunMovesPlayerAndAddsDistance()
	{
		EngineLoop.Reset();
		KGameModeRelay mode = StartRelay();
		Vector3 start = KPlayer.Instance.transform.position;
		EngineLoop.RunFrames(50);
		Assert.NotEqual(start, KPlayer.Instance.transform.position);
		Assert.True(mode.moveDistence > 1.5f);
		Assert.Equal(mode.moveDistence, KGameUI.Instance.kScoreController.kScore.distance);
		Assert.True(KPlayer.Instance.hpCur < 100);
	}

	[Fact]
	public void HpAtZeroEndsInGameOverAfterDieEventAndReviveResumes()
	{
		EngineLoop.Reset();
		KGameModeRelay mode = StartRelay();
		string seen = "";
		// The handler appends "die;" only for a die event seen before isGameOver is set and "?"
		// for anything else, so the exact string "die;" proves that one event, the die event,
		// fired ahead of game over.
		Action<object> onEvent = e => seen += e is KEvent.OnPlayerDiePro && !mode.isGameOver ? "die;" : "?";
		KEventManager.EventFired += onEvent;
		try {
			// With 0.05 left, the steady drain is expected to reach zero within the five frames.
			KPlayer.Instance.hpCur = 0.05f;
			EngineLoop.RunFrames(5);
		} finally {
			KEventManager.EventFired -= onEvent;
		}
		Assert.Equal("die;", seen);
		Assert.True(mode.isGameOver);
		float dis = mode.moveDistence;
		EngineLoop.RunFrames(5);
		Assert.Equal(dis, mode.moveDistence);

		mode.ReviveByUI();
		EngineLoop.RunFrames(5);
		Assert.False(mode.isGameOver);
		Assert.True(mode.moveDistence > dis);
		// Reviving refills hp to near the full 100 and the run resumes adding distance.
		Assert.True(KPlayer.Instance.hpCur > 99);
	}

	[Fact]
	public void SpeedUpDoublesSpeedForItsDurationThenEnds()
	{
		EngineLoop.Reset();
		KGameModeRelay mode = StartRelay();
		KPlayerController controller = KPlayer.Instance.kPlayerController;
		EngineLoop.RunFrames(1);
		float speed = controller.speed, dis = mode.moveDistence;
		EngineLoop.RunFrames(10);
		// normal is the distance of ten ordinary frames; after SpeedUp the same ten frames must
		// cover twice that, with the controller speed doubled.
		float normal = mode.moveDistence - dis;
		mode.SpeedUp(0.5f);
		EngineLoop.RunFrames(1);
		dis = mode.moveDistence;
		EngineLoop.RunFrames(10);
		Assert.True(KPlayer.Instance.isSpeedUp);
		Assert.Equal(speed * 2, controller.speed, 3);
		Assert.Equal(normal * 2, mode.moveDistence - dis, 3);
		// The 20 further frames are expected to outlast the 0.5 duration, so speed returns to its
		// earlier value.
		EngineLoop.RunFrames(20);
		Assert.False(KPlayer.Instance.isSpeedUp);
		Assert.Equal(speed, controller.speed, 3);
	}

	[Fact]
	public void NineBonusTimeLettersRaiseBonusTimeOnceAndEightDoNot()
	{
		EngineLoop.Reset();
		KGameModeRelay mode = StartRelay();
		int raised = 0;
		Action onBonus = () => raised++;
		KFuncBonusTime.BonusTimeEvent += onBonus;
		try {
			foreach (KFuncBonusTime.BonusCharacter c in Enum.GetValues(typeof(KFuncBonusTime.BonusCharacter))) {
				// BonusTimeEvent must not fire before the last letter: raised is checked before
				// every letter and reaches 1 only after all of them.
				Assert.Equal(0, raised);
				KItemCollectable letter = Item(KItemCollectable.ItemType.Letter, Vector3.zero);
				letter.character = c;
				mode.CollectPlayer(letter);
			}
		} finally {
			KFuncBonusTime.BonusTimeEvent -= onBonus;
		}
		Assert.Equal(1, raised);
		// pauseHP is expected to hold at 45 frames and to have ended by 55, bracketing the end of
		// the bonus time.
		EngineLoop.RunFrames(45);
		Assert.True(mode.pauseHP);
		EngineLoop.RunFrames(10);
		Assert.False(mode.pauseHP);
	}

	[Fact]
	public void MagnetCollectsInsideItsRadiusAndLeavesOutside()
	{
		EngineLoop.Reset();
		KGameModeRelay mode = StartRelay();
		KFuncMagnet.Instance.attractSpeed = 20;
		KFuncMagnet.Instance.collectRadius = 0.5f;
		Vector3 at = KPlayer.Instance.transform.position;
		// With collectRadius 0.5 the near star, 2 above, is pulled in and collected, adding its
		// value 5 to the score, while the one 30 above stays.
		KItemCollectable near = Item(KItemCollectable.ItemType.Star, at + new Vector3(0, 2, 0));
		KItemCollectable far = Item(KItemCollectable.ItemType.Star, at + new Vector3(0, 30, 0));
		near.value = 5;
		mode.Magnet(1, 3);
		EngineLoop.RunFrames(20);
		Assert.True(near == null);
		Assert.False(far == null);
		Assert.Equal(5, KGameUI.Instance.kScoreController.kScore.score);
		EngineLoop.RunFrames(40);
		Assert.False(KPlayer.Instance.isMagnet);
	}

	[Fact]
	public void PauseStopsDistanceAndHpUntilPlay()
	{
		EngineLoop.Reset();
		KGameModeRelay mode = StartRelay();
		KFuncMagnet.Instance.attractSpeed = 20;
		KFuncBonusStar bonus = KFuncBonusStar.Instance;
		// Both detection objects point at a fresh object; with comboValue_Star 2 the 5-point star
		// is expected to score 10.
		bonus.detectingObject = bonus.detectTransformObject = new GameObject("detect");
		bonus.comboDuration_Star = 1;
		bonus.comboValue_Star = 2;
		EngineLoop.RunFrames(5);
		mode.Magnet(1, 3);
		bonus.startStarBonus();
		// PauseGame comes after the magnet and star bonus start, so the 100 paused frames must
		// freeze distance and hp and leave the star uncollected.
		mode.PauseGame();
		KItemCollectable star = Item(KItemCollectable.ItemType.Star, Ahead(0) + new Vector3(0, 2.5f, 0));
		star.value = 5;
		float dis = mode.moveDistence, hp = KPlayer.Instance.hpCur;
		EngineLoop.RunFrames(100);
		Assert.Equal(dis, mode.moveDistence);
		Assert.Equal(hp, KPlayer.Instance.hpCur);
		Assert.False(star == null);
		mode.PlayGame();
		EngineLoop.RunFrames(20);
		Assert.True(star == null);
		Assert.Equal(10, KGameUI.Instance.kScoreController.kScore.score);
		Assert.True(mode.moveDistence > dis);
		Assert.True(KPlayer.Instance.hpCur < hp);
	}

	[Fact]
	public void CheckPointFiresItsEvent()
	{
		EngineLoop.Reset();
		KGameModeRelay mode = StartRelay();
		int fired = 0;
		Action<KIGameMode> onCheck = m => fired++;
		KIGameMode.CheckPointEvent += onCheck;
		try {
			// The check point is expected between frame 490 and 510 and only once, leaving
			// mode.checkPoint at 1.
			EngineLoop.RunFrames(490);
			Assert.Equal(0, fired);
			EngineLoop.RunFrames(20);
		} finally {
			KIGameMode.CheckPointEvent -= onCheck;
		}
		Assert.Equal(1, fired);
		Assert.Equal(1, mode.checkPoint);
	}

	[Fact]
	public void ItemsInTheWayAreCollectedAndObstaclesCostHpOrEndTheRunByKind()
	{
		EngineLoop.Reset();
		KGameModeRelay mode = StartRelay();
		int coins = KPointManager.point.gameCoin;
		Item(KItemCollectable.ItemType.Coin, Ahead(1));
		float hp = KPlayer.Instance.hpCur;
		// The Hit obstacle costs 0.3 of hp 100, i.e. 30, with up to 2 more allowed for the steady
		// drain over 60 frames; it does not end the run.
		Obstacle(KIGameMode.GameOverType.Hit, Ahead(2));
		EngineLoop.RunFrames(60);
		Assert.Equal(coins + 1, KPointManager.point.gameCoin);
		Assert.InRange(hp - KPlayer.Instance.hpCur, 30, 32);
		Assert.False(mode.isGameOver);

		// IgnoreHole lets the runner pass a Hole obstacle; once the effect is removed, the next
		// hole ends the run.
		mode.IgnoreHole(1);
		Obstacle(KIGameMode.GameOverType.Hole, Ahead(0.5f));
		EngineLoop.RunFrames(30);
		Assert.False(mode.isGameOver);
		mode.RemoveSkillEffect(KIGameMode.SkillEffectName.IgnoreHole);
		Obstacle(KIGameMode.GameOverType.Hole, Ahead(0.5f));
		EngineLoop.RunFrames(30);
		Assert.True(mode.isGameOver);
	}

	[Fact]
	public void PassingAGameStateTriggerChangesTheMoveMode()
	{
		EngineLoop.Reset();
		StartRelay();
		new GameObject("music").AddComponent<KBGMPlayManager>().bGMs = new[] { new AudioClip("run"), new AudioClip("slide") };
		// The trigger half a unit ahead is reached within 30 frames and switches the controller's
		// move to the slider.
		KTriggerGameStates trigger = new GameObject("trigger").AddComponent<KTriggerGameStates>();
		trigger.moveType = KPlayerController.MoveType.Slider;
		trigger.transform.position = Ahead(0.5f);
		EngineLoop.RunFrames(30);
		Assert.IsType<KMoveSlider>(KPlayer.Instance.kPlayerController.kIMove);
	}

	static Vector3 Ahead(float x) { return KPlayer.Instance.transform.position + new Vector3(x, 0, 0); }

	static void Obstacle(KIGameMode.GameOverType type, Vector3 at)
	{
		KItemObstacle obstacle = new GameObject("obstacle").AddComponent<KItemObstacle>();
		obstacle.gameOverType = type;
		obstacle.transform.position = at;
	}
}
