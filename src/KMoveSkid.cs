/*
 * Moves like run mode, with gravity through KIMove.Fall, up to two jumps before landing and a
 * timed roll, but plays the skid animation set for each action.
 */
using UnityEngine;

/// <summary>
/// 跑步
/// 说明：
/// 可以跳跃，重力下落，修正落地角度，旋转效果
/// </summary>
public class KMoveSkid : KIMove{
	/// <summary>
	/// Skid mode keeps the same field set as run mode but is a separate class.
	/// </summary>
	float _rollTime;
	bool _fastGround;
	float lasyY;
	bool enable;
	bool isAirTimeAble;
	bool isAirTimeStart;
	float airTime;

	float nextRandomTime;
	float lastUpdateTime;
	bool isFirstOnGround;
	
	public KMoveSkid(KPlayerController kPlayerController){
		KPC = kPlayerController;
	}
	
public override void SetEnable(bool enable){
	this.enable = enable;
	Listen(enable, OnInputEvent);
	_rollTime = 0;
	KPC.isRolling = false;
	if (enable)
		PlayAnimation(KPlayerModel.AnimatorState.SkidRun);
}
	
public override void SetChangeWayAble(bool value){
	base.SetChangeWayAble(value);
}
public override void ChangeWayTo(int way){
	bool left = way < KPC.way;
	base.ChangeWayTo(way);
	if (KPC.isOnGround && !KPC.isRolling)
		PlayAnimation(left ? KPlayerModel.AnimatorState.SkidLeft : KPlayerModel.AnimatorState.SkidRight);
}
	
	void OnInputEvent(KInputManager2.DirectionInput dir){
		if (enable)
			Ctrl(dir);
	}
	
public override void Ctrl(KInputManager2.DirectionInput dir)
{	
	if (dir == KInputManager2.DirectionInput.Up && jumpCount < 2)
		Jump(KPC.jumpStartSpeed);
	else if (dir == KInputManager2.DirectionInput.Down)
		Roll();
	else
		base.Ctrl(dir);
}
	
	/// <summary>
	/// A jump cancels any roll in progress and clears isOnGround, so the next Fall counts the
	/// touchdown as a landing.
	/// </summary>
	public void Jump(float jumpStartSpeed)
	{
		KPC.ySpeed = jumpStartSpeed;
		jumpCount++;
		KPC.isOnGround = false;
		_rollTime = 0;
		KPC.isRolling = false;
		PlayAnimation(KPlayerModel.AnimatorState.SkidJump);
	}
	
	void Roll()
	{
		// A roll started in the air first drives the player down at no less than the jump speed.
		if (!KPC.isOnGround)
			KPC.ySpeed = Mathf.Min(KPC.ySpeed, -KPC.jumpStartSpeed);
		_rollTime = KPC.rollTime;
		KPC.isRolling = true;
		PlayAnimation(KPlayerModel.AnimatorState.SkidRoll);
	}
	
public override void Update(){
	base.Update();
	// The roll timer counts down only while it is positive; the step that takes it to zero or
	// below ends the roll and returns to SkidRun.
	if (_rollTime > 0 && (_rollTime -= Time.deltaTime) <= 0)
	{
		KPC.isRolling = false;
		PlayAnimation(KPlayerModel.AnimatorState.SkidRun);
	}
}
	
public override void FixedUpdate (){
	if (Fall() && !KPC.isRolling)
		PlayAnimation(KPlayerModel.AnimatorState.SkidRun);
}
}
