using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色模型管理器
/// KPlayer控制动画播放
/// 这个控制模型的其他部分
/// </summary>
public class KPlayerModel : MonoBehaviour
{
	/// <summary>
	/// Per-state playback speed, looked up when the animator speed is updated.
	/// </summary>
	private Dictionary<AnimatorState, float> animationSpeeds;
	
	private static int _superManState = 0;
	private static int _sliderState;
	private static int _runState;
	private static int _failState;
	private static int baseState;
	private static int superManState;
	private static int sliderState;
	private static int runState;
	private static int runType;
	private static int jumpType;
	private static int failState;
	private static int showState;
	private static int ropeState;
	private static int skidState;
	private static int skidJumpType;
	
	private static int RUN_MODE;
	private static int IDLE;
	private static int WALK;
	private static int JUMP;
	private static int JUMP_END;
	private static int ROLL;
	private static int FALL;
	private static int LEFT;
	private static int RIGHT;
	private static int HIT_LEFT;
	private static int HIT_RIGHT;
	private static int SAY_HELLO;
	private static int BIGGER;
	private static int RUN_HAS;
	private static int REVIVE;
	
	private static int SLIDER_MODE;
	private static int SLIDING;
	private static int SLIDER_START;
	private static int SLIDER_END;
	
	private static int SUPER_MAN_MODE;
	private static int SUPER_MAN;
	private static int SUPER_MAN_LEFT;
	private static int SUPER_MAN_RIGHT;
	
	private static int FAIL_MODE;
	private static int FAILED1;
	private static int FAILED2;
	private static int FAILED3;
	
	private static int SHOW_MODE;
	private static int STAMD;
	private static int MOVE_LEFT;
	private static int MOVE_RIGHT;
	private static int SHOW1;
	private static int SHOW2;
	private static int SHOW3;
	
	private static int ROPE_MODE;
	private static int ROPE;
	private static int KICK;
	private static int ROPE_LEFT;
	private static int ROPE_RIGHT;
	
	private static int SKID_MODE;
	private static int SKID_RUN;
	private static int SKID_LEFT;
	private static int SKID_RIGHT;
	private static int SKID_JUMP;
	private static int SKID_ROLL;
	
	public string playerName;
	public RuntimeAnimatorController controller;
	public GameObject[] clothesModels;
	public GameObject movingSoundFxPrefab;
	private GameObject movingSoundFx;
	public KFx doubleJumpFxPrefab;
	private int _suitNumber;
	private GameObject _suitGameObj;
	private Animator _animatorObj;
	
	[HideInInspector]
	public Transform bip;
	[HideInInspector]
	public Transform handLeft;
	[HideInInspector]
	public Transform handRight;
	[HideInInspector]
	public Transform rightFoot;
	[HideInInspector]
	public bool isPause;
	
	private float lastAnimatorSpeed;
	private bool isRunSoundFx;
	private AnimatorState animationMode;
	public AnimatorState curAnimationState;
	public AnimatorState targetAnimationState;
	private float animationSpeed;
	private AnimatorStateInfo animatorStateInfo;
	private int random;
	private float timestamp;
	private float time;
	
	public int suitNumber
	{
		set
		{
		}
	}
	
	private void Awake()
	{
	}
	
	public void SetPause(bool pause)
	{
	}
	
	public void runSound(bool value)
	{
	}
	
	public void SetRunType(float type)
	{
	}
	
	public void SetAnimatorStateSpeed(AnimatorState animatorState, float speed, bool rightNow = true)
	{
	}
	
	protected virtual void UpdateAnimatorSpeed(AnimatorState animatorState)
	{
	}
	
	protected virtual void Update()
	{
	}
	
	/// <summary>
	/// 将切换为控制传入参数
	/// </summary>
	public enum AnimatorState
	{
		/// <summary>
		/// None and All are negative so they never clash with real states.
		/// </summary>
		None = -2,
		
		All = -1,
		
		RunMode = 0,
		Walk,
		Jump,
		Roll,
		Left,
		Right,
		/// <summary>
		/// Fall and HitLeft are pinned to 7 and 8; 6 is left unused.
		/// </summary>
		Fall = 7,
		HitLeft = 8,
		HitRight,
		
		/// <summary>
		/// Each block starts on a thousand boundary, so state divided by 1000 gives the mode group.
		/// </summary>
		Bigger = 1013,
		SayHello,
		RunHas,
		Revive,
			
		SliderMode = 2000,
		SliderStart,
		Sliding,
		SliderEnd,
		
		SuperManMode = 3000,
		SuperMan,
		SuperManLeft,
		SuperManRight,
		
		FailMode = 4000,
		Failed1,
		Failed2,
		Failed3,		
		
		ShowMode = 5000,
		Stand,
		MoveLeft,
		MoveRight,
		Show1,
		Show2,
		Show3,
		
		RopeMode = 6000,
		Rope,
		Kick,
		RopeLeft,
		RopeRight,
		
		SkidMode = 7000,
		SkidRun,
		SkidLeft,
		SkidRight,
		SkidJump,
		SkidRoll,
	}	
}
