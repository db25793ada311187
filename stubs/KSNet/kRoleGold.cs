// Stand-in for KSNet's gold update (kRoleGold).
namespace KSNet
{
	public class kRoleGold
	{
	}
}
