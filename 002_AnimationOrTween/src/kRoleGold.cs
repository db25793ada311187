namespace KSNet
{
	public class kRoleGold
	{
	}
}
