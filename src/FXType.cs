/// <summary>
/// The running effect variants: normal run, rush mode and super mode.
/// </summary>
public enum FXType
{
	run,
	run_rushmode,
	run_super
}
