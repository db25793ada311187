using UnityEngine;

/// <summary>
/// 标准移动
/// </summary>
public class KMoveSuperMan : KIMove{
	/// <summary>
	/// baseX is the reference X that dragOffset is added to for the lane.
	/// </summary>
	float baseX;
	float dragOffset;
	int way;
	bool activeWay;
	
	public KMoveSuperMan(KPlayerController kPlayerController){
		KPC = kPlayerController;
	}
	
public override void SetEnable(bool enable)
{
	KInputManager2 input = Listen(enable, Ctrl);
	if (input != null)
		input.onMove -= OnMoveEvent;
	if (input != null && enable)
		input.onMove += OnMoveEvent;
	dragOffset = 0;
	KPC.isOnGround = false;
	if (enable)
		PlayAnimation(KPlayerModel.AnimatorState.SuperMan);
}
	
	/// <summary>
	/// A drag moves the player off the lane by up to half a way (a screen width is three ways).
	/// </summary>
	void OnMoveEvent(float moveDis){
		dragOffset = Mathf.Clamp(dragOffset + moveDis * 3 * WAY_WIDTH, -WAY_WIDTH / 2, WAY_WIDTH / 2);
	}
	
public override void FixedUpdate (){
	KPC.ySpeed = 0;
	KPC.Move();
}
public override void Update(){
	baseX = realPos;
	KIMove.offset = Mathf.MoveTowards(KIMove.offset, baseX + dragOffset, KPC.changeWaySpeed * Time.deltaTime);
}
}
