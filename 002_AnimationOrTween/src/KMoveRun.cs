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

	}
	
	public override void SetEnable(bool enable)
	{
		
	}
	
	public override void SetChangeWayAble(bool value)
	{
		
	}
	
	public override void ChangeWayTo(int way)
	{
		
	}
	
	void OnInputEvent(KInputManager2.DirectionInput dir)
	{
		
	}
	
	public override void Ctrl (KInputManager2.DirectionInput dir)
	{	
	
	}
	
	public void Jump(float jumpStartSpeed)
	{
			
	}
	
	void Roll()
	{
		
	}
	
	public override void Update()
	{
	}
	
	public override void FixedUpdate ()
	{		

	}
}
