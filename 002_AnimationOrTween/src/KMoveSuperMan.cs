using UnityEngine;

/// <summary>
/// 标准移动
/// </summary>
public class KMoveSuperMan : KIMove{
	/// <summary>
	/// baseX is the reference X that offset is added to for the lane.
	/// </summary>
	float baseX;
	float offset;
	int way;
	bool activeWay;
	
	public KMoveSuperMan(KPlayerController kPlayerController){
		
	}
	
public override void SetEnable(bool enable)
{
		
}
	
	void OnInputEvent2(float moveDis){
	}
	
public override void FixedUpdate (){
}
public override void Update(){
}
}
