/// <summary>
/// 跑道块: the kinds a KPieceParams names
/// </summary>
public class KPiece
{
	public enum Type
	{
		None,
	}
	
	public enum Token
	{
		None,
	}
	
	public enum Index
	{
		None,
	}
}
