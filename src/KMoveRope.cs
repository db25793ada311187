/*
 * Moves the player along a rope held at a fixed height. Lane changes are open only after
 * ChangeWayEvent passes in a trigger, and each change closes them again. An up input makes a
 * single hop off the rope, and a down input plays a timed kick. Each fixed step sets the
 * controller's vertical speed so that Move brings the player to the rope height plus any hop
 * offset.
 */
using UnityEngine;

/// <summary>
/// Rope swinging move mode with its own jump count and control state.
/// </summary>
public class KMoveRope : KIMove{
	public enum CtrlType{
		None,
		Left,
		Right,
		Down,
		Up,
		Auto,
	}
	
	private float offsetY;
	private float _ySpeed;
	float _rollTime;
	bool _fastGround;
	float lasyY;
	bool enable;
	/// <summary>
	/// Hides the base jumpCount, so code holding a KIMove reference reads a different counter.
	/// </summary>
	int jumpCount;
	bool isAirTimeAble;
	bool isAirTimeStart;
	float airTime;
	bool isCtrlAble;
	/// <summary>
	/// Current rope input; Auto is a value beside the four directions.
	/// </summary>
	CtrlType ctrlType;
	KTriggerChangeWay kTriggerChangeWay;
	
	public KMoveRope(KPlayerController kPlayerController){
		KPC = kPlayerController;
	}
	
/// <summary>
/// lasyY records the current height as the rope line, and every later step steers back to it.
/// </summary>
public override void SetEnable(bool enable){
	this.enable = enable;
	Listen(enable, OnInputEvent);
	// 绳上只能在转向触发处转向
	SetChangeWayAble(!enable);
	isCtrlAble = enable;
	kTriggerChangeWay = null;
	lasyY = KPC.transform.position.y;
	offsetY = _ySpeed = _rollTime = 0;
	jumpCount = 0;
	if (enable)
		PlayAnimation(KPlayerModel.AnimatorState.Rope);
}
	
	public void ChangeWayEvent(KTriggerChangeWay kTriggerChangeWay){
		this.kTriggerChangeWay = kTriggerChangeWay;
		SetChangeWayAble(true);
	}
	
public void CtrlByType(CtrlType ctrlType){
	this.ctrlType = ctrlType;
	if (ctrlType == CtrlType.Up)
		Jump(KPC.jumpStartSpeed);
	else if (ctrlType == CtrlType.Down)
		Roll();
	else if (ctrlType == CtrlType.Left || ctrlType == CtrlType.Right)
		ChangeWay(ctrlType == CtrlType.Right);
}
public override void SetChangeWayAble(bool value){
	base.SetChangeWayAble(value);
}
/// <summary>
/// One lane change uses up the permission: the trigger is dropped and changing lanes stays closed
/// until the next ChangeWayEvent.
/// </summary>
public override void ChangeWayTo(int way){
	bool left = way < KPC.way;
	base.ChangeWayTo(way);
	kTriggerChangeWay = null;
	SetChangeWayAble(false);
	PlayAnimation(left ? KPlayerModel.AnimatorState.RopeLeft : KPlayerModel.AnimatorState.RopeRight);
}
	
	void OnInputEvent(KInputManager2.DirectionInput dir){
		if (enable && isCtrlAble)
			CtrlByType(dir == KInputManager2.DirectionInput.Up ? CtrlType.Up : dir == KInputManager2.DirectionInput.Down ? CtrlType.Down : dir == KInputManager2.DirectionInput.Left ? CtrlType.Left : CtrlType.Right);
	}
	
	/// <summary>
	/// Only one hop at a time; jumpCount goes back to 0 only when FixedUpdate brings the offset
	/// back down to the rope.
	/// </summary>
	public void Jump(float jumpStartSpeed){
		if (jumpCount > 0)
			return;
		_ySpeed = jumpStartSpeed;
		jumpCount++;
		PlayAnimation(KPlayerModel.AnimatorState.Jump);
	}
	
	void Roll(){
		_rollTime = KPC.rollTime;
		KPC.isRolling = true;
		PlayAnimation(KPlayerModel.AnimatorState.Kick);
	}
	
public override void Update(){
	base.Update();
	if (_rollTime > 0 && (_rollTime -= Time.deltaTime) <= 0)
	{
		KPC.isRolling = false;
		PlayAnimation(KPlayerModel.AnimatorState.Rope);
	}
}
	
public override void FixedUpdate(){
	// 跳离绳子后在重力下回到绳上
	if (jumpCount > 0)
	{
		_ySpeed -= KPC.gravity * Time.deltaTime;
		offsetY += _ySpeed * Time.deltaTime;
		if (offsetY <= 0)
		{
			offsetY = _ySpeed = 0;
			jumpCount = 0;
			PlayAnimation(KPlayerModel.AnimatorState.Rope);
		}
	}
	// Move adds ySpeed times deltaTime to y, so this speed reaches the target in one step: a
	// target of 3.0 with y at 2.9 and deltaTime 0.02 gives 5.
	KPC.ySpeed = (lasyY + offsetY - KPC.transform.position.y) / Time.deltaTime;
	KPC.Move();
}
}
