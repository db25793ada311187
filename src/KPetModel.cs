/*
 * Drives a pet's Animator toward a requested state. PlayAnimation records targetState and raises
 * the DIRTY flag; it either sets the ANIMATOR_STATE integer or, for values of SkillMode and above,
 * leaves the state for SkillUpdate to play by name. While DIRTY is set, Update picks a routine for
 * the current mode or target. Each routine compares the Animator's current state hash with fixed
 * paths and moves animationMode along, going back to Run when a one-time state has returned to the
 * base state. Values are grouped by thousands: 1000s run, 2000s slide, 3000s superman, 4000s fail,
 * 5000s skill and 6000s show, with each round thousand standing for the mode itself.
 */
using UnityEngine;

public class KPetModel : MonoBehaviour
{
	/*
	IgnoreCollision
	Animator
	Layer Weight State
	Base Layer
	Run State Machine
	Launch State Machine
	Jump State Machine
	Left State Machine
	Roll State Machine
	Fall State Machine
	Right State Machine
	Jump1State Machine
	*/
	private static int _failState = 0;	//0为摔倒1，1为摔倒2，2为其他玩家碰撞摔倒
	
	//动态状态机状态
	public enum AnimatorState{
		RunMode = 1000,
		Run = 1001,
		Jump = 1002,
		Left = 1003,
		Right = 1004,
		Roll = 1005,
		SliderMode = 2000,
		Sliding = 2002,
		SuperManMode = 3000,
		SuperMan = 3001,
		SuperManLeft = 3002,
		SuperManRight = 3003,
		FailMode = 4000,
		Fail1 = 4001,
		SkillMode = 5000,
		Skill1 = 5001,
		Skill2 = 5002,
		ShowMode = 6000,
		Stand = 6001,
		Show1 = 6002,
		Show2 = 6003
	}
	//状态标签
	private static int _runState = 0;
	/// <summary>
	/// Full-path hashes, compared with nameHash from layer 0.
	/// </summary>
	private static int baseState = Animator.StringToHash("Base Layer.Pet_Base");//执行模块
	private static int runState = Animator.StringToHash("Base Layer.Run_Mode.Pet_Run");//跑动模块
	private static int failState = Animator.StringToHash("Base Layer.Fail_Mode.Pet_Fail");//摔倒模块
	private static int superManState = Animator.StringToHash("Base Layer.Superman_Mode.Pet_Superman");//超人模块
	private static int skillState = Animator.StringToHash("Base Layer.Skill_Mode.Pet_Skill");//技能模块
	private static int sliderState = Animator.StringToHash("Base Layer.Slider_Mode.Pet_Slider");//滑铲模块


	private static int showState = Animator.StringToHash("Show_Layer.Show_Mode.Show_Pet_Show");//展示模块

	//visual para
	private static int RunMode = Animator.StringToHash(KAnimatorState.PetAnimatorState.RUN_MODE);
	private static int Run = Animator.StringToHash(KAnimatorState.PetAnimatorState.RUN);
	private static int Jump = Animator.StringToHash(KAnimatorState.PetAnimatorState.JUMP);
	private static int Roll = Animator.StringToHash(KAnimatorState.PetAnimatorState.ROLL);
	private static int Fall = Animator.StringToHash(KAnimatorState.PetAnimatorState.FALL);
	private static int Left = Animator.StringToHash(KAnimatorState.PetAnimatorState.LEFT);
	private static int Right = Animator.StringToHash(KAnimatorState.PetAnimatorState.RIGHT);
	private static int SliderMode = Animator.StringToHash(KAnimatorState.PetAnimatorState.SLIDER_MODE);
	private static int Sliding = Animator.StringToHash(KAnimatorState.PetAnimatorState.SLIDING);
	private static int SuperManMode = Animator.StringToHash(KAnimatorState.PetAnimatorState.SUPERMAN_MODE);
	//动态状态机参数
	private static int SuperMan = Animator.StringToHash(KAnimatorState.PetAnimatorState.SUPERMAN);
	private static int SuperManLeft = Animator.StringToHash(KAnimatorState.PetAnimatorState.SUPERMAN_LEFT);
	private static int SuperManRight = Animator.StringToHash(KAnimatorState.PetAnimatorState.SUPERMAN_RIGHT);
	private static int FailMode = Animator.StringToHash(KAnimatorState.PetAnimatorState.FAIL_MODE);
	private static int Fail1 = Animator.StringToHash(KAnimatorState.PetAnimatorState.FAIL1);

