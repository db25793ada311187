/// <summary>
/// Shared timing values, TIMEOUT and HEARTBEAT, read as floats by other classes.
/// </summary>
public static class Constant
{
	public const float TIMEOUT = 10f;
	public const float HEARTBEAT = 30f;
}
