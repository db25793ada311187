/// <summary>
/// 游戏事件
/// </summary>
public class KEvent
{
	/// <summary>
	/// 玩家死亡
	/// </summary>
	public class OnPlayerDiePro : KEvent
	{
	}
}