	private static int SkillMode = Animator.StringToHash(KAnimatorState.PetAnimatorState.SKILL_MODE);
	private static int Skill1 = Animator.StringToHash(KAnimatorState.PetAnimatorState.SKILL1);
	private static int Skill2 = Animator.StringToHash(KAnimatorState.PetAnimatorState.SKILL2);

	private static int SHOW_MODE = Animator.StringToHash(KAnimatorState.PetAnimatorState.SHOW_MODE);
	private static int STAND = Animator.StringToHash(KAnimatorState.PetAnimatorState.STAND);
	private static int SHOW1 = Animator.StringToHash(KAnimatorState.PetAnimatorState.SHOW1);
	private static int SHOW2 = Animator.StringToHash(KAnimatorState.PetAnimatorState.SHOW2);
	
	
	
	public  string petName;
	
	//皮套对象
	public  RuntimeAnimatorController controller;
	public  GameObject [] clothesModels;
	[HideInInspector]
	public int clothesIndex;
	
	[HideInInspector]
	public GameObject clothe;
	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public Transform back;
	public Transform skeleton;
	public Material material;
	[HideInInspector]
	public Color outlineColor;
	
	
	//宠物动画状态机
	AnimatorState animationMode = AnimatorState.Run;
	/// <summary>
	/// The state last requested through PlayAnimation, reset to Run when a routine finishes.
	/// </summary>
	AnimatorState targetState = AnimatorState.Run;
	/// <summary>
	/// A value of Run means no skill or show state is waiting to be played.
	/// </summary>
	AnimatorState targetSkillState = AnimatorState.Run;
	AnimatorState curAnimatorState;
	/// <summary>
	/// random is always 0 when compared, so a request plays only while the animator's random-show
	/// integer is above 0, or when forced.
	/// </summary>
	private int random = 0;
	
	//动作时间控制
	float timestamp;
	float time;
	AnimatorState curAnimationState;
	AnimatorStateInfo animatorStateInfo;
	
	void Awake()
	{
		timestamp = Time.time;
		animator = GetComponentInChildren<Animator>();
		// back is the model's own transform, which KPet rescales against the player's scale.
		back = transform;
	}
	
	void SkillUpdate()
	{
		if(targetSkillState != AnimatorState.Run)
		{
			// Played by enum name, so the Animator needs states with names such as Skill1.
			animator.Play(targetSkillState.ToString());
			targetSkillState = AnimatorState.Run;
		}
		
		// After a skill has returned to the base state, Skill1 ends the skill mode.
		animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(animatorStateInfo.nameHash == skillState)
		{
			if(animationMode != AnimatorState.SkillMode)
				animationMode = AnimatorState.SkillMode;
		}
		else if(animatorStateInfo.nameHash == baseState)
		{
			if(curAnimatorState == AnimatorState.Skill1 && animationMode == AnimatorState.SkillMode)
			{
				animationMode = AnimatorState.Run;
			}
		}
	}
	
	void RunUpdate()
	{
		// _runState is static, so every pet model shares one idle cycle. Case 0 keeps RUN on and
		// counts 2 s, the default case waits 10 s and then switches RUN off, and case 1 keeps it
		// off once more before returning to 0. RUN is therefore on for about 12 s, then off for
		// two updates.
		switch (_runState) {
		case 0:
			animator.SetBool(KAnimatorState.PetAnimatorState.RUN, true);
			time += Time.deltaTime;
			if(time > 2)
			{
				time = 0;
				_runState = 2;
				timestamp = Time.time;
			}
			break;
		case 1:
			animator.SetBool(KAnimatorState.PetAnimatorState.RUN, false);
			_runState = 0;
			timestamp = 0;
			break;
		default:
			if(Time.time - timestamp >= 10)
			{
				timestamp = Time.time;
				_runState = 1;
				animator.SetBool(KAnimatorState.PetAnimatorState.RUN, false);
			}
			break;
		}
		animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(animatorStateInfo.nameHash == runState)
		{
			if(animationMode != AnimatorState.RunMode)
				animationMode = AnimatorState.RunMode;
		}
		else if(animatorStateInfo.nameHash == baseState)
		{
			if(curAnimatorState == AnimatorState.Run && animationMode != AnimatorState.Run)
			{
				animationMode = AnimatorState.Run;
			}
		}
	}
	
	void FailUpdate()
	{
		// Falls play at double speed until the base state is reached, then speed goes back to 1.
		animator.speed = 2;
		animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(animatorStateInfo.nameHash == failState)
		{
			if(animationMode != AnimatorState.FailMode)
				animationMode = AnimatorState.FailMode;
		}
		else if(animatorStateInfo.nameHash == baseState)
		{
			// Once the fall has returned to the base state, the target and the mode go back to
			// Run.
			if(curAnimatorState == AnimatorState.Fail1 && animationMode == AnimatorState.FailMode)
			{
				targetState = AnimatorState.Run;
				animator.speed = 1;
				animationMode = AnimatorState.Run;
			}
		}
	}
	
