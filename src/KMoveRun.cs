/*
 * Runs along the track lanes with gravity from KIMove.Fall, allowing up to two jumps before
 * landing and a timed roll that ends back in the run animation. Input is acted on only while the
 * mode is enabled. Up and down are handled here, and left or right go to the base lane change.
 */
using UnityEngine;

/// <summary>
/// 跑步
/// 说明：
/// 可以跳跃，重力下落，修正落地角度，旋转效果
/// </summary>
public class KMoveRun : KIMove
{	
	/// <summary>
	/// Run mode state; lasyY keeps the last Y between frames.
	/// </summary>
	float _rollTime;
	bool _fastGround;
	float lasyY;
	bool enable;
	bool isAirTimeAble;
	bool isAirTimeStart;
	float airTime;

	/// <summary>
	/// nextRandomTime and lastUpdateTime pace random idle variation while running.
	/// </summary>
	float nextRandomTime;
	float lastUpdateTime;
	bool isFirstOnGround;
	
	public KMoveRun(KPlayerController kPlayerController)
	{
		KPC = kPlayerController;
	}
	
	public override void SetEnable(bool enable)
	{
		this.enable = enable;
		Listen(enable, OnInputEvent);
		_rollTime = 0;
		KPC.isRolling = false;
		if (enable)
			PlayAnimation(KPlayerModel.AnimatorState.RunMode);
	}
	
	public override void SetChangeWayAble(bool value)
	{
		base.SetChangeWayAble(value);
	}
	
	public override void ChangeWayTo(int way)
	{
		// left is worked out before base.ChangeWayTo updates KPC.way, by comparing the requested
		// lane with the current one.
		bool left = way < KPC.way;
		base.ChangeWayTo(way);
		if (KPC.isOnGround && !KPC.isRolling)
			PlayAnimation(left ? KPlayerModel.AnimatorState.Left : KPlayerModel.AnimatorState.Right);
	}
	
	void OnInputEvent(KInputManager2.DirectionInput dir)
	{
		if (enable)
			Ctrl(dir);
	}
	
	/// <summary>
	/// jumpCount is the base counter that Fall resets to 0 on landing, so a third jump has to wait
	/// for the ground.
	/// </summary>
	public override void Ctrl (KInputManager2.DirectionInput dir)
	{	
		// 二段跳
		if (dir == KInputManager2.DirectionInput.Up && jumpCount < 2)
			Jump(KPC.jumpStartSpeed);
		else if (dir == KInputManager2.DirectionInput.Down)
			Roll();
		else
			base.Ctrl(dir);
	}
	
	public void Jump(float jumpStartSpeed)
	{
		KPC.ySpeed = jumpStartSpeed;
		jumpCount++;
		KPC.isOnGround = false;
		_rollTime = 0;
		KPC.isRolling = false;
		PlayAnimation(KPlayerModel.AnimatorState.Jump);
	}
	
	void Roll()
	{
		// 空中翻滚先快速落地
		if (!KPC.isOnGround)
			KPC.ySpeed = Mathf.Min(KPC.ySpeed, -KPC.jumpStartSpeed);
		_rollTime = KPC.rollTime;
		KPC.isRolling = true;
		PlayAnimation(KPlayerModel.AnimatorState.Roll);
	}
	
	public override void Update()
	{
		base.Update();
		if (_rollTime > 0 && (_rollTime -= Time.deltaTime) <= 0)
		{
			KPC.isRolling = false;
			PlayAnimation(KPlayerModel.AnimatorState.RunMode);
		}
	}
	
	public override void FixedUpdate ()
	{		
		// Fall returns true only on the landing step, so the run animation is set once per landing
		// unless a roll is playing.
		if (Fall() && !KPC.isRolling)
			PlayAnimation(KPlayerModel.AnimatorState.RunMode);
	}
}
