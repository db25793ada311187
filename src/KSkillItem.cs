/// <summary>
/// 道具给的技能
/// </summary>
public class KSkillItem
{
	/// <summary>
	/// Skills an item can grant; None is 0, the default for a field of this type.
	/// </summary>
	public enum playerSkillType
	{
		None,
		SpeedUp,
		Bigger,
		Magnet,
		Flash,
		IgnoreHole,
		BonusTime,
		AddLife,
		BonusStar,
		BonusCoin,
	}
}