	void SliderUpdate()
	{
		animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(animatorStateInfo.nameHash == sliderState)
		{
			if(animationMode != AnimatorState.SliderMode)
				animationMode = AnimatorState.SliderMode;
		}
		else if(animatorStateInfo.nameHash == baseState)
		{
			if(curAnimatorState == AnimatorState.Sliding &&
			   animationMode == AnimatorState.SliderMode)
			{
				targetState = AnimatorState.Run;
				animationMode = AnimatorState.Run;
			}
		}
	}
	
	void SuperManUpdate()
	{
		// The superman integer gets the target value, such as 3002 for a left turn.
		if (targetState != AnimatorState.Run) 
		{
			animator.SetInteger(KAnimatorState.PetAnimatorState.SUPERMAN, (int)targetState);
		}
		animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(animatorStateInfo.nameHash == superManState)
		{
			if(animationMode != AnimatorState.SuperManMode)
				animationMode = AnimatorState.SuperManMode;
		}
		else if(animatorStateInfo.nameHash == baseState)
		{
			if((curAnimatorState == AnimatorState.SuperManLeft ||
			    curAnimatorState == AnimatorState.SuperManRight ||
			    curAnimatorState == AnimatorState.SuperMan) &&
			   animationMode == AnimatorState.SuperManMode)
			{
				targetState = AnimatorState.Run;
				animationMode = AnimatorState.RunMode;
			}
		}
	}
	
	void DefaultUpdate()
	{
		animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(animatorStateInfo.nameHash == baseState)
		{
			if(curAnimatorState == targetState)
			{
				if(targetState == AnimatorState.Jump || targetState == AnimatorState.Roll)
				{
					// The whole part of normalizedTime reaches 1 after one full play: 1.2 counts
					// as done and 0.9 does not.
					if((int)animatorStateInfo.normalizedTime >= 1)
					{
						targetState = AnimatorState.Run;
						animationMode = AnimatorState.RunMode;
					}
				}
				if(animationMode != AnimatorState.Run)
					animationMode = AnimatorState.Run;
			}
		}
	}
	
	public void PlayAnimation(AnimatorState petState, bool force = false )
	{
		if(animator != null)
		{
			// Repeating the current state does nothing, unless it is a skill or show state, which
			// never updates curAnimatorState.
			if(curAnimatorState != petState && (random < animator.GetInteger(KAnimatorState.PetAnimatorState.RANDOM_PET_SHOW) || force))
			{
				random = 0;
				targetState = petState;
				
				// Show states (6000s) also take this path, because the test is at least SkillMode.
				if(petState >= AnimatorState.SkillMode)
				{
					targetSkillState = petState;
				}
				else
				{
					curAnimatorState = petState;
					animator.SetInteger(KAnimatorState.PetAnimatorState.ANIMATOR_STATE, (int)petState);
				}
				animator.SetBool(KAnimatorState.PetAnimatorState.DIRTY, true);
			}
		}
	}
	
	void Update()
	{
		// Nothing runs until a request has raised DIRTY.
		if (animator.GetBool(KAnimatorState.PetAnimatorState.DIRTY)) 
		{
			if(targetState >= AnimatorState.SkillMode)
			{
				SkillUpdate();
			}
			else {
				// When the mode already matches the target the mode picks the routine; otherwise
				// the target does, so a Fail1 request made while running goes to FailUpdate.
				if(animationMode == targetState)
				{
					switch (animationMode) 
					{
					case AnimatorState.RunMode:
						RunUpdate();
						break;
					case AnimatorState.FailMode:
						FailUpdate();
						break;
					case AnimatorState.SliderMode:
						SliderUpdate();
						break;
					case AnimatorState.SuperManMode:
						SuperManUpdate();
						break;
					default:
						DefaultUpdate();
						break;
					}
				}
				else
				{
					switch (targetState) {
					case AnimatorState.Run:
						RunUpdate();
						break;
					case AnimatorState.Fail1:
						FailUpdate();
						break;
					case AnimatorState.Sliding:
						SliderUpdate();
						break;
					case AnimatorState.SuperMan:
					case AnimatorState.SuperManLeft:
					case AnimatorState.SuperManRight:
						SuperManUpdate();
						break;
					default:
						DefaultUpdate();
						break;
					}
				}
			}
		}
	}
}
