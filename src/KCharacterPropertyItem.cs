/// <summary>
/// A character's stats as KPlayerManager fills them into KPlayer.
/// </summary>
public class KCharacterPropertyItem
{
	public float hp = 100;
	public float hpHitLossRatio;
	public float hpLossPerSecond = 1;
	public float bounsTime;
	public float speedUpDuration = 5;
	public float moveSpeed = 10;
	public int power = 1;
}
