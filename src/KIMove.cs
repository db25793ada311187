using UnityEngine;

/// <summary>
/// 人物移动接口
/// </summary>
public class KIMove {
	/// <summary>
	/// Controller this move mode acts on.
	/// </summary>
	public KPlayerController KPC;

	/// <summary>
	/// Only one move mode is reachable through Instance at a time.
	/// </summary>
	public static KIMove Instance = null;
	public float ySpeed;
	public int jumpCount = 0;
	
	/// <summary>
	/// 跑道宽度
	/// </summary>
	public const float WAY_WIDTH = 1.5f;
	
	/// <summary>
	/// Makes this mode the current one and (un)hooks its handler on the player's input.
	/// </summary>
	protected KInputManager2 Listen(bool enable, System.Action<KInputManager2.DirectionInput> handler){
		if (enable)
			Instance = this;
		KInputManager2 input = KPC.GetComponent<KInputManager2>();
		// already gone when the player is destroyed
		if (input == null)
			return null;
		input.onDirection -= handler;
		if (enable)
			input.onDirection += handler;
		return input;
	}
	
	/// <summary>
	/// 重力下落，落地修正: gravity, move, then the ground and top checks; true on landing.
	/// </summary>
	protected bool Fall(){
		KPC.ySpeed -= KPC.gravity * Time.deltaTime;
		if (KPC.isOnGround && KPC.ySpeed <= 0)
			KPC.ySpeed = Mathf.Min(KPC.ySpeed, -KPC.fastGroundSpeed);
		if (KPC.maxFallSpeed > 0)
			KPC.ySpeed = Mathf.Max(KPC.ySpeed, -KPC.maxFallSpeed);
		KPC.Move();
		KPC.CheckTop();
		KPC.CheckGround(KPC.kPlayer.isIgnoreHole);
		bool wasOnGround = KPC.isOnGround;
		KPC.isOnGround = KPC.transform.position.y <= KPC.yPoint + 0.001f;
		KPC.CalculateGroundDir();
		if (!KPC.isOnGround)
			return false;
		jumpCount = 0;
		// 上坡: keep rising with the slope so its top carries the player on
		if (wasOnGround && KPC.gradient > 0 && KPC.gradient < KPC.slopeMaxValid)
			KPC.ySpeed = KPC.gradient * KPC.speed * KPC.slopeSpeed;
		return !wasOnGround;
	}
	
	protected void PlayAnimation(KPlayerModel.AnimatorState state){
		KPC.kPlayer.PlayAnimation(state);
	}
	
public virtual void SetEnable(bool enable){
	Listen(enable, Ctrl);
}
	
public virtual void SetChangeWayAble(bool value){
	changeWayAble = value;
}
public virtual void ChangeWay(bool dir){
	if (changeWayAble)
		ChangeWayTo(KPC.way + (dir != exchangeCtrlLR ? 1 : -1));
}
public virtual void ChangeWayTo(int way){
	KPC.way = Mathf.Clamp(way, -1, 1);
	CalculateWay();
}
public virtual void Ctrl(KInputManager2.DirectionInput dir){
	if (dir == KInputManager2.DirectionInput.Left || dir == KInputManager2.DirectionInput.Right)
		ChangeWay(dir == KInputManager2.DirectionInput.Right);
}
	
public virtual void CalculateWay(){
	realPos = KPC.way * WAY_WIDTH;
}

	/// <summary>
	/// Static, so every move mode shares one lateral position and offset.
	/// </summary>
	public static float realPos;
	public static float offset;

public virtual void CalculateRealPos()
{
	offset = Mathf.MoveTowards(offset, realPos, KPC.changeWaySpeed * Time.deltaTime);
}

	/// <summary>
	/// true允许转向
	/// </summary>
public static bool changeWayAble = true;
	/// <summary>
	/// 停止操作
	/// </summary>
public static bool pauseCtrl = false;
	
	/// <summary>
	/// 左右控制交换
	/// </summary>
public static bool exchangeCtrlLR = false;
	
public virtual void FixedUpdate(){
	KPC.Move();
}
public virtual void Update(){
	CalculateRealPos();
}
}

/// <summary>
/// 标准移动
/// </summary>
public class KMoveFly : KIMove{
	/// <summary>
	/// Private vertical speed for flying, separate from the shared ySpeed.
	/// </summary>
	float _ySpeed;
	float _flipX;
	float _flyHeight;
	
	public KMoveFly(KPlayerController kPlayerController){
		KPC = kPlayerController;
	}
	
public override void SetEnable(bool enable){
	base.SetEnable(enable);
	// 飞行高度: as high as a jump goes
	_flyHeight = KPC.startY + KPC.jumpStartSpeed * KPC.jumpStartSpeed / (2 * KPC.gravity);
	KPC.isOnGround = false;
}

public override void FixedUpdate (){
	_ySpeed = (_flyHeight - KPC.transform.position.y) / Time.deltaTime;
	KPC.ySpeed = Mathf.Clamp(_ySpeed, -KPC.jumpStartSpeed, KPC.jumpStartSpeed);
	KPC.Move();
}
public override void Update(){
	base.Update();
}
}
