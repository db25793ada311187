/*
 * Player controller that owns six movement modes, one per MoveType, created in Awake.
 * ChangeMoveMode disables the active mode before enabling the next, and FixedUpdate and Update
 * delegate to the active mode unless the controller is paused. Update also runs the base Y clamp
 * and moves the optional shadow under the player, at ground height plus the prefab's Y offset.
 */
using UnityEngine;

/// <summary>
/// 角色控制器
/// </summary>
[RequireComponent(typeof(KInputManager2))]
public partial class KPlayerController : kMoveController
{
	public GameObject testDir;
	
	[HideInInspector]
	public KPlayer kPlayer;
	
	[HideInInspector]
	public float roatSpeed;
	public float jumpStartSpeed;
	
	/// <summary>
	/// 翻滚所需时间
	/// </summary>
	public float rollTime;
	
	/// <summary>
	/// 下坡最快下落速度
	/// </summary>
	public float maxFallSpeed;
	
	/// <summary>
	/// 下坡最快下落速度
	/// 爬坡速度比平滑速度更大的时候，可以触发快速下落
	/// 平滑移动时，每帧的移动距离小于斜坡的1/2，每一帧与斜坡的交点也会不同；
	/// 在下降小坡时，可以很好的控制在斜坡表面。
	/// 当高度变化超出斜坡表面时，则会自然下降
	/// </summary>
	public float fastGroundSpeed;

	public float changeWaySpeed;
	public float sliderHorizontalSpeed;
	public float jumpAirTime;
	public float upSpeedAddition;
	

	[HideInInspector]
	public bool pauseAll;
	[HideInInspector]
	public bool pauseMove;
	public MoveType moveType = MoveType.None;


	[HideInInspector]
	public BoxCollider boxCollider;	
	/// <summary>
	/// 适用于运行条
	/// </summary>
	public GameObject shadowPrefab;
	private Transform shadow;
	[HideInInspector]
	public bool isRolling = false;
	[HideInInspector]
	public bool isOnGround = false;
	
	[HideInInspector]
	public float bigJumpSpeed;

	[HideInInspector]
	public KIMove kIMove;
	KMoveRun kMoveRun;
	KMoveSlider kMoveSlider;
	KMoveFly kMoveFly;
	KMoveSuperMan kMoveSuperMan;
	KMoveRope kMoveRope;
	KMoveSkid kMoveSkid;


	public static bool upWay = false;

	private float shadowDisY;
	
	/// <summary>
	/// 玩家自己造成的死亡
	/// </summary>
	[HideInInspector]
	public bool dyingByPlayer;
	
	public void Awake()
	{
		kPlayer = GetComponent<KPlayer>();
		boxCollider = GetComponent<BoxCollider>();
		kMoveRun = new KMoveRun(this);
		kMoveSlider = new KMoveSlider(this);
		kMoveFly = new KMoveFly(this);
		kMoveSuperMan = new KMoveSuperMan(this);
		kMoveRope = new KMoveRope(this);
		kMoveSkid = new KMoveSkid(this);
	}	
	
	public void Start(){
		// The terrain layer masks are static, so every controller's ground raycasts use the masks
		// set here.
		maskTerr = 1 << LayerMask.NameToLayer("Terrain");
		maskTerrHidden = 1 << LayerMask.NameToLayer("TerrainHidden");
		if (shadowPrefab == null)
			return;
		shadow = ((GameObject)Instantiate(shadowPrefab)).transform;
		shadowDisY = shadowPrefab.transform.position.y;
	}
	
	public void OnDisable()
	{
		// Unhooks the active mode's input handler while the component is off.
		if (kIMove != null)
			kIMove.SetEnable(false);
	}
	
	public void SpringJump(float startSpeed)
	{
		// The run mode handles its own jump; every other mode just gets the upward speed.
		if (kIMove == kMoveRun)
			kMoveRun.Jump(startSpeed);
		else
			ySpeed = startSpeed;
	}
	
	/// <summary>
	/// 跳到height高所需的起跳速度
	/// </summary>
	public float GetJumpMaxSpeed(float height, float gravity)
	{
		// From v² = 2gh: gravity 2 and height 4 give sqrt(16) = 4.
		return Mathf.Sqrt(2 * gravity * height);
	}
	
	public void BigJump(float height)
	{
		bigJumpSpeed = GetJumpMaxSpeed(height, gravity);
		// Keeps the current upward speed when already climbing a slope steeper than slopeMaxValid
		// faster than the jump would.
		jumpHighMax = gradient > slopeMaxValid && ySpeed > bigJumpSpeed ? 
				  ySpeed : bigJumpSpeed;
		gradient = slopeMaxValid;		  
		ySpeed = jumpHighMax;
	}	
	
	public void SetPause(bool pause){
		pauseMove = pause;
	}
	
	public void Revive()
	{
		ySpeed = 0;
		isRolling = false;
		pauseMove = false;
		ChangeMoveMode(MoveType.Run, true);
	}
	
	public void ChangeMoveMode( MoveType type, bool force = false)
	{
		// force lets Revive and startRun re-enable Run even when it is already the mode.
		if (type == moveType && !force)
			return;
		if (kIMove != null)
			kIMove.SetEnable(false);
		// KPlayer may be added after this controller
		kPlayer = GetComponent<KPlayer>();
		moveType = type;
		switch (type)
		{
		case MoveType.Run: kIMove = kMoveRun; break;
		case MoveType.Slider: kIMove = kMoveSlider; break;
		case MoveType.Fly: kIMove = kMoveFly; break;
		case MoveType.SuperMan: kIMove = kMoveSuperMan; break;
		case MoveType.Rope: kIMove = kMoveRope; break;
		case MoveType.Skid: kIMove = kMoveSkid; break;
		default: kIMove = null; break;
		}
		if (kIMove != null)
			kIMove.SetEnable(true);
	}
	
	public override void NextTrack()
	{
		base.NextTrack();
		// After the base resets the track points, the active mode recomputes its lane position.
		if (kIMove != null)
			kIMove.CalculateWay();
	}
	
public override void FixedUpdate(){
	if (!pauseAll && !pauseMove && kIMove != null)
		kIMove.FixedUpdate();
}
public override void Update(){
	if (pauseAll || pauseMove || kIMove == null)
		return;
	base.Update();
	kIMove.Update();
	if (shadow != null)
		shadow.position = new Vector3(transform.position.x, yPoint + shadowDisY, transform.position.z);
}
	
	
	public enum MoveType
	{
		None,
		Run,
		Slider,
		Fly,
		SuperMan,
		Rope,
		Skid,
	}
	
	/// <summary>
	/// Copies tuning and track state to another controller; HP and the model are not included.
	/// </summary>
	public void cloneTo(KPlayerController playerController){
		playerController.testDir = testDir;
		
		playerController.roatSpeed = roatSpeed;
		playerController.jumpStartSpeed = jumpStartSpeed;
		playerController.rollTime = rollTime;
		playerController.maxFallSpeed = maxFallSpeed;
		playerController.fastGroundSpeed = fastGroundSpeed;
		playerController.changeWaySpeed = changeWaySpeed;
		playerController.sliderHorizontalSpeed = sliderHorizontalSpeed;
		playerController.jumpAirTime = jumpAirTime;
		playerController.upSpeedAddition = upSpeedAddition;
		
		playerController.gravity = gravity;
		playerController.speed = speed;
		playerController.speedMax = speedMax;
		playerController.ySpeed = ySpeed;
		playerController.kTrackCur = kTrackCur;
		playerController.curTrackIndex = curTrackIndex;
		playerController.way = way;
		playerController.startY = startY;
	}
}
