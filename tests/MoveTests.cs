/*
 * Drives the player's movement with simulated key presses and engine frames, checking jumps and
 * landing, lane changes, rolls, move-mode swaps and track following. Player builds a started
 * controller, and Press holds a key through Input.PressKey and then steps frames. Each test begins
 * with EngineLoop.Reset so nothing carries over from earlier tests.
 */
using System;
using UnityEngine;
using Xunit;

public class MoveTests
{
	// The player as the program builds it, started the way KPlayer.startRun starts it.
	static KPlayerController Player(KTrack track = null)
	{
		// KIMove's fields are static and outlive one test, so they are reset before the controller
		// reads them.
		KIMove.offset = KIMove.realPos = 0;
		KIMove.exchangeCtrlLR = KIMove.pauseCtrl = false;
		KIMove.changeWayAble = true;
		GameObject p = new GameObject("player");
		p.AddComponent<BoxCollider>();
		KPlayerController pc = p.AddComponent<KPlayerController>();
		new GameObject("model").AddComponent<KPlayerModel>().transform.parent = p.transform;
		p.AddComponent<KPlayer>();
		pc.gravity = 10;
		pc.jumpStartSpeed = 4;
		pc.speed = pc.speedMax = 5;
		pc.changeWaySpeed = 50;
		pc.rollTime = 0.2f;
		pc.sliderHorizontalSpeed = 1;
		pc.kTrackCur = track;
		pc.ChangeMoveMode(KPlayerController.MoveType.Run, true);
		pc.pauseAll = false;
		pc.NextTrack();
		pc.StartWay();
		EngineLoop.RunFrames(1);
		return pc;
	}

	static void Press(KeyCode key, int frames)
	{
		Input.PressKey(key);
		EngineLoop.RunFrames(frames);
	}

	[Fact]
	public void RunJumpsOnUpDoubleJumpsOnceAndLandsUnderGravity()
	{
		EngineLoop.Reset();
		KPlayerController pc = Player();
		Assert.True(pc.isOnGround);
		Press(KeyCode.W, 5);
		Assert.True(pc.transform.position.y > 0.2f);
		Assert.False(pc.isOnGround);
		Press(KeyCode.W, 1);
		Assert.Equal(2, pc.kIMove.jumpCount);
		float ySpeed = pc.ySpeed;
		// With two jumps used, a third press must not relaunch: ySpeed only keeps dropping under
		// gravity.
		Press(KeyCode.UpArrow, 1);
		Assert.True(pc.ySpeed < ySpeed);
		EngineLoop.RunFrames(80);
		Assert.Equal(0, pc.transform.position.y);
		Assert.True(pc.isOnGround);
		Assert.Equal(0, pc.kIMove.jumpCount);
		Assert.True(pc.transform.position.x > 8);
	}

