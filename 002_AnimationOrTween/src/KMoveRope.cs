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
	}
	
public override void SetEnable(bool enable){
}
	
	public void ChangeWayEvent(KTriggerChangeWay kTriggerChangeWay){
	}
	
public void Ctrl2(CtrlType ctrlType){
}
public override void SetChangeWayAble(bool value){
}
public override void ChangeWayTo(int way){
}
	
	void OnInputEvent(KInputManager2.DirectionInput dir){
	}
	
	public void Jump(float jumpStartSpeed){
	}
	
	void Roll(){
	}
	
public override void Update(){
}
	
public override void FixedUpdate(){
}
}
