/*
 * Sliding movement mode. On enable it zeroes the lateral speed and plays the slide start
 * animation, or the slide end animation when disabled. Update eases the offset toward the target
 * lane with a lateral speed that builds up. FixedUpdate relies on the shared Fall step and plays
 * Sliding on each landing.
 */
using UnityEngine;

/// <summary>
/// 标准移动
/// </summary>
public class KMoveSlider : KIMove{
	float _wayDistance;
	float _changeWaySpeed;
	float _changeWaySpeedMax;
	
	float lasyY;
	
	public KMoveSlider(KPlayerController kPlayerController){
		KPC = kPlayerController;
	}
	
public override void SetEnable(bool enable){
	base.SetEnable(enable);
	_changeWaySpeed = 0;
	_changeWaySpeedMax = KPC.sliderHorizontalSpeed;
	PlayAnimation(enable ? KPlayerModel.AnimatorState.SliderStart : KPlayerModel.AnimatorState.SliderEnd);
}
public override void Update(){
	// 横向滑行: speeds up by changeWaySpeed to at most sliderHorizontalSpeed
	_wayDistance = realPos - offset;
	// The lateral speed drops back to 0 as soon as the lane is reached, so every lane change
	// starts slow again.
	_changeWaySpeed = _wayDistance == 0 ? 0 : Mathf.Min(_changeWaySpeed + KPC.changeWaySpeed * Time.deltaTime, _changeWaySpeedMax);
	offset = Mathf.MoveTowards(offset, realPos, _changeWaySpeed * Time.deltaTime);
}

public override void FixedUpdate (){
	if (Fall())
		PlayAnimation(KPlayerModel.AnimatorState.Sliding);
}
}
