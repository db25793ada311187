using UnityEngine;

/// <summary>
/// 标准移动
/// </summary>
public class KMoveSlider : KIMove{
	/// <summary>
	/// Lane-change speed is capped by _changeWaySpeedMax.
	/// </summary>
	float _flipX;
	float _changeWaySpeed;
	float _changeWaySpeedMax;
	
	float lasyY;
	
	public KMoveSlider(KPlayerController kPlayerController){
		
	}
	
public override void SetEnable(bool enable){
}
public override void Update(){
}

public override void FixedUpdate (){
}
}
