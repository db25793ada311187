/*
 * Drives a character's Animator. PlayAnimation writes a state number and a dirty flag to animator
 * parameters, a per-state speed table sets playback speed, and SetPause freezes the animator at
 * speed 0 while keeping the speed to restore. The model also swaps suits and finds bones in them,
 * and runs a moving sound. In Update, once the animator returns to its base state after a mode's
 * state has played, it falls back to Walk. States are grouped by thousands, one group per mode.
 */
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
	
	/// <summary>
	/// Hashes of state paths and parameter names, shared by every model and filled in Awake.
	/// </summary>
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
	
	/// <summary>
	/// Hashes of the state names, filled in Awake with the others.
	/// </summary>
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
	[HideInInspector]
	public Animation animation;
	public Material material;
	[HideInInspector]
	public Color outlineColor;
	
	public string ANIMATION_PRE
	{
		get { return playerName + "_"; }
	}
	
	public Vector3 center
	{
		// Uses the bip bone when the suit has one, else the model's own position.
		get { return (bip != null ? bip : transform).position; }
	}
	
	/// <summary>
	/// Speed restored when a pause ends; while paused, speed changes are stored here instead of on
	/// the animator.
	/// </summary>
	private float lastAnimatorSpeed;
	/// <summary>
	/// Last value given to runSound, reapplied when pausing or resuming.
	/// </summary>
	private bool isRunSoundFx;
	/// <summary>
	/// Mode group last seen playing; None until the animator reaches a mode state.
	/// </summary>
	private AnimatorState animationMode;
	public AnimatorState curAnimationState;
	public AnimatorState targetAnimationState;
	private float animationSpeed;
	private AnimatorStateInfo animatorStateInfo;
	private int random;
	private float timestamp;
	private float time;
	
	/// <summary>
	/// Setting the suit destroys the old one at once, because Destroy would leave it in the
	/// hierarchy until the frame ends and FindParts would pick up its animator and bones. The
	/// current state is then forced so the new animator starts in it. The value must be a valid
	/// index into clothesModels.
	/// </summary>
	public int suitNumber
	{
		set
		{
			_suitNumber = value;
			if (_suitGameObj != null)
				DestroyImmediate(_suitGameObj);
			_suitGameObj = Instantiate(clothesModels[value]) as GameObject;
			_suitGameObj.transform.parent = transform;
			_suitGameObj.transform.localPosition = Vector3.zero;
			FindParts();
			PlayAnimation(curAnimationState, true);
		}
	}
	
	private void Awake()
	{
		// StringToHash gives the same number for the same string, so each model's Awake writes
		// identical values into these shared fields.
		baseState = Animator.StringToHash("Base Layer.Base");
		runState = Animator.StringToHash("Base Layer.Run_Mode.Run");
		sliderState = Animator.StringToHash("Base Layer.Slider_Mode.Slider");
		superManState = Animator.StringToHash("Base Layer.SuperMan_Mode.SuperMan");
		failState = Animator.StringToHash("Base Layer.Fail_Mode.Fail");
		showState = Animator.StringToHash("Show_Layer.Show_Mode.Show");
		ropeState = Animator.StringToHash("Base Layer.Rope_Mode.Rope");
		skidState = Animator.StringToHash("Base Layer.Skid_Mode.Skid");
		runType = Animator.StringToHash("RunType");
		jumpType = Animator.StringToHash("JumpType");
		skidJumpType = Animator.StringToHash("SkidJumpType");
		RUN_MODE = Animator.StringToHash("RunMode");
		IDLE = Animator.StringToHash("Idle");
		WALK = Animator.StringToHash("Walk");
		JUMP = Animator.StringToHash("Jump");
		JUMP_END = Animator.StringToHash("JumpEnd");
		ROLL = Animator.StringToHash("Roll");
		FALL = Animator.StringToHash("Fall");
		LEFT = Animator.StringToHash("Left");
		RIGHT = Animator.StringToHash("Right");
		HIT_LEFT = Animator.StringToHash("HitLeft");
		HIT_RIGHT = Animator.StringToHash("HitRight");
		SAY_HELLO = Animator.StringToHash("SayHello");
		BIGGER = Animator.StringToHash("Bigger");
		RUN_HAS = Animator.StringToHash("RunHas");
		REVIVE = Animator.StringToHash("Revive");
		SLIDER_MODE = Animator.StringToHash("SliderMode");
		SLIDING = Animator.StringToHash("Sliding");
		SLIDER_START = Animator.StringToHash("SliderStart");
		SLIDER_END = Animator.StringToHash("SliderEnd");
		SUPER_MAN_MODE = Animator.StringToHash("SuperManMode");
		SUPER_MAN = Animator.StringToHash("SuperMan");
		SUPER_MAN_LEFT = Animator.StringToHash("SuperManLeft");
		SUPER_MAN_RIGHT = Animator.StringToHash("SuperManRight");
		FAIL_MODE = Animator.StringToHash("FailMode");
		FAILED1 = Animator.StringToHash("Failed1");
		FAILED2 = Animator.StringToHash("Failed2");
		FAILED3 = Animator.StringToHash("Failed3");
		SHOW_MODE = Animator.StringToHash("ShowMode");
		STAMD = Animator.StringToHash("Stand");
		MOVE_LEFT = Animator.StringToHash("MoveLeft");
		MOVE_RIGHT = Animator.StringToHash("MoveRight");
		SHOW1 = Animator.StringToHash("Show1");
		SHOW2 = Animator.StringToHash("Show2");
		SHOW3 = Animator.StringToHash("Show3");
		ROPE_MODE = Animator.StringToHash("RopeMode");
		ROPE = Animator.StringToHash("Rope");
		KICK = Animator.StringToHash("Kick");
		ROPE_LEFT = Animator.StringToHash("RopeLeft");
		ROPE_RIGHT = Animator.StringToHash("RopeRight");
		SKID_MODE = Animator.StringToHash("SkidMode");
		SKID_RUN = Animator.StringToHash("SkidRun");
		SKID_LEFT = Animator.StringToHash("SkidLeft");
		SKID_RIGHT = Animator.StringToHash("SkidRight");
		SKID_JUMP = Animator.StringToHash("SkidJump");
		SKID_ROLL = Animator.StringToHash("SkidRoll");
		animationSpeeds = new Dictionary<AnimatorState, float>();
		// None is below every real state, so the first PlayAnimation of any state goes through.
		curAnimationState = targetAnimationState = animationMode = AnimatorState.None;
		FindParts();
	}
	
	/// <summary>
	/// Finds the animator and bones of the suit worn.
	/// </summary>
	void FindParts()
	{
		// The first Animator found under the model is used, and the shared controller, when set,
		// replaces its own.
		_animatorObj = GetComponentInChildren<Animator>();
		if (_animatorObj != null && controller != null)
			_animatorObj.runtimeAnimatorController = controller;
		animation = GetComponentInChildren<Animation>();
		// A bone name that is not found leaves its field as it was; if a name repeats, the last
		// match wins.
		foreach (Transform t in GetComponentsInChildren<Transform>())
		{
			switch (t.name)
			{
			case "bip": bip = t; break;
			case "handLeft": handLeft = t; break;
			case "handRight": handRight = t; break;
			case "rightFoot": rightFoot = t; break;
			}
		}
	}
	
	public void PlayAnimation(AnimatorState state, bool force = false, float type = 0)
	{
		// Without an animator nothing happens and curAnimationState stays unchanged; the same
		// state is replayed only when forced.
		if (_animatorObj != null && (curAnimationState != state || force))
		{
			SetRunType(type);
			curAnimationState = targetAnimationState = state;
			_animatorObj.SetInteger(KAnimatorState.ANIMATOR_STATE, (int)state);
			_animatorObj.SetBool(KAnimatorState.DIRTY, true);
			UpdateAnimatorSpeed(state);
		}
	}
	
	/// <summary>
	/// Calling with the current pause state does nothing, so a second pause cannot overwrite the
	/// saved speed with 0.
	/// </summary>
	public void SetPause(bool pause)
	{
		if (isPause == pause)
			return;
		isPause = pause;
		// The live speed is saved only when pausing, so resuming restores the speed from before
		// the pause or one set while paused.
		if (pause)
			lastAnimatorSpeed = _animatorObj.speed;
		_animatorObj.speed = pause ? 0 : lastAnimatorSpeed;
		// Reapplies the run sound so it stops while paused and comes back on resume.
		runSound(isRunSoundFx);
	}
	
	public void runSound(bool value)
	{
		isRunSoundFx = value;
		// The sound object is created once, on first use, under this model.
		if (movingSoundFx == null && movingSoundFxPrefab != null)
		{
			movingSoundFx = Instantiate(movingSoundFxPrefab) as GameObject;
			movingSoundFx.transform.parent = transform;
		}
		if (movingSoundFx != null)
			movingSoundFx.SetActive(value && !isPause);
	}
	
	public void SetRunType(float type)
	{
		_animatorObj.SetFloat(runType, type);
	}
	
	/// <summary>
	/// With rightNow the current state's speed is looked up again, so setting All to 1.5
	/// immediately changes a current state that has no speed of its own.
	/// </summary>
	public void SetAnimatorStateSpeed(AnimatorState animatorState, float speed, bool rightNow = true)
	{
		animationSpeeds[animatorState] = speed;
		if (rightNow)
			UpdateAnimatorSpeed(curAnimationState);
	}
	
	/// <summary>
	/// The state's own speed, else the one set for All, else 1.
	/// </summary>
	protected virtual void UpdateAnimatorSpeed(AnimatorState animatorState)
	{
		if (!animationSpeeds.TryGetValue(animatorState, out animationSpeed) && !animationSpeeds.TryGetValue(AnimatorState.All, out animationSpeed))
			animationSpeed = 1;
		// While paused the animator stays at 0 and the new speed waits in lastAnimatorSpeed.
		if (isPause)
			lastAnimatorSpeed = animationSpeed;
		else
			_animatorObj.speed = animationSpeed;
	}
	
	/// <summary>
	/// As KPetModel: notes the mode group (state / 1000) while its state plays; back at the base
	/// state after it, or after a run-group state's length, the player walks again.
	/// </summary>
	protected virtual void Update()
	{
		if (isPause || _animatorObj == null || !_animatorObj.GetBool(KAnimatorState.DIRTY))
			return;
		animatorStateInfo = _animatorObj.GetCurrentAnimatorStateInfo(0);
		// Integer division drops the state within the group: SkidJump 7005 gives 7000, SkidMode,
		// and Jump 2 gives 0, RunMode.
		AnimatorState mode = (AnimatorState)((int)targetAnimationState / 1000 * 1000);
		int modeState;
		switch (mode)
		{
		case AnimatorState.SliderMode: modeState = sliderState; break;
		case AnimatorState.SuperManMode: modeState = superManState; break;
		case AnimatorState.FailMode: modeState = failState; break;
		case AnimatorState.ShowMode: modeState = showState; break;
		case AnimatorState.RopeMode: modeState = ropeState; break;
		case AnimatorState.SkidMode: modeState = skidState; break;
		default: modeState = runState; break;
		}
		// With target Jump, seeing the Run state sets animationMode to 0, and when the animator
		// later reaches Base, animationMode equals mode and Walk plays. Run-group targets also
		// return to Walk once the base state has run one full length, normalizedTime 1 or more,
		// even if Run was never seen.
		if (animatorStateInfo.nameHash == modeState)
			animationMode = mode;
		else if (animatorStateInfo.nameHash == baseState && targetAnimationState != AnimatorState.Walk &&
			(animationMode == mode || targetAnimationState < AnimatorState.SliderMode && (int)animatorStateInfo.normalizedTime >= 1))
		{
			animationMode = AnimatorState.None;
			// Walk is excluded above, so this does not repeat every frame once Walk is the target.
			PlayAnimation(AnimatorState.Walk);
		}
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
		
		/// <summary>
		/// The enum value itself is written to the animator's state parameter, so renumbering a
		/// member changes which animator transition it drives.
		/// </summary>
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
		/// Each mode block starts on a thousand boundary, so state divided by 1000 gives the mode group.
		/// The run extras from 1013 give 1, which Update plays in the run mode as group 0.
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