	[Fact]
	public void RelayRunnerLandsOnTerrainFallsPastItsEndAndDoesNotClimbAWall()
	{
		EngineLoop.Reset();
		GameObject ground = new GameObject("ground");
		ground.layer = LayerMask.NameToLayer("Terrain");
		// The box spans x 0.5 to 2.5 with its top at y 0.5, so the runner lands at 0.5 and drops
		// to 0 after x 2.5.
		ground.transform.position = new Vector3(1.5f, 0, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(2, 1, 10);
		RunTests.StartRelay();
		KPlayerController pc = KPlayer.Instance.kPlayerController;
		pc.gravity = 10;
		pc.jumpStartSpeed = 4;
		Press(KeyCode.W, 40);
		Assert.Equal(0.5f, pc.transform.position.y, 3);
		Assert.True(pc.isOnGround);
		EngineLoop.RunFrames(60);
		Assert.Equal(0, pc.transform.position.y);
		Assert.True(pc.transform.position.x > 2.5f);
		// The copy, 4 high and half a unit ahead, is a wall the runner must not be lifted onto.
		GameObject wall = GameObject.Instantiate(ground);
		wall.transform.position = pc.transform.position + new Vector3(0.5f, 0, 0);
		wall.GetComponent<BoxCollider>().size = new Vector3(0.5f, 4, 10);
		EngineLoop.RunFrames(20);
		Assert.Equal(0, pc.transform.position.y);
	}

	[Fact]
	public void LeftRightChangeWayAndExchangeCtrlLRSwapsThem()
	{
		EngineLoop.Reset();
		KPlayerController pc = Player();
		// Right leads to way 1 at z = -WAY_WIDTH; a second right press leaves the way at 1.
		Press(KeyCode.D, 3);
		Assert.Equal(1, pc.way);
		Assert.Equal(-KIMove.WAY_WIDTH, pc.transform.position.z, 3);
		Press(KeyCode.D, 1);
		Assert.Equal(1, pc.way);
		// exchangeCtrlLR makes D act as left and A as right; with changeWayAble off, way presses
		// are ignored.
		KIMove.exchangeCtrlLR = true;
		Press(KeyCode.D, 3);
		Assert.Equal(0, pc.way);
		Assert.Equal(0, pc.transform.position.z, 3);
		Press(KeyCode.A, 3);
		Assert.Equal(1, pc.way);
		KIMove.changeWayAble = false;
		Press(KeyCode.D, 3);
		Assert.Equal(1, pc.way);
	}

	[Fact]
	public void RollEndsAfterRollTime()
	{
		EngineLoop.Reset();
		KPlayerController pc = Player();
		Press(KeyCode.S, 5);
		Assert.True(pc.isRolling);
		EngineLoop.RunFrames(7);
		Assert.False(pc.isRolling);
	}

	[Fact]
	public void ChangeMoveModeSwapsTheMoveAndTheSliderSlides()
	{
		EngineLoop.Reset();
		KPlayerController pc = Player();
		KIMove run = pc.kIMove;
		pc.ChangeMoveMode(KPlayerController.MoveType.Slider);
		Assert.IsType<KMoveSlider>(pc.kIMove);
		Assert.Same(pc.kIMove, KIMove.Instance);
		// In slider mode D shifts KIMove.offset, expected at 0.2 after ten frames, and W starts no
		// jump.
		Press(KeyCode.D, 10);
		Assert.Equal(1, pc.way);
		Assert.Equal(0.2f, KIMove.offset, 3);
		Press(KeyCode.W, 2);
		Assert.Equal(0, run.jumpCount);
		Assert.True(pc.isOnGround);
		// Switching back must return the very same run move object, not a new one.
		pc.ChangeMoveMode(KPlayerController.MoveType.Run);
		Assert.Same(run, pc.kIMove);
	}

	[Fact]
	public void BigJumpLaunchesAtJumpMaxSpeedToTheHeight()
	{
		EngineLoop.Reset();
		KPlayerController pc = Player();
		// BigJump(2) launches at sqrt(2 · 10 · 2) = sqrt(40) ≈ 6.32, which under gravity 10 peaks
		// at 40 / 20 = 2.
		pc.BigJump(2);
		Assert.Equal(Math.Sqrt(40), pc.ySpeed, 3);
		float top = 0;
		for (int i = 0; i < 80; i++)
		{
			EngineLoop.RunFrames(1);
			top = Mathf.Max(top, pc.transform.position.y);
		}
		Assert.Equal(2, top, 0.1f);
		Assert.True(pc.isOnGround);
	}

	/// <summary>
	/// Builds a track on the piece: a child with the parameters component T, one child per control
	/// point in order, and the KTrack added last.
	/// </summary>
	static KTrack Track<T>(KPieceParams piece, params Vector3[] points) where T : KTrackParams
	{
		GameObject g = new GameObject("track");
		g.transform.parent = piece.transform;
		g.AddComponent<T>();
		foreach (Vector3 p in points)
		{
			GameObject c = new GameObject("p");
			c.transform.parent = g.transform;
			c.transform.position = p;
		}
		return g.AddComponent<KTrack>();
	}

	[Fact]
	public void FollowsBezierTrackThenPassesToTheNextTrackAtItsEnd()
	{
		EngineLoop.Reset();
		KPieceParams piece1 = new GameObject("piece1").AddComponent<KPieceParams>();
		KPieceParams piece2 = new GameObject("piece2").AddComponent<KPieceParams>();
		KTrack bezier = Track<KTrackParamsBezier>(piece1, Vector3.zero, new Vector3(2, 0, 2), new Vector3(4, 0, 0));
		bezier.GetComponent<KTrackParamsBezier>().subdivision = 8;
		KTrack line = Track<KTrackParamsLinear>(piece2, new Vector3(4, 0, 0), new Vector3(10, 0, 0));
		piece1.nextParamsArray = new[] { new KPieceParams.NextParams { pieceParamsArray = new[] { piece2 } } };
		// Subdivision 8 gives 9 points; point 4 is t = 0.5, 0.25·(0,0,0) + 0.5·(2,0,2) +
		// 0.25·(4,0,0) = (2,0,1), the top of the curve.
		Assert.Equal(9, bezier.points.Length);
		Assert.Equal(new Vector3(2, 0, 1), bezier.points[4]);
		KPlayerController pc = Player(bezier);
		Vector3 top = Vector3.zero;
		for (int i = 0; i < 100 && pc.kTrackCur == bezier; i++)
		{
			Assert.True(pc.transform.position.x < 4.2f);
			if (pc.transform.position.z > top.z)
				top = pc.transform.position;
			EngineLoop.RunFrames(1);
		}
		Assert.Equal(1, top.z, 0.02);
		Assert.Equal(2, top.x, 0.1);
		Assert.Same(line, pc.kTrackCur);
		Assert.Equal(0, pc.transform.position.z, 3);
		// No piece follows the line ending at x 10, so kTrackCur becomes null and the runner goes
		// on straight at z 0.
		EngineLoop.RunFrames(80);
		Assert.Null(pc.kTrackCur);
		Assert.True(pc.transform.position.x > 11.5f);
		Assert.Equal(0, pc.transform.position.z, 3);
	}
}
