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
	
	
public virtual void SetEnable(bool enable){
}
	
public virtual void SetChangeWayAble(bool value){
}
public virtual void ChangeWay(bool dir){
}
public virtual void ChangeWayTo(int way){
}
public virtual void Ctrl(KInputManager2.DirectionInput dir){
}
	
public virtual void CalculateWay(){
}

	/// <summary>
	/// Static, so every move mode shares one lateral position and offset.
	/// </summary>
	public static float realPos;
	public static float offset;

public virtual void CalculateRealPos()
{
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
}
public virtual void Update(){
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
	}
	
public override void SetEnable(bool enable){
}

public override void FixedUpdate (){
}
public override void Update(){
}
}
