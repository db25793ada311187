/// <summary>
/// Animator parameter and state names; the state parameter and dirty flag are shared by player and pet.
/// </summary>
public class KAnimatorState
{
	/// <summary>
	/// String constants for Animator parameter and state names, so every caller uses the same
	/// spellings. The two names here belong to every derived set of names.
	/// </summary>
	public const string ANIMATOR_STATE = "AnimatorState";
	public const string DIRTY = "Dirty";

	/// <summary>
	/// Because this derives from KAnimatorState, PetAnimatorState.ANIMATOR_STATE and
	/// PetAnimatorState.DIRTY resolve as well, alongside the pet-only names below.
	/// </summary>
	public class PetAnimatorState : KAnimatorState
	{
		public const string RANDOM_PET_SHOW = "RandomPetShow";
		public const string RUN_MODE = "RunMode";
		public const string RUN = "Run";
		public const string JUMP = "Jump";
		public const string ROLL = "Roll";
		public const string FALL = "Fall";
		public const string LEFT = "Left";
		public const string RIGHT = "Right";
		public const string SLIDER_MODE = "SliderMode";
		public const string SLIDING = "Sliding";
		public const string SUPERMAN_MODE = "SuperManMode";
		public const string SUPERMAN = "SuperMan";
		public const string SUPERMAN_LEFT = "SuperManLeft";
		public const string SUPERMAN_RIGHT = "SuperManRight";
		public const string FAIL_MODE = "FailMode";
		public const string FAIL1 = "Fail1";
		public const string SKILL_MODE = "SkillMode";
		public const string SKILL1 = "Skill1";
		public const string SKILL2 = "Skill2";
		public const string SHOW_MODE = "ShowMode";
		public const string STAND = "Stand";
		public const string SHOW1 = "Show1";
		public const string SHOW2 = "Show2";
	}
}
